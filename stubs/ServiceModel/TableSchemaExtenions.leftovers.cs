// Stand-in for the framework's column type list (SuperMap.RealEstate.ServiceModel.TableSchemaExtenions.OracleType),
// which files name in a using alias; they use none of its values.
namespace SuperMap.RealEstate.ServiceModel
{
    public static class TableSchemaExtenions
    {
        public enum OracleType { }
    }
}
