// Stand-in for the framework's error log (SuperMap.RealEstate.Utility.ErrorLogHelper): writes the
// exception, where it happened and a note to the day's error file of the text log.
using System;

namespace SuperMap.RealEstate.Utility
{
    public static class ErrorLogHelper
    {
        public static void Write(Exception ex, string source = "", string message = "")
        {
            string text = string.IsNullOrEmpty(source) ? message : source + (string.IsNullOrEmpty(message) ? "" : " " + message);
            HZQR.Common.LogUtil.WriteLog(ex, text, "Error_" + DateTime.Now.ToString("yyyyMMdd"));
        }
    }
}
