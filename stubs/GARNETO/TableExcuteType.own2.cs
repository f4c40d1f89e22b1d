// Stand-in for the maker's helper library GARNETO.Common (no registry serves it): the mode of
// OperationDataHelper<T>.GetTableExcuteSQL under the name the files use, 0 an INSERT, 1 an UPDATE.
namespace GARNETO.Common
{
    public enum TableExcuteType { Add = 0, Update = 1 }
}
