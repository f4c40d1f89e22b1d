/*
 * Lists audit types as integer codes from 1000 to 1040 in steps of ten.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 稽查类型
    /// </summary>
    public enum Audit_Type
    {
        公司稽查   = 1000,
        区域稽查   = 1010,
        服务区稽查 = 1020,
        远程稽查   = 1030,
        智能稽查   = 1040,
    }
}
