/*
 * Declares a class with no members, so instances carry no data.
 */
namespace AlsaRen.Common.Model
{
    public class BIDGOODSVMModel2
    {
    }
}
