// States of a monthly project split row (T_PROJECTSPLITMONTH.PROJECTSPLITMONTH_STATE: 0 否, 1 是, 2 初审):
// IGNORE a retired row, NORMAL a valid row, CONFIRM a correction entered for review.
namespace AlsaRen.Common.Auxiliary
{
    public enum PROJECTSPLITMONTH_STATE
    {
        IGNORE = 0,
        NORMAL = 1,
        CONFIRM = 2
    }
}
