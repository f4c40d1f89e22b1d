// Stand-in for the framework's plug-in loader (SuperMap.RealEstate.Plugin.PluginManager), which
// creates the data-action classes that process definitions name, and its enum helper.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SuperMap.RealEstate.Plugin
{
    public static class PluginManager
    {
        /// <summary>An object of the class, from the loaded assemblies or else from the assembly file of that name in the application's folder (or its bin folder).</summary>
        public static object CreateInstance(string assemblyName, string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                string file = assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? assemblyName : assemblyName + ".dll";
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string path = new[] { Path.Combine(baseDirectory, file), Path.Combine(baseDirectory, "bin", file) }.FirstOrDefault(File.Exists);
                if (path == null) throw new FileNotFoundException("The plug-in assembly " + file + " is not found.", file);
                type = Assembly.LoadFrom(path).GetType(className, true);
            }
            return Activator.CreateInstance(type);
        }
    }
}

namespace SuperMap.RealEstate.Enums
{
    public static class EnumHelper
    {
        /// <summary>The number of an enum value as text ("" for null).</summary>
        public static string ToValue(Enum value)
        {
            return value == null ? "" : Convert.ToInt64(value).ToString();
        }
    }
}
