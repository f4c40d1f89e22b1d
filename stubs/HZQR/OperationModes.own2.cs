// Stand-in for the maker's helper library HZQR.Common (no registry serves it): the names under
// which the files pass OperationDataHelper<T>.GetTableExcuteSQL its mode; each is 0 for an INSERT
// and 1 for an UPDATE, as OperationDataHelper.OperationType.
namespace HZQR.Common
{
    public enum OperationType { Add = 0, Update = 1, Modify = 1 }

    public enum ExcuteMode { Insert = 0, Update = 1 }

    public enum ExcuteType { Add = 0, Save = 0, Update = 1 }

    public enum DataOperationType { Insert = 0, Modify = 1 }

    public enum DataOperateType { Add = 0, Edit = 1 }

    public enum QueryTypeEnum { Insert = 0, Update = 1 }

    public enum OperationDataBaseType { Add = 0, Update = 1 }

    public enum HZOperationType { Add = 0, Update = 1 }

    public enum ModelAction { ADD = 0, EDIT = 1 }

    public enum SaveMode { Add = 0, Update = 1 }
}
