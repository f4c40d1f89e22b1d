// Codes of the members: the Redis databases of the member caches, member level, state and type, yes/no flags.
namespace AlsaRen.Common
{
    public static class EnumData
    {
        /// <summary>Redis databases: 0 the WeChat users by openid, 1 the stored-value card members by "ownerunit:phone".</summary>
        public enum RedisDatabase
        {
            WechatUserMeaage = 0,
            StoreValueCardCache = 1
        }

        /// <summary>MEMBERSHIP_LEVEL.</summary>
        public enum MemberLevel
        {
            一星 = 1
        }

        /// <summary>MEMBERSHIP_STATE: 1000 a member in good standing.</summary>
        public enum MemberState
        {
            正常 = 1000
        }

        /// <summary>MEMBERSHIP_TYPE: 3000 a member with a stored-value wallet.</summary>
        public enum MemberType
        {
            储值卡会员 = 3000
        }

        public enum YesOrNo
        {
            No = 0,
            Yes = 1
        }
    }
}
