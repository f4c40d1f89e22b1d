// Stand-in for the framework's generated table class HIGHWAY_EXCHANGE.T_CONNECTPOINT; the files only
// run their own queries on the exchange schema through it.
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.ExchangeData.Business
{
    public class CONNECTPOINT : TableObject<CONNECTPOINT>
    {
        public CONNECTPOINT() { }
        public CONNECTPOINT(Transaction transaction) : base(transaction) { }
        public CONNECTPOINT(TableObject other) : base(other) { }
        public int? CONNECTPOINT_ID { get; set; }
    }
}
