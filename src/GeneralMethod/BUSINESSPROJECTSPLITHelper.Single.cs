using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Runs the project split for a span of days: the fit-out period, the days outside the term and
    /// each day of the term.
    /// </summary>
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// Splits the valid projects (those with shops; narrowed to the service areas, shops and
        /// projects given as comma-separated ids) for every day from StartDate to EndDate, both
        /// yesterday when empty and never later than yesterday. Each day's records replace those
        /// saved before (RecordSplitData). BusinessState and OutBusinessType go to the splits as
        /// they are; an OutBusinessType settles the days outside the term as that business type.
        /// </summary>
        public static void CreateSingleProjectSplit(Transaction transaction, string ServerpartId, string ServerpartShopId,
            string ProjectId, string StartDate, string EndDate, string BusinessState, string OutBusinessType)
        {
            DateTime yesterday = DateTime.Today.AddDays(-1);
            DateTime startDate = (StartDate.TryParseToDateTime() ?? yesterday).Date;
            DateTime endDate = (EndDate.TryParseToDateTime() ?? yesterday).Date;
            if (endDate > yesterday) endDate = yesterday;
            if (startDate > endDate) return;

            var parameters = new Dictionary<string, object>();
            string sql = @"SELECT 
                    A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.MERCHANTS_ID,A.MERCHANTS_NAME,A.REGISTERCOMPACT_ID,
                    A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.SWITCH_DATE,A.SWITCH_MODES,
                    A.PROJECT_STARTDATE,A.PROJECT_ENDDATE 
                FROM CONTRACT_STORAGE.T_BUSINESSPROJECT A 
                WHERE A.PROJECT_VALID = 1 AND A.SERVERPARTSHOP_ID IS NOT NULL";
            sql += InFilter("A.BUSINESSPROJECT_ID", ProjectId, "project", parameters);
            string shopFilter = InFilter("S.SERVERPART_ID", ServerpartId, "serverpart", parameters) +
                InFilter("S.SERVERPARTSHOP_ID", ServerpartShopId, "shop", parameters);
            if (shopFilter != "")
            {
                sql += @" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S 
                    WHERE ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%'" + shopFilter + ")";
            }
            var shopTable = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction);
            DataTable projects = shopTable.ExecuteDataTable(sql, parameters);
            projects.Columns.Add("SERVERPART_ID", typeof(decimal));
            projects.Columns.Add("SERVERPART_NAME", typeof(string));

            foreach (DataRow drProject in projects.Rows)
            {
                // The service area and the till transfer type come from the project's first shop.
                string firstShop = drProject["SERVERPARTSHOP_ID"].ToString().Split(',').Select(s => s.Trim()).FirstOrDefault(s => int.TryParse(s, out _));
                DataTable shop = firstShop == null ? new DataTable() : shopTable.ExecuteDataTable(
                    "SELECT SERVERPART_ID,SERVERPART_NAME,TRANSFER_TYPE FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = @id",
                    new Dictionary<string, object> { { "id", int.Parse(firstShop) } });
                int transferType = 0;
                if (shop.Rows.Count > 0)
                {
                    drProject["SERVERPART_ID"] = shop.Rows[0]["SERVERPART_ID"];
                    drProject["SERVERPART_NAME"] = shop.Rows[0]["SERVERPART_NAME"];
                    transferType = shop.Rows[0]["TRANSFER_TYPE"].TryParseToInt(0);
                }
                string shopInfo = drProject["SERVERPART_NAME"] + "" + drProject["SERVERPARTSHOP_NAME"];
                DateTime? projectStart = drProject["PROJECT_STARTDATE"].TryParseToDateTime()?.Date;
                DateTime? projectEnd = drProject["PROJECT_ENDDATE"].TryParseToDateTime()?.Date;

                // The fit-out period of the contract is split as a whole when it touches the span.
                DataTable compactSub = shopTable.ExecuteDataTable(
                    "SELECT DECORATE_STARTDATE,DECORATE_ENDDATE FROM CONTRACT_STORAGE.T_REGISTERCOMPACTSUB WHERE REGISTERCOMPACT_ID = @id",
                    new Dictionary<string, object> { { "id", drProject["REGISTERCOMPACT_ID"].TryParseToInt() } });
                DataRow drCompactSub = compactSub.Rows.Cast<DataRow>().FirstOrDefault(r => r["DECORATE_STARTDATE"] is DateTime && r["DECORATE_ENDDATE"] is DateTime);
                DateTime? decorateStart = drCompactSub == null ? null : (DateTime?)Convert.ToDateTime(drCompactSub["DECORATE_STARTDATE"]).Date;
                DateTime? decorateEnd = drCompactSub == null ? null : (DateTime?)Convert.ToDateTime(drCompactSub["DECORATE_ENDDATE"]).Date;
                if (drCompactSub != null && decorateStart <= endDate && decorateEnd >= startDate)
                {
                    CalculateDecorateSplit(transaction, drCompactSub, drProject, shopInfo, BusinessState ?? "", transferType);
                }

                // Days outside the term (and outside the fit-out) are gathered into runs of
                // consecutive days; days of the term are split one by one.
                var outside = new Dictionary<DateTime, DateTime>();
                DateTime? runStart = null;
                for (DateTime day = startDate; day <= endDate.AddDays(1); day = day.AddDays(1))
                {
                    bool inDecorate = decorateStart <= day && day <= decorateEnd;
                    bool inTerm = projectStart <= day && day <= projectEnd;
                    bool isOutside = day <= endDate && !inDecorate && !inTerm && projectStart.HasValue && projectEnd.HasValue;
                    if (isOutside && runStart == null) runStart = day;
                    if (!isOutside && runStart != null)
                    {
                        outside.Add(runStart.Value, day.AddDays(-1));
                        runStart = null;
                    }
                    if (day <= endDate && inTerm)
                    {
                        var splitModel = new BUSINESSPROJECTSPLITModel
                        {
                            SERVERPART_ID = drProject["SERVERPART_ID"].TryParseToInt(),
                            SERVERPART_NAME = drProject["SERVERPART_NAME"].ToString()
                        };
                        CreateProjectSplit(transaction, drProject, day, shopInfo + "【" + day.ToString("yyyy/MM/dd") + "】", BusinessState ?? "",
                            transferType, drProject["SETTLEMENT_MODES"].TryParseToInt(1000), decorateStart, decorateEnd, splitModel);
                    }
                }
                if (outside.Count > 0)
                {
                    CalcProjectOutSplit(transaction, outside, drProject, shopInfo, BusinessState ?? "", transferType, OutBusinessType);
                }
            }
        }

        /// <summary>" AND column IN (@p0,...)" of the whole numbers of the list; "" when it has none.</summary>
        private static string InFilter(string column, string ids, string name, Dictionary<string, object> parameters)
        {
            var numbers = (ids ?? "").Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out _)).Distinct().ToList();
            if (numbers.Count == 0) return "";
            for (int i = 0; i < numbers.Count; i++) parameters.Add(name + i, int.Parse(numbers[i]));
            return " AND " + column + " IN (" + string.Join(",", numbers.Select((s, i) => "@" + name + i)) + ")";
        }
    }
}
