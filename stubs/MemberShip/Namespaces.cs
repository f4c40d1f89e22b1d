// Stand-in for namespaces of the framework's MemberShip assemblies that the files import but take no type from.
namespace SuperMap.RealEstate.MemberShip.Storage.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.MemberShip.Storage.Interface { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.MemberShip.Storage.References { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.MemberShip.Storage.Model.ModelSchema { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.MemberShip.Storage.BusinessLogic { internal static class NamespaceMarker { } }
