using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 用户角色模型类
    /// </summary>
    public class UserRoleModel
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public Int32? User_ID { get; set; }

        /// <summary>
        /// 角色ID
        /// </summary>
        public Int32? Role_ID { get; set; }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string Role_Name { get; set; }

        /// <summary>
        /// 角色类型ID
        /// </summary>
        public Int32? RoleType_ID { get; set; }

        /// <summary>
        /// 角色排序号
        /// </summary>
        public Int32? Role_Index { get; set; }

        /// <summary>
        /// 角色状态：1=有效、0=无效，默认为0
        /// </summary>
        public Int32? Role_Status { get; set; }

        /// <summary>
        /// 角色类型名
        /// </summary>
        public string RoleType_Name { get; set; }

        /// <summary>
        /// 角色类型父ID
        /// </summary>
        public Int32? RoleType_PID { get; set; }


    }
}
