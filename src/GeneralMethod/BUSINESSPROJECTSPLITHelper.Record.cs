using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Saving one day's split of a project, and the shops' business dates that the split logs add
    /// when a split fails.
    /// </summary>
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// Saves the split as the live record (state 1) of its project, royalty period and day: a
        /// record already saved for them is overwritten, so running a day again does not add a row.
        /// </summary>
        public static void RecordSplitData(Transaction transaction, DateTime statisticsDate, BUSINESSPROJECTSPLITModel splitModel)
        {
            splitModel.STATISTICS_DATE = statisticsDate.ToString("yyyy/MM/dd");
            splitModel.BUSINESSPROJECTSPLIT_STATE = 1;
            splitModel.RECORD_DATE = DateTime.Now;
            DataTable saved = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable(
                @"SELECT BUSINESSPROJECTSPLIT_ID FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                WHERE BUSINESSPROJECTSPLIT_STATE = 1 AND BUSINESSPROJECT_ID = @project AND 
                    NVL(SHOPROYALTY_ID,0) = @royalty AND STATISTICS_DATE = @day",
                new Dictionary<string, object>
                {
                    { "project", splitModel.BUSINESSPROJECT_ID },
                    { "royalty", splitModel.SHOPROYALTY_ID ?? 0 },
                    { "day", long.Parse(statisticsDate.ToString("yyyyMMdd")) }
                });
            splitModel.BUSINESSPROJECTSPLIT_ID = saved.Rows.Count > 0 ? (int?)Convert.ToInt32(saved.Rows[0][0]) : null;
            SynchroBUSINESSPROJECTSPLIT(transaction, splitModel);
        }

        /// <summary>
        /// The shops' business dates for a log line, e.g. "门店A开业日期：2021/01/01，撤场日期：2022/06/30",
        /// one entry per shop of the comma-separated ids.
        /// </summary>
        public static string GetShopBusinessDate(Transaction transaction, string ServerpartShopIds)
        {
            var ids = (ServerpartShopIds ?? "").Split(',').Select(id => id.Trim()).Where(id => int.TryParse(id, out _)).Distinct().ToList();
            if (ids.Count == 0) return "";
            var parameters = new Dictionary<string, object>();
            for (int i = 0; i < ids.Count; i++) parameters.Add("id" + i, int.Parse(ids[i]));
            DataTable shops = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(
                "SELECT SERVERPARTSHOP_ID,SHOPNAME,SHOPSHORTNAME,BUSINESS_DATE,BUSINESS_ENDDATE FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID IN (" +
                string.Join(",", parameters.Keys.Select(k => "@" + k)) + ") ORDER BY SERVERPARTSHOP_ID", parameters);
            return string.Join("；", shops.Rows.Cast<DataRow>().Select(row =>
                (row["SHOPSHORTNAME"].ToString() != "" ? row["SHOPSHORTNAME"] : row["SHOPNAME"]) +
                "开业日期：" + ShortDate(row["BUSINESS_DATE"]) + "，撤场日期：" + ShortDate(row["BUSINESS_ENDDATE"])));
        }

        private static string ShortDate(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString("yyyy/MM/dd") : "无";
        }
    }
}
