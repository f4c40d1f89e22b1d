// Stand-in for the framework's column names of MEMBERSHIP_STORAGE.T_MEMBERSHIP
// (SuperMap.RealEstate.MemberShip.Storage.Interface.TableSchema_MEMBERSHIP), reached through MEMBERSHIP.TableSchema.
namespace SuperMap.RealEstate.MemberShip.Storage.Business
{
    public partial class MEMBERSHIP
    {
        public SuperMap.RealEstate.MemberShip.Storage.Interface.TableSchema_MEMBERSHIP TableSchema
        {
            get { return new SuperMap.RealEstate.MemberShip.Storage.Interface.TableSchema_MEMBERSHIP(); }
        }
    }
}

namespace SuperMap.RealEstate.MemberShip.Storage.Interface
{
    public sealed class TableSchema_MEMBERSHIP
    {
        public string MEMBERSHIP_CARD { get { return "MEMBERSHIP_CARD"; } }
        public string MEMBERSHIP_MOBILEPHONE { get { return "MEMBERSHIP_MOBILEPHONE"; } }
        public string EXTERNALMEMBER_ID { get { return "EXTERNALMEMBER_ID"; } }
        public string MEMBERSHIP_STATE { get { return "MEMBERSHIP_STATE"; } }
    }
}
