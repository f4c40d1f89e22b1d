// Stand-in for the enums and reference lists of the framework's HighWay assemblies that the files name.
namespace SuperMap.RealEstate.HighWay.Storage.Common
{
    /// <summary>Code lists of service areas and shops.</summary>
    public static class ServerTypeEnum
    {
        /// <summary>How a shop does business (T_SERVERPARTSHOP.BUSINESS_TYPE).</summary>
        public enum SERVERPARTSHOP_BUSINESSTYPEEnum : short
        {
            充值销售 = 5000
        }
    }
}

namespace SuperMap.RealEstate.HighWay.Storage.References
{
    /// <summary>Code lists of goods storage.</summary>
    public static class GOODSSTORAGE
    {
        public static class ProDictionaries
        {
            /// <summary>T_WAREHOUSE.WAREHOUSE_TYPE: 2 is the material store of a service-area shop.</summary>
            public enum WAREHOUSE_TYPE : short
            {
                SERVERPARTSHOP = 2
            }
        }
    }
}

namespace SuperMap.RealEstate.HighWay.SellData.Model
{
    /// <summary>State of a commodity in the sales data.</summary>
    public enum CommodityState
    {
    }
}
