// Stand-in for the workflow engine's enumerations in SuperMap.RealEstate.Enums (no registry serves
// them). Several names that the files use for one value stand side by side.
namespace SuperMap.RealEstate.Enums
{
    /// <summary>Kind of a step definition (T_ACTDEF.ActDef_Type).</summary>
    public enum ActDefType
    {
        Null_0000 = 0,
        StarterActDef_1010 = 1010, 受理 = 1010, ReceiveInstance = 1010,
        OperationalActDef_2010 = 2010,
        汇总 = 2020,
        EndActDef_2030 = 2030, 合并 = 2030,
        BranchingDecisionsActDef_3010 = 3010,
        BranchingConcurrentActDef_3020 = 3020, Fork = 3020, Divide = 3020, 会签 = 3020,
        QueryActDef_5010 = 5010, 结束 = 5010,
    }

    /// <summary>State of a process instance (T_PROINST.ProInst_State).</summary>
    public enum ProInstState
    {
        CANCELED = 0,
        OnLine_1 = 1,
        State_Accomplish_4 = 4, End = 4, Ended = 4, 已办结 = 4,
    }

    public enum ProInstType { BusinessProcessing_10 = 10 }

    public enum ProInstLock { NotLocked_1 = 1 }

    /// <summary>State of a step instance (T_ACTINST.ActInst_State): live, handed over, rolled back to.</summary>
    public enum ActInstState { OnLine_1 = 1, Future_2 = 2, History_4 = 4 }

    /// <summary>How a step instance was reached or left (T_ACTINST.ActInst_Type).</summary>
    public enum ActInstType { WorkImg_1 = 1, SchedulEd_2 = 2, HistoryActivity_4 = 4, UserTransferred_8 = 8, OverRule_16 = 16 }

    /// <summary>Which earlier steps a step may be sent back to (T_ACTENTDEF / T_PRODEF Rollback_Model).</summary>
    public enum RollBackModel { Enable = 0, AllPrevious = 1, AllPrevious1 = 2 }
}
