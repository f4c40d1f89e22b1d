// Stand-in for the framework's dictionary usage code (SuperMap.RealEstate.CoreFrameWork.FieldUsage):
// what a dictionary lookup is for; the files pass 1 for a query.
namespace SuperMap.RealEstate.CoreFrameWork
{
    public enum FieldUsage
    {
        Query = 1
    }
}
