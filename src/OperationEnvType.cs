// Where an operation was made, as the warning-parameter logs record it.
namespace AlsaRen.Common
{
    public enum OperationEnvType
    {
        PC = 1
    }
}
