// Kind of change written to the asset change logs (CHANGE_TYPE).
namespace AlsaRen.Common
{
    public enum LogsChangeType
    {
        新增 = 1,
        修改 = 2,
        删除 = 3
    }
}
