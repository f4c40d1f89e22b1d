using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 角色类型实体类
    /// </summary>
    public class RoleTypeModel
    {
        /// <summary>
        /// 角色类型流水ID
        /// </summary>
        public Int32? RoleType_Id { get; set; }

        /// <summary>
        /// 角色类型父ID，默认为0
        /// </summary>
        public Int32? RoleType_PId { get; set; }

        /// <summary>
        /// 角色类型名
        /// </summary>
        public String RoleType_Name { get; set; }

        /// <summary>
        /// 角色类型排序号
        /// </summary>
        public Int32? RoleType_Index { get; set; }

        /// <summary>
        /// 角色类型描述
        /// </summary>
        public String RoleType_Desc { get; set; }

        /// <summary>
        /// 角色类型GUID
        /// </summary>
        public string RoleType_Guid { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? Operate_Date { get; set; }
        /// <summary>
        /// 角色实体
        /// </summary>
        public RoleModel RoleModel { get; set; }
    }
}
