// Stand-in for the framework's generated table class COOP_MERCHANT.T_IMAGE: the column that the
// files copy from it besides those in Business.cs.
namespace SuperMap.RealEstate.Coop.Merchant.Business
{
    public partial class IMAGE
    {
        public string IMAGE_CONTENT { get; set; }
    }
}
