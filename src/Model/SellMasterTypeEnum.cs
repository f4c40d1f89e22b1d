/*
 * Lists sales-record types as integer codes from 1010 to 1040 in steps of ten.
 */
namespace AlsaRen.Common.Model
{
    public enum SellMasterTypeEnum
    {
        促销流水   = 1010,
        香烟销售   = 1020,
        在线订单   = 1030,
        稽核补录   = 1040,
    }
}
