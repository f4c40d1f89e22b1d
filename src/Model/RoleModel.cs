using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 角色模型类
    /// </summary>
    public class RoleModel
    {
        /// <summary>
        /// 角色流水ID
        /// </summary>
        public Int32? Role_Id { get; set; }

        /// <summary>
        /// 角色类型ID
        /// </summary>
        public Int32? RoleType_Id { get; set; }

        /// <summary>
        /// 角色类型名称
        /// </summary>
        public String RoleType_Name { get; set; }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string Role_Name { get; set; }

        /// <summary>
        /// 角色排序号
        /// </summary>
        public Int32? Role_Index { get; set; }

        /// <summary>
        /// 角色描述
        /// </summary>
        public String Role_Desc { get; set; }

        /// <summary>
        /// 角色GUID
        /// </summary>
        public string Role_Guid { get; set; }

        /// <summary>
        /// 角色状态：1=有效、0=无效，默认为0
        /// </summary>
        public Int32? Role_Status { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? Operate_Date { get; set; }
    }
}
