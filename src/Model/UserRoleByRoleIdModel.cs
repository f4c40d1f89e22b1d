using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 用户角色 根据所传的roleId查询用户 模型类
    /// </summary>
    public class UserRoleByRoleIdModel
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public Int32? Role_Id { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public Int32? User_Id { get; set; }

        /// <summary>
        /// 用户名称或昵称
        /// </summary>
        public String User_Name { get; set; }

        /// <summary>
        /// 用户类型ID
        /// </summary>
        public Int32? UserType_Id { get; set; }

        /// <summary>
        /// 用户类型名称
        /// </summary>
        public String UserType_Name { get; set; }

        /// <summary>
        /// 用户类型父ID
        /// </summary>
        public Int32? UserType_PId { get; set; }

        /// <summary>
        /// 用户排序号
        /// </summary>
        public Int32? User_Index { get; set; }

        /// <summary>
        /// 用户状态：1=有效、0=无效，默认值为0
        /// </summary>
        public Int32? User_Status { get; set; }
    }
}
