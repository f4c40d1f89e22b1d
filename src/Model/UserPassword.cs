using SuperMap.RealEstate.Finance.Storage.Model;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Password change request. Nothing here checks that DataType is 1 or 2, or that the old
    /// password or the mobile code is present. Any int and any strings are accepted.
    /// </summary>
    public class UserPassword
    {
        /// <summary>
        /// 类型1=普通密码更改;2=供应商密码更改
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// 用户标识
        /// </summary>
        public string User_Id_Encrypted { get; set; }

        /// <summary>
        /// 用户原始密码
        /// </summary>
        public string OriginPassword { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string UserMobilephone { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string IdentityCode { get; set; }

        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword { get; set; }
    }
}
