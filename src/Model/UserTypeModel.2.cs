using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 用户类型模型类
    /// </summary>
    public class UserTypeModel
    {
        /// <summary>
        /// 用户类型流水ID
        /// </summary>
        public Int32? UserType_Id { get; set; }

        /// <summary>
        /// 用户类型父ID
        /// </summary>
        public Int32? UserType_PId { get; set; }

        /// <summary>
        /// 用户类型名
        /// </summary>
        public String UserType_Name { get; set; }

        /// <summary>
        /// 用户类型排序号
        /// </summary>
        public Int32? UserType_Index { get; set; }

        /// <summary>
        /// 用户类型描述
        /// </summary>
        public String UserType_Desc { get; set; }

        /// <summary>
        /// 用户类型GUID
        /// </summary>
        public string UserType_Guid { get; set; }

        /// <summary>
        /// 省区ID（权限系统用）
        /// </summary>
        public Int32? UserType_Province { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? Operate_Date { get; set; }

        /// <summary>
        /// 用户实体
        /// </summary>
        public UserModel UserModel { get; set; }
    }
}
