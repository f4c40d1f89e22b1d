// Codes of states and kinds that the helpers compare and store; each value is the literal that the
// code uses for the same meaning elsewhere (SQL text, comparisons, assignments).
namespace AlsaRen.Common
{
    /// <summary>T_BUSINESSAPPROVAL.BUSINESSAPPROVAL_STATE: 3000 rejected, 9000 approved.</summary>
    public enum BUSINESS_APPROOVAL_STATE
    {
        审批中 = 2000,
        已否决 = 3000,
        已同意 = 9000
    }

    /// <summary>T_BUSINESSAPPROVAL.OPERATION_TYPE: 11 the period statement (T_REVENUECONFIRM), 12 the monthly one (T_BIZPSPLITMONTH).</summary>
    public enum BUSINESS_OPERATION_TYPE
    {
        项目邀请 = 11,
        月度账单 = 12
    }

    /// <summary>SETTLEMENT_STATE of a statement: 1 confirmed, 2 handed in but not confirmed.</summary>
    public enum FINANCE_CONFIRM_STATE
    {
        已确认 = 1,
        未确认 = 2
    }

    /// <summary>T_ENDACCOUNT.TREATMENT_MARK: 1 applied (or rejected back), 2 approved.</summary>
    public enum ApproveState
    {
        已申请 = 1,
        已通过 = 2
    }

    /// <summary>T_ENDACCOUNT.REVIEW_STATE: 1 to be reviewed.</summary>
    public enum ValidateState
    {
        待复核 = 1
    }

    /// <summary>T_IMAGE.IMAGE_TYPE: 1000 an ordinary picture.</summary>
    public enum ImageType
    {
        Normal = 1000,
        Applet = 2000
    }

    /// <summary>The target system of a shop (T_SERVERPARTSHOP.TRANSFER_TYPE): above 0 mobile, 0 or empty PC.</summary>
    public enum TransferType
    {
        PC端 = 0,
        移动端 = 1
    }

    /// <summary>T_COMMODITY_TEMP.COMMODITY_TEMP_STATE: 0 void, above 0 live.</summary>
    public enum CollectState
    {
        作废 = 0,
        完成 = 2
    }

    /// <summary>T_ACCEPTANCE.ACCEPTANCE_STATE: 4000 accepted, above it commented.</summary>
    public enum Acceptance
    {
        ACCEPTANCE_COMMENT = 5000
    }

    /// <summary>T_GOODSDELIVER.DELIVER_STATE: 4000 accepted, above it commented.</summary>
    public enum GoodsDelivery
    {
        GOODSDELIVER_COMMENT = 5000
    }

    /// <summary>T_PROPERTYASSETS.PROPERTYASSETS_TYPE: below 100 parking, 1000 shop.</summary>
    public enum PROPERTYASSETS_TYPE
    {
        商铺 = 1000,
        综合楼 = 2000,
        仓库 = 3000,
        特许经营 = 4000,
        开水间 = 5000,
        公共区 = 6000,
        厕所 = 7000
    }

    /// <summary>T_PROPERTYASSETS.PROPERTYASSETS_STATE: 1 in use.</summary>
    public enum PROPERTYASSETS_STATE
    {
        无效 = 0,
        有效 = 1,
        闲置 = 2
    }

    /// <summary>T_PROPERTYSHOP.PROPERTYSHOP_STATE: 0 deleted, 1 current.</summary>
    public enum PROPERTYSHOP_STATE
    {
        有效 = 1
    }

    /// <summary>T_BUSINESSPROJECT.PROJECT_VALID: 1 in cooperation.</summary>
    public enum Project_State
    {
        合作期中 = 1
    }

    /// <summary>T_SERVERPART.STATISTIC_TYPE: 1000 a service area with shops.</summary>
    public enum AssetsType
    {
        商铺 = 1000
    }

    /// <summary>T_SERVERPARTSHOP.BUSINESS_STATE: 3000 the shop is handed over (its property shop closes).</summary>
    public enum BUSINESS_STATE
    {
        转让 = 3000
    }

    /// <summary>BUSINESS_TYPE of a project, the same codes as BusinessModeEnum.</summary>
    public enum BUSINESSMODE
    {
        Union = (int)BusinessModeEnum.合作分成,
        Rent = (int)BusinessModeEnum.固定租金,
        Packing = (int)BusinessModeEnum.自营提成
    }

    /// <summary>SETTLEMENT_MODES: 3000 and 4000 settle on the commission of the takings.</summary>
    public enum SETTLEMENTMODES
    {
        Money = 3000,
        Good = 4000
    }

    /// <summary>T_USER.USER_PATTERN.</summary>
    public enum USERPattern
    {
        业管类型 = 1000,
        服务商类型 = 2000,
        供应商类型 = 4000
    }

    /// <summary>T_USER.USER_REPEATLOGON: new users get 0.</summary>
    public enum USER_REPEATLOGON
    {
        启用 = 1
    }

    /// <summary>T_USER.SUPER_ADMIN: new users get 0.</summary>
    public enum USER_SUPERADMIN
    {
        是 = 1
    }

    /// <summary>T_USER.USER_STATUS: 1 active.</summary>
    public enum USER_STATUS
    {
        禁用 = 0
    }

    public static class MobileEnum
    {
        /// <summary>ISVALID of the mall tables.</summary>
        public enum ISVALID
        {
            可用 = 1
        }
    }

    /// <summary>A shop's BUSINESS_STATE for a subsidiary business.</summary>
    public enum ENUM_BUSINESS_UNIT
    {
        附属产业 = 4000
    }

    /// <summary>T_RAWMATERIAL(BASE).RAWMATERIAL_STATE: 0 deleted, 1 in use.</summary>
    public enum RAWMATERIALState
    {
        已审核 = 1
    }

    /// <summary>DELIVER_TYPE: 2000 delivered by the distribution centre.</summary>
    public enum DeliverType
    {
        统配单位 = 2000
    }

    /// <summary>T_QUALIFICATION.QUALIFICATION_STATE: above 0 live.</summary>
    public enum QUALIFICATION_STATE
    {
        RD_STATE_DEL = 0
    }

    /// <summary>What OperationDataHelper.GetTableExcuteSQL builds.</summary>
    public enum DataAction
    {
        新增 = (int)HZQR.Common.OperationDataHelper.OperationType.Insert,
        修改 = (int)HZQR.Common.OperationDataHelper.OperationType.Update
    }
}
