// Stand-in for namespaces of the framework's Coop assemblies that the files import but take no type from.
namespace SuperMap.RealEstate.Coop.Merchant.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Coop.Merchant.Interface { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Coop.Merchant.BusinessTree { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Coop.MerchantModel_M.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Coop.MerchantModel_M.Business { internal static class NamespaceMarker { } }
