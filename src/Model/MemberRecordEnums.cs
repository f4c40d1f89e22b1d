// Codes of the member payment jobs: result codes (100 done, 101 refused), the state of a finished
// consumption record and the type of a point record that logs a consumption.
namespace AlsaRen.Common.Model
{
    public static class PayEnum
    {
        public enum commandType
        {
            交易成功 = 100,
            删除收货地址成功 = 100,
            删除收货地址失败 = 101
        }
    }

    public enum WechatLogin
    {
        usernameError = 101
    }

    public enum RecordTypeEnum
    {
        Transaction = 1010
    }

    public enum PointRecordType
    {
        loggingType = 1000
    }
}
