// Stand-in for a column of the framework's generated HighWay table class SERVERPARTSHOP that the data
// check (DataVerificationHelper) reads: the shop's statistics date (yyyy/MM/dd), compared with the
// settlement rows' Statistics_Date.
namespace SuperMap.RealEstate.HighWay.Storage.Business
{
    public partial class SERVERPARTSHOP
    {
        public string STATISTIC_DATE { get; set; }
    }
}
