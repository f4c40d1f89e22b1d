// Stand-in for namespaces of the framework's Seller assemblies that the files import but take no type from.
namespace SuperMap.RealEstate.Seller.Storage.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Seller.Storage.Interface { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Seller.Storage.References { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Seller.Business { internal static class NamespaceMarker { } }
