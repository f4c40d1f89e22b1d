// The Redis databases of the member caches, by the kind of entry (CommonDefine's Redis.StringSet takes the number).
namespace AlsaRen.Common
{
    public static class CacheType
    {
        /// <summary>Members of the mini program by "ownerunit:phone" (read after database 1 by Member.GetMemberByMobile).</summary>
        public const int MinPro = 2;
    }
}
