// Stand-in for namespaces of the framework's Finance assemblies that the files import but take no type from.
namespace SuperMap.RealEstate.Finance.Storage.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Storage.Interface { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Storage.References { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Storage.Model.ModelSchema { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Running.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Running.Interface { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Running.References { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Running.Model.ModelSchema { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Model { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.FinanceModel { internal static class NamespaceMarker { } }
namespace SuperMap.RealEstate.Finance.Storage.Business.FinanceSituation { internal static class NamespaceMarker { } }
