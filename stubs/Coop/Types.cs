// Stand-in for the service-client type of the framework's Coop.Merchant assemblies that the files name.
namespace SuperMap.RealEstate.Coop.Merchant.References
{
    public class ServiceClient { }
}
