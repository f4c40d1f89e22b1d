// Stand-in for the till server's middleware enums (Server.LogicMiddleware): the closing-account entry types, as DataTransfer's literals give them (5 system automatic audit, 6 scan-code entry).
namespace Server.LogicMiddleware
{
    public static class EndAccountEnum
    {
        public enum ENDACCOUNT_TYPE
        {
            SystemAutomation = 5,
            Code = 6
        }
    }
}
