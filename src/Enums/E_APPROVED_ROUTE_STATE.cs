// States of a settlement approval route: 1000 the first step, 9000 the route's end.
namespace AlsaRen.Common.Enums
{
    public enum E_APPROVED_ROUTE_STATE
    {
        STATE_1000 = 1000,
        STATE_9000 = 9000
    }
}
