// Stand-in for the framework's business enumerations (SuperMap.RealEstate.Common.Enums) that the
// monthly settlement approvals use; the values are those that the same states take in the SQL and
// code beside them.
namespace SuperMap.RealEstate.Common.Enums
{
    /// <summary>State of a business approval (T_BUSINESSAPPROVAL.BUSINESSAPPROVAL_STATE).</summary>
    public enum BizProinstState { ApplyState = 1000, RejectState = 3000 }

    public enum BuzTrueOrFalse { False = 0, True = 1 }

    /// <summary>Kind of a business approval (T_BUSINESSAPPROVAL.OPERATION_TYPE).</summary>
    public enum OperationType { MonthAccountSplit = 12, MonthAccountConfirm = 13 }

    /// <summary>How a rejection goes back: BackTo returns to the step it came from.</summary>
    public enum RejectType { BackTo = 2 }

    /// <summary>Payment state of a shop fee (T_SHOPEXPENSE.PAY_STATUS).</summary>
    public enum ShopExpensePayStatus { Cleared = 1 }

    /// <summary>Kind of an approval log entry (APPROVED_TYPE).</summary>
    public enum ZBTLogType { UpdataGroup = 2000 }

    /// <summary>Where an approval was given (APPROVED_MARK): the web platform or the mini program.</summary>
    public enum APPROVED_MARKTYPE { surface = 1000, middleperson = 2000 }

    public enum PaymentTerms { Paid = 1 }

    public static class GlobalDict
    {
        public enum BUSINESSPROJECTSPLIT_STATE { valid = 1 }
    }
}
