using System;
using System.Text.RegularExpressions;
using AlsaRen.Common.Model;

namespace AlsaRen.Common
{
    /// <summary>Small checks and the display names of the mobile-payment codes.</summary>
    public static class Utils
    {
        /// <summary>True when the text is a number (digits, an optional sign and decimal part).</summary>
        public static bool IsNumeric(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && Regex.IsMatch(text.Trim(), @"^[+-]?\d+(\.\d+)?$");
        }

        /// <summary>The name of the pay method of a channel order (PayTypeEnum); "" for an unknown code.</summary>
        public static string GetPayMethod(int channelType)
        {
            return Enum.IsDefined(typeof(PayTypeEnum), channelType) ? ((PayTypeEnum)channelType).ToString() : "";
        }

        /// <summary>The name of the state of a channel order (PayStateEnum); "" for an unknown state.</summary>
        public static string GetStateName(int state)
        {
            return Enum.IsDefined(typeof(PayStateEnum), state) ? ((PayStateEnum)state).ToString() : "";
        }
    }
}
