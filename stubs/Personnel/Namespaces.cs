// Stand-in for namespaces of the framework's Personnel assemblies that the files import but take no type from.
namespace SuperMap.RealEstate.Personnel.Storage.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Personnel.Storage.Interface { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Personnel.Storage.References { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Personnel.Business { internal static class NamespaceMarker { } }
