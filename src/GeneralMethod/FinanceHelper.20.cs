namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 财务 相关的方法
    /// </summary>
    public partial class FinanceHelper
    {
    }
}
