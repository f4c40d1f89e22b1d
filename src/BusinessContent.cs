/*
 * Declares three integer enums for business mode, business log category and business type.
 * BusinessModeEnum carries a Description attribute on each member; the other two are plain. Every
 * member has an explicit value, so stored numbers map to members by value, not by position.
 */
using HZQR.Common;
using HZQR.Common.Common;
using AlsaRen.Common.Model.Seller;
using System.ComponentModel;

namespace AlsaRen.Common
{
    /// <summary>
    /// 业态类型枚举
    /// </summary>
    public enum BusinessModeEnum
    {
        /// <summary>
        /// Each Description string repeats its member name, so reading the attribute yields the
        /// same text as the member name.
        /// </summary>
        [Description("合作分成")]
        合作分成 = 1000,

        [Description("固定租金")]
        固定租金 = 2000,

        [Description("自营提成")]
        自营提成 = 3000,
    };

    /// <summary>
    /// Values are not contiguous (0, 1, then 9 upward, then 30), so an integer read from storage
    /// only maps to a named member if it is one of the exact values listed.
    /// </summary>
    public enum BusinessLogTypeEnum
    {
        压缩文件解压异常 = 0,
        移动支付到账差异 = 1,
        移动支付分账差异 = 9, //分账核对差异
        移动支付分账比例 = 10, //分账支付比例不等于100
        营收拆分生成差异 = 11, //营收拆分生成差异
        移动支付未传门店 = 12, //移动支付未配置门店
        门店状态变更日志 = 13,
        经营项目变更日志 = 14,//经营项目变更日志
        用户权限变更日志 = 15,//用户权限变更日志
        应收拆分生成差异 = 16,
        应收拆分生成预警 = 17,//应收拆分生成预警
        合同附件未传系统 = 18,//合同附件未传系统提示
        移动支付到账预警 = 18,//移动支付到账预警
        万佳订单同步异常 = 20,//万佳订单同步异常
        餐饮订单同步异常 = 21,//餐饮订单同步异常
        合并订单同步异常 = 22,//合并订单同步异常
        经营预警参数配置 = 23,
        考核巡查同步异常 = 30,//考核巡查同步异常
    }

    /// <summary>
    /// 经营模式枚举
    /// </summary>
    public enum BusinessTypeEnum
    {
        业主自营 = 1000,
        合作经营 = 2000,
        固定租金 = 3000,
        临时业态 = 4000
    }
}
