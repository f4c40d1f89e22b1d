using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AlsaRen.Common
{
    // Pieces of the code that CODEBUILDERHelper, InterfaceCodeHelper and WebPageCodeHelper generate.
    public static partial class CommonHelper
    {
        /// <summary>A /// summary comment at the indent tabCount, with a param line for each entry of paramList (name, description).</summary>
        public static void BuildCodeSummary(StringBuilder codeContent, string summary, int tabCount, Dictionary<string, string> paramList = null)
        {
            codeContent.AppendLine(GetTabChar(tabCount) + "/// <summary>");
            codeContent.AppendLine(GetTabChar(tabCount) + "/// " + summary);
            codeContent.AppendLine(GetTabChar(tabCount) + "/// </summary>");
            if (paramList == null) return;
            foreach (KeyValuePair<string, string> param in paramList)
                codeContent.AppendLine(GetTabChar(tabCount) + "/// <param name=\"" + param.Key + "\">" + param.Value + "</param>");
        }

        /// <summary>
        /// The catch block of a generated controller action: logs the failure of the operation
        /// with the action's Parameter text and answers a failure message.
        /// </summary>
        public static void BuildCatchCode(StringBuilder codeContent, string operateName, string interfaceName, int tabCount)
        {
            string name = (interfaceName ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
            codeContent.AppendLine(GetTabChar(tabCount) + "catch (Exception ex)");
            codeContent.AppendLine(GetTabChar(tabCount) + "{");
            codeContent.AppendLine(GetTabChar(tabCount + 1) + "//记录异常日志");
            codeContent.AppendLine(GetTabChar(tabCount + 1) + "LogUtil.WriteLog(ex, \"" + operateName + "失败！\" + Parameter, DateTime.Now.ToString(\"yyyyMMdd\") + \"_" + name + "\");");
            codeContent.AppendLine(GetTabChar(tabCount + 1) + "return Ok(Models.JsonMsg<string>.Fail(\"" + operateName + "失败\" + ex.Message, 999));");
            codeContent.AppendLine(GetTabChar(tabCount) + "}");
        }

        /// <summary>The name of the data model of a generated class: the last part of the class name (or route) followed by "Model".</summary>
        public static string GetClassModelName(string className)
        {
            string name = (className ?? "").Trim().TrimEnd('/');
            name = name.Substring(name.LastIndexOfAny(new[] { '/', '.' }) + 1);
            return name.EndsWith("Model") ? name : name + "Model";
        }

        /// <summary>The alias of a namespace in a generated using line: its parts after SuperMap.RealEstate, joined ("SuperMap.RealEstate.HighWay.Storage.Business" gives HighWayStorageBusiness).</summary>
        public static string GetNameSpaceShortName(string nameSpace)
        {
            string name = (nameSpace ?? "").Trim();
            if (name.StartsWith("SuperMap.RealEstate.")) name = name.Substring("SuperMap.RealEstate.".Length);
            return string.Concat(name.Split('.').Select(part => Regex.Replace(part, @"\W", "")));
        }

        /// <summary>
        /// The initialValue line of a generated date search field. defaultDateValue: 1 month start
        /// to now, 2 last month's end to now, 3 quarter start to now, 4 last quarter's end to now,
        /// 5 year start to now, 6 last year's end to now; 0 or empty gives none. dateFormat is the
        /// moment format of the values; isRange gives [start, now], otherwise the start alone.
        /// </summary>
        public static void SetDateInitialValue(StringBuilder stringBuilder, string defaultDateValue, string dateFormat, bool isRange)
        {
            string start;
            switch ((defaultDateValue ?? "").Trim())
            {
                case "1": start = "moment().startOf('month')"; break;
                case "2": start = "moment().subtract(1, 'month').endOf('month')"; break;
                case "3": start = "moment().startOf('quarter')"; break;
                case "4": start = "moment().subtract(1, 'quarter').endOf('quarter')"; break;
                case "5": start = "moment().startOf('year')"; break;
                case "6": start = "moment().subtract(1, 'year').endOf('year')"; break;
                default: return;
            }
            start += ".format('" + dateFormat + "')";
            stringBuilder.AppendLine(GetTabChar(3) + "initialValue: " + (isRange ? "[" + start + ", moment().format('" + dateFormat + "')]" : start) + ",");
        }

        /// <summary>The sorter lines of a generated table column: orderByType asc or desc sorts by default that way, any other non-empty value only makes the column sortable.</summary>
        public static void SetFieldSort(StringBuilder stringBuilder, string orderByType)
        {
            string order = (orderByType ?? "").Trim().ToLower();
            if (order == "") return;
            stringBuilder.AppendLine(GetTabChar(3) + "sorter: true,");
            if (order == "asc" || order == "desc")
                stringBuilder.AppendLine(GetTabChar(3) + "defaultSortOrder: '" + (order == "asc" ? "ascend" : "descend") + "',");
        }
    }
}
