using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 用户模型类
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// 用户流水ID
        /// </summary>
        public Int32? User_Id { get; set; }

        /// <summary>
        /// 用户类型ID
        /// </summary>
        public Int32? UserType_Id { get; set; }

        /// <summary>
        /// 用户类型名称
        /// </summary>
        public String UserType_Name { get; set; }

        /// <summary>
        /// 用户名称或昵称
        /// </summary>
        public String User_Name { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public String User_Passport { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public String User_Password { get; set; }

        /// <summary>
        /// 会话过期时间（分钟）
        /// </summary>
        public Int32? User_Timeout { get; set; }

        /// <summary>
        /// 用户排序号
        /// </summary>
        public Int32? User_Index { get; set; }

        /// <summary>
        /// 密码无期限，0=有期限、1=无期限
        /// </summary>
        public Int32? User_Indefinit { get; set; }

        /// <summary>
        /// 到期时间，User_Indefinit=0，到期时间不允许为null，到期时候将密码改为无法登录
        /// </summary>
        public DateTime? User_Expiry { get; set; }

        /// <summary>
        /// 用户状态：1=有效、0=无效，默认值为0
        /// </summary>
        public Int32? User_Status { get; set; }

        /// <summary>
        /// 用户描述
        /// </summary>
        public String User_Desc { get; set; }

        /// <summary>
        /// 许可验证：0=关闭、1=开启，默认值为0
        /// </summary>
        public Int32? User_EnabledLicense { get; set; }

        /// <summary>
        /// 许可列表
        /// </summary>
        public String User_License { get; set; }

        /// <summary>
        /// 区域验证：0=关闭、1=开启，默认值为0
        /// </summary>
        public Int32? User_EnabledCityAuthority { get; set; }

        /// <summary>
        /// 区域列表
        /// </summary>
        public String User_CityAuthority { get; set; }

        /// <summary>
        /// 是否允许重复登录（0=不允许、1=允许）
        /// </summary>
        public Int32? User_RepeatLogon { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>	
        public String User_MobilePhone { get; set; }

        /// <summary>
        /// 省份ID
        /// </summary>
        public Int32? User_Province { get; set; }

        /// <summary>
        /// 省区所属单位
        /// </summary>	
        public String Province_Unit { get; set; }

        /// <summary>
        /// 员工ID
        /// </summary>
        public Int32? Staff_Id { get; set; }

        /// <summary>
        /// 员工姓名
        /// </summary>	
        public String Staff_Name { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? Operate_Date { get; set; }
    }
}
