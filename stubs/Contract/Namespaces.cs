// Stand-in for namespaces of the framework's Contract assemblies that the files import but take no type from.
namespace SuperMap.RealEstate.Contract.Storage.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Contract.Storage.Interface { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Contract.Storage.References { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Contract.Storage.Model.ModelSchema { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Contract.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Contract.Business { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.ContractModel { internal static class NamespaceMarker { } }
