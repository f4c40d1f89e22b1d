// Stand-in for the framework's generated table classes of HIGHWAY_RUNNING: the columns of the joint
// sign-offs (T_JOINTLYSIGN) and approvals (T_APPROVED) that the approval steps read and write.
namespace SuperMap.RealEstate.HighWay.Running.Business
{
    public partial class JOINTLYSIGN
    {
        /// <summary>The users who must sign (comma-separated ids) and their names.</summary>
        public string USER_IDS { get; set; }
        public string USER_NAMES { get; set; }
        /// <summary>The approvals already given (comma-separated APPROVED_IDs).</summary>
        public string APPROVED_IDS { get; set; }
        public string JOINTLYSIGN_DESC { get; set; }
    }

    public partial class APPROVED
    {
        public string APPROVED_DESC { get; set; }
    }
}
