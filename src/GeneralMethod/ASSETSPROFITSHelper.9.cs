/*
 * Helpers for asset profit statistics: one deletes rows for one STATISTICS_DATE and a list of
 * SERVERPART_ID values inside the caller's transaction, two convert between holiday names and
 * small numeric codes, and two turn a yyyyMMdd integer into a weekday label. GetDateWeekDay
 * returns 0 for Sunday through 6 for Saturday, matching the cases in GetDateWeekName, so its
 * output can be passed straight in. A non-empty holiday name takes precedence over the weekday
 * label. All methods are private and static and share no state.
 */
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// 批量删除营销数据统计信息
        /// </summary>
        /// <returns>bool</returns>
        private static bool BatchDeleteASSETSPROFITS(Transaction transaction, int STATISTICS_DATE, string SERVERPART_IDS)
        {
            bool result = false;
            // A date of 200001 or less, or a null or empty id list, returns false without touching
            // the database.
            if (STATISTICS_DATE > 200001 && !string.IsNullOrEmpty(SERVERPART_IDS))
            {
                // The ids are concatenated into the SQL, so only comma-separated digit lists with
                // optional whitespace are accepted, e.g. "12, 34" passes while "12;34" or "12,"
                // return false.
                if (!Regex.IsMatch(SERVERPART_IDS, @"^\s*\d+(\s*,\s*\d+)*\s*$"))
                {
                    return false;
                }
                string sql = "DELETE FROM PLATFORM_DASHBOARD.T_ASSETSPROFITS WHERE STATISTICS_DATE=" + STATISTICS_DATE + " AND SERVERPART_ID IN (" + SERVERPART_IDS + ")";
                // Any non-negative count is success, so a delete that matches zero rows still
                // returns true.
                if (new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(sql, null) >= 0)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取节假日类型
        /// </summary>
        /// <param name="HOLIDAYTYPEName"></param>
        private static short GetHOLIDAY_TYPE(string HOLIDAYTYPEName)
        {
            // Names not listed fall through and yield 0.
            short result = 0;
            switch (HOLIDAYTYPEName)
            {
                case "元旦":
                    result = 1;
                    break;
                // Both names map to 2, but code 2 maps back only to "春运", so "春节" does not
                // round-trip through GetHOLIDAY_TYPEName.
                case "春运":
                case "春节":
                    result = 2;
                    break;
                case "清明":
                case "清明节":
                    result = 3;
                    break;
                case "五一":
                case "劳动节":
                    result = 4;
                    break;
                case "端午":
                case "端午节":
                    result = 5;
                    break;
                case "暑期":
                    result = 6;
                    break;
                case "中秋":
                case "中秋节":
                    result = 7;
                    break;
                case "国庆":
                case "国庆节":
                    result = 8;
                    break;
            }
            return result;
        }
        /// <summary>
        /// 获取节假日类型名称
        /// </summary>
        /// <param name="HOLIDAY_TYPE"></param>
        private static string GetHOLIDAY_TYPEName(int HOLIDAY_TYPE)
        {
            // Codes outside 1 to 8, including 0 from an unmatched name, yield an empty string.
            string result = "";
            switch (HOLIDAY_TYPE)
            {
                case 1:
                    result = "元旦";
                    break;
                case 2:
                    result = "春运";
                    break;
                case 3:
                    result = "清明节";
                    break;
                case 4:
                    result = "劳动节";
                    break;
                case 5:
                    result = "端午节";
                    break;
                case 6:
                    result = "暑期";
                    break;
                case 7:
                    result = "中秋节";
                    break;
                case 8:
                    result = "国庆节";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 获取周几名称
        /// </summary>
        /// <param name="weekDay"></param>
        /// <param name="holidayName"></param>
        private static string GetDateWeekName(int weekDay, string holidayName)
        {
            // Returning early makes the holiday name replace the weekday label whenever one is
            // given.
            if (!string.IsNullOrEmpty(holidayName))
            {
                return holidayName;
            }
            // A weekDay outside 0 to 6 falls through and returns an empty string.
            string result = "";
            //"SUNDAY" 星期天 0
            //"MONDAY" 星期一 1
            //"TUESDAY" 星期二 2
            //"WEDNESDAY" 星期三 3
            //"THURSDAY" 星期四 4
            //"FRIDAY" 星期五 5
            //"SATURDAY" 星期六 6
            switch (weekDay)
            {
                case 0:
                    result = "星期天";
                    break;
                case 1:
                    result = "星期一";
                    break;
                case 2:
                    result = "星期二";
                    break;
                case 3:
                    result = "星期三";
                    break;
                case 4:
                    result = "星期四";
                    break;
                case 5:
                    result = "星期五";
                    break;
                case 6:
                    result = "星期六";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 获取周几 0显示周天到6周六
        /// </summary>
        /// <param name="dateDay"></param>
        private static int GetDateWeekDay(int dateDay)
        {
            // The integer must be a valid yyyyMMdd date, e.g. 20240101 parses to a Monday and
            // returns 1; an impossible date such as 20240230 makes ParseExact throw
            // FormatException.
            DateTime dateTime = DateTime.ParseExact(dateDay.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
            int result = (int)dateTime.DayOfWeek;
            return result;
        }
    }
}
