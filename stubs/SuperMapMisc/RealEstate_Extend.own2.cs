// Stand-in for the framework's extensions in namespace System (System.RealEstate_Extend): tokens of
// ids (the same as HZQR.Common's ToEncrypt, so that both give one token for one value), rounding
// of amounts, and Split by a separator text (net48's string has no Split(string)).
namespace System
{
    public static class RealEstate_Extend
    {
        public static string ToEncrypt(object value)
        {
            return HZQR.Common.EncryptExtensions.ToEncrypt(value);
        }

        /// <summary>The value rounded to decimals places, halves away from zero.</summary>
        public static double Round(double value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>The parts of the text between the occurrences of the separator ("a,,b" gives "a", "", "b").</summary>
        public static string[] Split(this string text, string separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.None);
        }
    }
}
