// The display text of an enum value: its [Description], else its name, else its number.
using System;
using System.ComponentModel;
using System.Reflection;

namespace AlsaRen.Common
{
    public static class DescriptionHelper
    {
        public static string GetEnumDescription(Enum value)
        {
            if (value == null) return "";
            string name = Enum.GetName(value.GetType(), value);
            if (name == null) return value.ToString();
            var attribute = value.GetType().GetField(name).GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : name;
        }
    }
}
