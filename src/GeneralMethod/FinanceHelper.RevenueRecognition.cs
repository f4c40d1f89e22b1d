/*
 * Builds the revenue recognition tree for a span of months. GetRevenueRecognition first selects
 * the valid projects of three contract types whose period overlaps the span. Each project's period
 * rows then come either from the stored month snapshot, when SolidType is set and the snapshot
 * holds records for that project, or from GetProjectPeriodIncome plus the royalty received per
 * month. The rows are stamped with the project's region, service area and contract fields and
 * grouped into service area nodes, and into region nodes unless ShowServerpartRoot is set.
 * SumRecognitionNode totals each root, BindMonthModelToRecognition maps snapshot records to rows,
 * and RecognitionInFilter turns comma lists into IN clauses that add to one shared parameter
 * dictionary.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    // The revenue recognition tree (region > service area > project period rows), built from
    // GetProjectPeriodIncome per project or, with SolidType, from the stored month snapshot.
    public partial class FinanceHelper
    {
        /// <summary>
        /// 获取营收确认数据（片区-服务区-项目账期）
        /// </summary>
        /// <param name="ServerpartIds">服务区Id集合</param>
        /// <param name="Settlement_Modes">结算方式</param>
        /// <param name="StartMonth">开始月份(yyyyMM)</param>
        /// <param name="EndMonth">结束月份(yyyyMM)</param>
        /// <param name="BusinessProjectId">经营项目Id</param>
        /// <param name="ShopRoyaltyId">租金Id</param>
        /// <param name="keyword">关键词（商户名称）</param>
        /// <param name="SolidType">是否优先取快照（固化）数据</param>
        /// <param name="ShowServerpartRoot">以服务区为第一层（不分片区）</param>
        /// <param name="ShowAllMonth">保留结束月份前的全部月份行</param>
        /// <param name="SolidDate">快照数据固化时间</param>
        public static List<NestingModel<RevenueRecognitionModel>> GetRevenueRecognition(Transaction transaction, string ServerpartIds, string Settlement_Modes,
            string StartMonth, string EndMonth, int? BusinessProjectId, string ShopRoyaltyId, string keyword, bool SolidType, bool ShowServerpartRoot, bool ShowAllMonth, ref string SolidDate)
        {
            List<NestingModel<RevenueRecognitionModel>> result = new List<NestingModel<RevenueRecognitionModel>>();
            // Both months are parsed as yyyyMM integers; text that does not parse becomes 0.
            int startMonth = StartMonth.TryParseToInt(0), endMonth = EndMonth.TryParseToInt(0);
            // Without a usable end month there is no span, so the caller gets an empty list and
            // SolidDate keeps its value.
            if (endMonth == 0)
            {
                return result;
            }
            // A missing start month, or one after the end, collapses the span to the end month
            // alone: StartMonth "202405" with EndMonth "202403" gives 202403 for both.
            if (startMonth == 0 || startMonth > endMonth)
            {
                startMonth = endMonth;
            }
            // ParseExact throws on digits that are no real month, such as 202413, so such input
            // ends the call with an exception.
            DateTime startDate = DateTime.ParseExact(startMonth.ToString(), "yyyyMM", null);
            // This is the last day of the end month: 202402 gives 2024-03-01 minus one day, which
            // is 2024-02-29.
            DateTime endDate = DateTime.ParseExact(endMonth.ToString(), "yyyyMM", null).AddMonths(1).AddDays(-1);

            // Valid projects of the three contract types whose period overlaps the months asked for.
            var parameters = new Dictionary<string, object> { { "startDate", startDate }, { "endDate", endDate } };
            // Both filters write into the same dictionary under different name prefixes, so their
            // keys cannot collide. An empty or non-numeric list adds no condition.
            string filter = RecognitionInFilter("E.SERVERPART_ID", ServerpartIds, "serverpart", parameters) +
                RecognitionInFilter("C.SETTLEMENT_MODES", Settlement_Modes, "mode", parameters);
            if (BusinessProjectId != null)
            {
                filter += " AND C.BUSINESSPROJECT_ID = @projectId";
                parameters.Add("projectId", BusinessProjectId.Value);
            }
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                filter += " AND C.MERCHANTS_NAME LIKE @keyword";
                // The trimmed keyword is wrapped in % so it matches anywhere in the merchant name.
                parameters.Add("keyword", "%" + keyword.Trim() + "%");
            }
            // C.SERVERPARTSHOP_ID is a comma list, and wrapping both sides in commas matches whole
            // ids only: ",12,15," matches shop 15 but not shop 5. The GROUP BY folds several shops
            // of one service area into a single row per project and service area. The ORDER BY
            // puts a project's lowest-indexed service area first.
            string sql = @"SELECT 
                    E.SPREGIONTYPE_ID,E.SPREGIONTYPE_NAME,E.SPREGIONTYPE_INDEX,
                    E.SERVERPART_ID,E.SERVERPART_NAME,E.SERVERPART_INDEX,
                    C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,C.MERCHANTS_NAME,C.SETTLEMENT_MODES,C.SWITCH_DATE,
                    G.COMPACT_STARTDATE,G.COMPACT_ENDDATE,G.COMPACT_DESC 
                FROM 
                    CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                    CONTRACT_STORAGE.T_REGISTERCOMPACT G,
                    HIGHWAY_STORAGE.T_SERVERPART E,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP F 
                WHERE 
                    C.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND E.SERVERPART_ID = F.SERVERPART_ID AND 
                    ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || F.SERVERPARTSHOP_ID || ',%' AND 
                    C.PROJECT_VALID = 1 AND G.COMPACT_TYPE IN (340001,510001,520001) AND 
                    C.PROJECT_STARTDATE <= @endDate AND C.PROJECT_ENDDATE >= @startDate" + filter + @" 
                GROUP BY 
                    E.SPREGIONTYPE_ID,E.SPREGIONTYPE_NAME,E.SPREGIONTYPE_INDEX,
                    E.SERVERPART_ID,E.SERVERPART_NAME,E.SERVERPART_INDEX,
                    C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,C.MERCHANTS_NAME,C.SETTLEMENT_MODES,C.SWITCH_DATE,
                    G.COMPACT_STARTDATE,G.COMPACT_ENDDATE,G.COMPACT_DESC 
                ORDER BY E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,C.BUSINESSPROJECT_ID";
            DataTable dtProject = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql, parameters);

            List<PROJECTSPLITMONTHModel> solidList = new List<PROJECTSPLITMONTHModel>();
            // The snapshot is read only when asked for and some project was found. The query is
            // narrowed to the months, the single project id when one is given, the royalty ids and
            // state 1. PageSize 99999 fetches the set in one page, and a null result keeps the
            // empty list.
            if (SolidType && dtProject.Rows.Count > 0)
            {
                solidList = PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHList(transaction, new SearchModel<PROJECTSPLITMONTHModel>
                {
                    SearchParameter = new PROJECTSPLITMONTHModel
                    {
                        STATISTICS_MONTH_Start = startDate.ToString("yyyy/MM"),
                        STATISTICS_MONTH_End = endDate.ToString("yyyy/MM"),
                        BUSINESSPROJECT_IDS = BusinessProjectId?.ToString(),
                        SHOPROYALTY_IDS = ShopRoyaltyId,
                        PROJECTSPLITMONTH_STATE = 1
                    },
                    PageIndex = 1,
                    PageSize = 99999
                }) ?? solidList;
                if (solidList.Count > 0)
                {
                    // SolidDate becomes the latest RECORD_DATE among the snapshot records; with no
                    // records it keeps the caller's value.
                    SolidDate = solidList.Max(o => o.RECORD_DATE).TryParseToString();
                }
            }

            // A project whose shops lie in several service areas is placed under the first one.
            List<RevenueRecognitionModel> rows = new List<RevenueRecognitionModel>();
            HashSet<int> projectIds = new HashSet<int>();
            foreach (DataRow drProject in dtProject.Rows)
            {
                int projectId = drProject["BUSINESSPROJECT_ID"].TryParseToInt(0);
                // HashSet.Add returns false for a project already seen, so only its first row in
                // the SQL order is used.
                if (!projectIds.Add(projectId))
                {
                    continue;
                }
                List<RevenueRecognitionModel> projectRows;
                // The choice is made per project, so one result can mix snapshot rows with rows
                // computed live.
                if (solidList.Exists(o => o.BUSINESSPROJECT_ID == projectId))
                {
                    // The snapshot keeps no bank amount: the callers fill it from the split month.
                    projectRows = solidList.FindAll(o => o.BUSINESSPROJECT_ID == projectId).Select(BindMonthModelToRecognition).ToList();
                }
                else
                {
                    // With ShowAllMonth the start month is passed as "", so every period month up
                    // to the end month comes back. A null result becomes an empty list.
                    projectRows = GetProjectPeriodIncome(transaction, projectId, ShopRoyaltyId, endMonth.ToString(), ShowAllMonth ? "" : startMonth.ToString()) ?? new List<RevenueRecognitionModel>();
                    if (!ShowAllMonth)
                    {
                        // The month text loses its slash before the compare: "2024/03" becomes
                        // 202403. A month that does not parse becomes 0 and is dropped.
                        projectRows = projectRows.FindAll(o => o.STATISTICS_MONTH.Replace("/", "").TryParseToInt(0) >= startMonth);
                    }
                    // 到账：the month's accumulated royalty received on the split-month account.
                    DataTable dtAccount = new BUSINESSPROJECT(transaction).ExecuteDataTable(@"SELECT 
                            SHOPROYALTY_ID,STATISTICS_MONTH,SUM(ACCROYALTY_PRICE) AS ACCROYALTY_PRICE 
                        FROM 
                            PLATFORM_DASHBOARD.T_BIZPSPLITMONTH 
                        WHERE 
                            BIZPSPLITMONTH_STATE = 1 AND ACCOUNT_TYPE = 1000 AND 
                            BUSINESSPROJECT_ID = @projectId AND STATISTICS_MONTH <= @endMonth 
                        GROUP BY SHOPROYALTY_ID,STATISTICS_MONTH", new Dictionary<string, object> { { "projectId", projectId }, { "endMonth", endMonth } });
                    // The received sums are grouped by royalty and month, so each row matches at
                    // most one of them. A row with no match keeps its own BANKACCOUNT_AMOUNT.
                    foreach (RevenueRecognitionModel row in projectRows)
                    {
                        // The filter is built from integers only: a row without a ShopRoyaltyId
                        // looks for royalty 0, and the month is compared as yyyyMM, such as
                        // 202403.
                        DataRow[] drAccount = dtAccount.Select("SHOPROYALTY_ID = " + row.ShopRoyaltyId.GetValueOrDefault() +
                            " and STATISTICS_MONTH = " + row.STATISTICS_MONTH.Replace("/", "").TryParseToInt(0));
                        if (drAccount.Length > 0)
                        {
                            row.BANKACCOUNT_AMOUNT = drAccount[0]["ACCROYALTY_PRICE"].TryParseToDecimal(0);
                        }
                    }
                }
                foreach (RevenueRecognitionModel row in projectRows)
                {
                    // Region, service area and contract fields are always taken from the project
                    // row. Names, merchant, settlement mode and switch date are filled only where
                    // the period row lacks them.
                    row.SPREGIONTYPE_ID = drProject["SPREGIONTYPE_ID"].TryParseToInt(0);
                    row.SPREGIONTYPE_NAME = drProject["SPREGIONTYPE_NAME"].ToString();
                    row.SERVERPART_ID = drProject["SERVERPART_ID"].TryParseToInt(0);
                    row.SERVERPART_NAME = drProject["SERVERPART_NAME"].ToString();
                    row.COMPACT_STARTDATE = drProject["COMPACT_STARTDATE"].TryParseToDateString();
                    row.COMPACT_ENDDATE = drProject["COMPACT_ENDDATE"].TryParseToDateString();
                    row.COMPACT_DESC = drProject["COMPACT_DESC"].ToString();
                    row.BUSINESSPROJECT_NAME = row.BUSINESSPROJECT_NAME ?? drProject["BUSINESSPROJECT_NAME"].ToString();
                    row.MERCHANTS_NAME = row.MERCHANTS_NAME ?? drProject["MERCHANTS_NAME"].ToString();
                    // A database null stays null here instead of turning into 0.
                    row.SettlementModes = row.SettlementModes ?? (drProject["SETTLEMENT_MODES"] == DBNull.Value ? (int?)null : drProject["SETTLEMENT_MODES"].TryParseToInt(0));
                    row.SwitchDate = row.SwitchDate ?? drProject["SWITCH_DATE"].TryParseToDateString();
                    rows.Add(row);
                }
            }

            // Every group node is labelled with the end month, not with the months of its rows.
            string statisticsMonth = HZQR.Common.Common.Common.TranslateDateTime(endMonth.ToString());
            List<NestingModel<RevenueRecognitionModel>> serverpartNodes = new List<NestingModel<RevenueRecognitionModel>>();
            // GroupBy keeps the order of first appearance, so service areas follow the SQL
            // ordering by region and service area index.
            foreach (var serverpart in rows.GroupBy(o => o.SERVERPART_ID))
            {
                var first = serverpart.First();
                // Service area nodes carry no amounts of their own; their children are leaves that
                // each wrap one period row.
                serverpartNodes.Add(new NestingModel<RevenueRecognitionModel>
                {
                    node = new RevenueRecognitionModel
                    {
                        Id = first.SERVERPART_ID.ToString(),
                        Name = first.SERVERPART_NAME,
                        STATISTICS_MONTH = statisticsMonth,
                        SPREGIONTYPE_ID = first.SPREGIONTYPE_ID,
                        SPREGIONTYPE_NAME = first.SPREGIONTYPE_NAME,
                        SERVERPART_ID = first.SERVERPART_ID,
                        SERVERPART_NAME = first.SERVERPART_NAME
                    },
                    children = serverpart.Select(o => new NestingModel<RevenueRecognitionModel> { node = o }).ToList()
                });
            }
            // Only the root nodes carry totals: a flattened tree (CommonHelper.GetNestingData) then
            // counts each project row once below the root.
            if (ShowServerpartRoot)
            {
                // Each service area node becomes a root and gets its totals.
                return serverpartNodes.Select(o => SumRecognitionNode(o.node, o.children)).ToList();
            }
            // Region nodes take the service area nodes as children, and those service area nodes
            // keep no totals.
            foreach (var region in serverpartNodes.GroupBy(o => o.node.SPREGIONTYPE_ID))
            {
                var first = region.First().node;
                result.Add(SumRecognitionNode(new RevenueRecognitionModel
                {
                    Id = first.SPREGIONTYPE_ID.ToString(),
                    Name = first.SPREGIONTYPE_NAME,
                    STATISTICS_MONTH = statisticsMonth,
                    SPREGIONTYPE_ID = first.SPREGIONTYPE_ID,
                    SPREGIONTYPE_NAME = first.SPREGIONTYPE_NAME
                }, region.ToList()));
            }
            return result;
        }

        // A root node carries the sums of the project rows below it.
        private static NestingModel<RevenueRecognitionModel> SumRecognitionNode(RevenueRecognitionModel node, List<NestingModel<RevenueRecognitionModel>> children)
        {
            var rows = new List<RevenueRecognitionModel>();
            // The children are flattened, and keeping only entries with a project id leaves out
            // any service area node returned by the flattening, since those nodes set no
            // BUSINESSPROJECT_ID.
            CommonHelper.GetNestingData(children, rows);
            rows = rows.FindAll(o => o.BUSINESSPROJECT_ID != null);
            // Enumerable.Sum over nullable decimals skips nulls, so rows 100, null and 50 total
            // 150, and a root with no rows gets 0.
            node.CurMonthRevenue = rows.Sum(o => o.CurMonthRevenue);
            node.REVENUEDAILY_AMOUNTTotal = rows.Sum(o => o.REVENUEDAILY_AMOUNTTotal);
            node.ROYALTYTHEORYMUST = rows.Sum(o => o.ROYALTYTHEORYMUST);
            node.ROYALTYTHEORYOK = rows.Sum(o => o.ROYALTYTHEORYOK);
            node.ROYALTYTHEORYMONTHLYMUST = rows.Sum(o => o.ROYALTYTHEORYMONTHLYMUST);
            node.BANKACCOUNT_AMOUNT = rows.Sum(o => o.BANKACCOUNT_AMOUNT);
            return new NestingModel<RevenueRecognitionModel> { node = node, children = children };
        }

        // The reverse of PROJECTSPLITMONTHHelper.BindRecognitionToMonthModel.
        private static RevenueRecognitionModel BindMonthModelToRecognition(PROJECTSPLITMONTHModel monthModel)
        {
            // Text amounts that do not parse become 0. IndexStr reads 第3期 for period 3, and
            // IndexDesc joins the start and end dates with "-".
            return new RevenueRecognitionModel
            {
                Id = monthModel.SERVERPARTSHOP_ID,
                Name = monthModel.SERVERPARTSHOP_NAME,
                STATISTICS_MONTH = monthModel.STATISTICS_MONTH,
                ShopRoyaltyId = monthModel.SHOPROYALTY_ID,
                REGISTERCOMPACT_ID = monthModel.REGISTERCOMPACT_ID,
                BUSINESSPROJECT_ID = monthModel.BUSINESSPROJECT_ID,
                MERCHANTS_ID = monthModel.MERCHANTS_ID,
                SERVERPARTSHOP_ID = monthModel.SERVERPARTSHOP_ID,
                SERVERPARTSHOP_NAME = monthModel.SERVERPARTSHOP_NAME,
                BusinessType = monthModel.BUSINESS_TYPE,
                SettlementModes = monthModel.SETTLEMENT_MODES,
                SwitchDate = monthModel.SWITCH_DATE,
                Index = monthModel.PERIOD_INDEX,
                IndexStr = monthModel.PERIOD_INDEX == null ? "" : string.Format("第{0}期", monthModel.PERIOD_INDEX),
                IndexDesc = monthModel.STARTDATE + "-" + monthModel.ENDDATE,
                SECURITYDEPOSIT = (decimal?)monthModel.SECURITYDEPOSIT,
                DecorateStartDate = monthModel.DECORATE_STARTDATE,
                DecorateEndDate = monthModel.DECORATE_ENDDATE,
                MINTURNOVER = (decimal?)monthModel.MINTURNOVER,
                GUARANTEERATIO = (decimal?)monthModel.GUARANTEERATIO,
                CurMonthRevenue = monthModel.REVENUE_AMOUNT.TryParseToDecimal(0),
                MOBILEPAY_AMOUNT = (decimal?)monthModel.MOBILEPAY_AMOUNT,
                CASHPAY_AMOUNT = (decimal?)monthModel.CASHPAY_AMOUNT,
                MOBILEPAY_CORRECT = (decimal?)monthModel.MOBILEPAY_CORRECT,
                CASHPAY_CORRECT = (decimal?)monthModel.CASHPAY_CORRECT,
                REVENUEDAILY_AMOUNTTotal = monthModel.REVENUE_TOTALAMOUNT.TryParseToDecimal(0),
                TaxRate = (decimal?)monthModel.DUTY_PARAGRAPH,
                MonthlyIncome = (decimal?)monthModel.MONTHLY_INCOME,
                MonthlyCount = (decimal?)monthModel.MONTHLY_COUNT,
                MonthlyTotalIncome = (decimal?)monthModel.MONTHLY_TOTALINCOME,
                GUARANTEERATIOAMOUNT = monthModel.CONFIRM_TAXCOMINCOME.TryParseToDecimal(0),
                GUARANTEERATIOINCOME = monthModel.CONFIRM_COMINCOME.TryParseToDecimal(0),
                ROYALTYTHEORYMUST = monthModel.CONFIRM_INCOME.TryParseToDecimal(0),
                ROYALTYTHEORYOK = monthModel.LMONTH_COMINCOME.TryParseToDecimal(0),
                ROYALTYTHEORYMONTHLYMUST = monthModel.CMONTH_COMINCOME.TryParseToDecimal(0),
                Remark = monthModel.PROJECTSPLITMONTH_DESC
            };
        }

        private static string RecognitionInFilter(string column, string ids, string name, Dictionary<string, object> parameters)
        {
            // Non-numeric entries and repeats are dropped: "3, 5,x,3" gives 3 and 5, and null
            // gives nothing.
            var numbers = (ids ?? "").Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out _)).Distinct().ToList();
            if (numbers.Count == 0) return "";
            // Names are the prefix plus a position, such as serverpart0 and serverpart1.
            // Dictionary.Add throws if a name is already present, so each call on one dictionary
            // needs its own prefix.
            for (int i = 0; i < numbers.Count; i++) parameters.Add(name + i, int.Parse(numbers[i]));
            // For ids "3,5" the result is " AND E.SERVERPART_ID IN (@serverpart0,@serverpart1)".
            return " AND " + column + " IN (" + string.Join(",", numbers.Select((s, i) => "@" + name + i)) + ")";
        }
    }
}
