/*
 * Carries one login's user and membership details as plain settable properties; MembershipId is
 * nullable, so it can be left null when no membership is set.
 */
namespace AlsaRen.Common.Model
{
    public class MemberLogin
    {
        public int WeChatUserId { get; set; }
        public string WeChatUserName { get; set; }
        public string WeChatUserHeadimage { get; set; }
        public int? MembershipId { get; set; }
        public string MembershipName { get; set; }
        public string MembershipPhone { get; set; }
        public string WeChatMiniProToken { get; set; }
        public string InviteCode { get; set; }
    }
}
