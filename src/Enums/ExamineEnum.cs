// Codes of the service-area examination data; Region names the direction code (loc) that the examination service sends.
namespace AlsaRen.Common.Enums
{
    public static class ExamineEnum
    {
        public enum Region
        {
        }
    }
}
