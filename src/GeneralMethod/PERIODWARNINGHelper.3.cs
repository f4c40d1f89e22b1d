/*
 * Builds per-period operating warnings for business projects. It loads service areas, shops,
 * projects, brands, royalty periods with their split sums, recent daily revenue and stored warning
 * rows into DataTables on the given transaction. It then loops over projects, optionally limited
 * to the ids in ProjectId. For each project it resolves shop, brand and threshold data, then walks
 * its periods in end-date order. Each period becomes a PERIODWARNINGModel with revenue, cost,
 * profit and a WARNING_TYPE, passed to SynchroPERIODWARNING. After loading, all lookups are
 * in-memory Select and Compute calls on these tables.
 */
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.Contract.Storage.Business;
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Data;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        /// <summary>
        /// 个体户项目经营分析汇总
        /// </summary>
		public static void SolidPeriodAnalysis(Transaction transaction, int? UserId, string ProjectId)
		{
			#region 数据整理
			//本级网点
			string strFilter = "", WarningContent;
            // user stays null when UserId has no value, so STAFF_NAME on every model is then null
            // through user?.
            USERModel user = null;
			if (UserId.HasValue)
            {
				user = USERHelper.GetUSERDetail(transaction, UserId.Value, false);
			}
            // Service areas and shops are read once here; the loop resolves each project's shop
            // and service area by filtering these tables in memory.
            DataTable dtSERVERPART;
			dtSERVERPART = new SERVERPART(transaction)
				.FillDataTable("WHERE PROVINCE_CODE = 3544");
			//成本商铺
			DataTable dtSERVERPARTSHOP;
            dtSERVERPARTSHOP = new SERVERPARTSHOP(transaction)
				.FillDataTable("WHERE SERVERPART_CODE LIKE '34%'");
            //经营信息
            DataTable dtBusinessSum;
			// Only valid projects that have a shop id are loaded; these rows drive the main loop.
			string sql = @"SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT 
                WHERE PROJECT_VALID = 1 AND SERVERPARTSHOP_ID IS NOT NULL";
			dtBusinessSum = new RAWMATERIALRANK(transaction)
				.ExecuteDataTable(sql);
            //品牌回扣
            DataTable dtBrand;
			sql = @"SELECT * FROM COOP_MERCHANT.T_BRAND WHERE PROVINCE_CODE = 340000";
			// Brands supply the trade and the commission ratio compared later against the actual
			// ratio.
			dtBrand = new BRAND(transaction)
				.ExecuteDataTable(sql);
            //租金计划&保底计划&装修计划
			sql = @"SELECT 
                    A.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.RENTFEE,A.MINTURNOVER,A.GUARANTEERATIO,
                    A.STARTDATE,TO_CHAR(A.ENDDATE,'YYYYMMDD') AS ENDDATE,A.NATUREDAY,
                    SUM(B.REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                    SUM(B.ROYALTY_PRICE) AS ROYALTY_PRICE,
                    SUM(B.ROYALTY_THEORY) AS ROYALTY_THEORY,
                    SUM(B.SUBROYALTY_THEORY) AS SUBROYALTY_THEORY 
                FROM 
                    CONTRACT_STORAGE.T_SHOPROYALTY A 
                LEFT JOIN 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                ON 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    A.SHOPROYALTY_ID = B.SHOPROYALTY_ID AND 
                    B.BIZPSPLITMONTH_STATE = 1 AND 
                    B.ACCOUNT_TYPE = 1000 
                WHERE 
                    A.STARTDATE < TRUNC(SYSDATE) 
                GROUP BY 
                    A.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.RENTFEE,A.MINTURNOVER,
                    a.GUARANTEERATIO,A.STARTDATE,TO_CHAR(A.ENDDATE,'YYYYMMDD'),A.NATUREDAY 
                UNION ALL 
                SELECT 
                    B.BUSINESSPROJECT_ID,0,0,0,NULL,A.DECORATE_STARTDATE,
                    TO_CHAR(A.DECORATE_ENDDATE,'YYYYMMDD') AS ENDDATE,
                    A.DECORATE_ENDDATE - A.DECORATE_STARTDATE + 1,
                    SUM(B.REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                    SUM(B.ROYALTY_PRICE) AS ROYALTY_PRICE,
                    SUM(B.ROYALTY_THEORY) AS ROYALTY_THEORY,
                    SUM(B.SUBROYALTY_THEORY) AS SUBROYALTY_THEORY 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB A,
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                WHERE 
                    A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                    B.SHOPROYALTY_ID = 0 AND B.BIZPSPLITMONTH_STATE = 1 AND 
                    B.ACCOUNT_TYPE = 1000 AND A.DECORATE_STARTDATE IS NOT NULL 
                GROUP BY 
                    B.BUSINESSPROJECT_ID,A.DECORATE_STARTDATE,
                    TO_CHAR(A.DECORATE_ENDDATE,'YYYYMMDD'),A.DECORATE_ENDDATE ";
			// Two row sets are combined. The first holds royalty periods started before today; the
			// left join keeps a period with no split rows, whose sums are then null. The second
			// holds decoration periods with SHOPROYALTY_ID 0, zero rent and turnover, and
			// NATUREDAY as an inclusive day count. ENDDATE is yyyyMMdd text, so sorting it as text
			// is chronological.
			DataTable dtSHOPROYALTY = new SHOPROYALTY(transaction)
				.ExecuteDataTable(sql);
			sql = @"SELECT 
                    B.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.RENTFEE,A.MINTURNOVER,
                    A.STARTDATE,TO_CHAR(A.ENDDATE,'YYYYMMDD') AS ENDDATE,A.NATUREDAY,
                    SUM(B.REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                    SUM(B.ROYALTY_PRICE) AS ROYALTY_PRICE,
                    SUM(B.ROYALTY_THEORY) AS ROYALTY_THEORY,
                    SUM(B.SUBROYALTY_THEORY) AS SUBROYALTY_THEORY 
                FROM 
                    CONTRACT_STORAGE.T_SHOPROYALTY A,
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    B.SHOPROYALTY_ID = 0 AND B.ACCOUNT_TYPE = 1000 AND 
                    B.BIZPSPLITMONTH_STATE = 1 AND 
                    B.STARTDATE >= TO_CHAR(A.STARTDATE,'YYYYMMDD') AND 
                    B.ENDDATE <= TO_CHAR(A.ENDDATE,'YYYYMMDD') 
                GROUP BY 
                    B.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.RENTFEE,A.MINTURNOVER,
                    A.STARTDATE,TO_CHAR(A.ENDDATE,'YYYYMMDD'),A.NATUREDAY";
			// Sums split rows recorded with SHOPROYALTY_ID 0 whose dates fall inside a royalty
			// period, grouped per period. These sums are later added to that period's revenue and
			// royalty.
			DataTable dtSHOPROYALTYSUB = new SHOPROYALTY(transaction)
				.ExecuteDataTable(sql);
            //近15日收入统计
			sql = @"SELECT 
                    BUSINESSPROJECT_ID,SUM(REVENUEDAILY_AMOUNT) AS REVENUEDAILY_AMOUNT 
                FROM 
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                WHERE 
                    BUSINESSPROJECTSPLIT_STATE = 1 AND ACCOUNT_TYPE = 1000 AND 
                    STATISTICS_DATE BETWEEN {0} AND {1} 
                GROUP BY 
                    BUSINESSPROJECT_ID";
			DataTable dtBUSINESSPROJECTSPLIT;
			// BETWEEN includes both ends, so the window runs from 16 days ago through yesterday;
			// run on the 20th, it covers the 4th to the 19th.
			sql = string.Format(sql, DateTime.Now.AddDays(-16).ToString("yyyyMMdd"),
				DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
			dtBUSINESSPROJECTSPLIT = new RAWMATERIALRANK(transaction)
				.ExecuteDataTable(sql);
            //预警状态
            DataTable dtPERIODWARNING;
            // Every stored warning row is loaded; they supply the threshold JSON, existing ids,
            // ticket counts and unit costs.
            sql = "SELECT * FROM PLATFORM_DASHBOARD.T_PERIODWARNING";
			dtPERIODWARNING = new RAWMATERIALRANK(transaction)
				.ExecuteDataTable(sql);
			#endregion

			#region 循环经营信息分析
			// An empty ProjectId gives an empty filter, which selects every project. Otherwise
			// ProjectId is placed inside an IN list, so it must be a comma-separated list of ids.
			foreach (DataRow drBS in dtBusinessSum.Select((string.IsNullOrWhiteSpace(ProjectId) ? "" : (" BUSINESSPROJECT_ID in (" + ProjectId + ")")), "PROJECT_ENDDATE,BUSINESSPROJECT_ID"))
			{
                //成本商铺信息 operation_cost_analysis_shops_id
                strFilter = "SERVERPARTSHOP_ID in (" + drBS["SERVERPARTSHOP_ID"]?.ToString() + ")";
                // SERVERPARTSHOP_ID is used inside IN, so one project can cover several shops; a
                // project whose shops are not loaded is skipped.
                if (dtSERVERPARTSHOP.Select(strFilter).Length == 0) { continue; }
				// The service area comes from the first matching shop; Select(...)[0] throws if
				// that service area is not in the loaded table.
				DataRow drSERVERPART = dtSERVERPART.Select("SERVERPART_ID = " + dtSERVERPARTSHOP.Select(strFilter)[0]["SERVERPART_ID"]?.ToString())[0];
				//商铺经营状态 BUSINESS_STATE
				int BUSINESS_STATE = 1010;
				// If any of the project's shops is in state 1000, the project gets 1000; otherwise
				// 2000, then 3000. With no match it keeps 1010.
				if (dtSERVERPARTSHOP.Select(strFilter + " and BUSINESS_STATE = 1000").Length > 0) { BUSINESS_STATE = 1000; }
				else if (dtSERVERPARTSHOP.Select(strFilter + " and BUSINESS_STATE = 2000").Length > 0) { BUSINESS_STATE = 2000; }
				else if (dtSERVERPARTSHOP.Select(strFilter + " and BUSINESS_STATE = 3000").Length > 0) { BUSINESS_STATE = 3000; }
				//商铺名称
                string SERVERPARTSHOP_NAME = CommonHelper.JoinStrFromDataTable(dtSERVERPARTSHOP.Select(strFilter).CopyToDataTable(), "SHOPSHORTNAME", ",", "");
				//归属行业 operation_cost_analysis_merchants_id
				int? BUSINESS_TRADE = null;
				decimal? COMMISSION_RATIO = null;
				// Trade and commission ratio come from the first shop that has a brand, and only
				// when that brand is loaded.
				if (dtSERVERPARTSHOP.Select(strFilter + " and BUSINESS_BRAND is not null").Length > 0)
				{
					DataRow drSERVERPARTSHOP = dtSERVERPARTSHOP.Select(strFilter + " and BUSINESS_BRAND is not null")[0];
					if (dtBrand.Select("BRAND_ID = " + drSERVERPARTSHOP["BUSINESS_BRAND"]?.ToString()).Length > 0)
					{
						DataRow drBrand = dtBrand.Select("BRAND_ID = " + drSERVERPARTSHOP["BUSINESS_BRAND"]?.ToString())[0];
						BUSINESS_TRADE = drBrand["BRAND_INDUSTRY"].TryParseToInt(0);
						if (drBrand["COMMISSION_RATIO"].ToString().Contains("%"))
						{
							// Takes the text after the first '-' and up to the next '%'; "10%-20%"
							// gives 20. Ratio text without '%' leaves COMMISSION_RATIO null, which
							// later disables warning type 7.
							COMMISSION_RATIO = drBrand["COMMISSION_RATIO"].ToString().Split('-')[1].Split('%')[0].TryParseToDecimal();
						}
					}
				}
				//是否校验比例
                if (dtPERIODWARNING.Select("WARNING_CONTENT is not null and BUSINESSPROJECT_ID = " + drBS["BUSINESSPROJECT_ID"]?.ToString()).Length > 0)
                {
					// The project's own threshold JSON takes precedence.
					WarningContent = dtPERIODWARNING.Select("WARNING_CONTENT is not null and BUSINESSPROJECT_ID = " + drBS["BUSINESSPROJECT_ID"]?.ToString())[0]["WARNING_CONTENT"].ToString();
				}
				else if (dtPERIODWARNING.Select("WARNING_CONTENT is not null").Length > 0)
				{
					// Otherwise the first stored row with any content is used as a shared default.
					WarningContent = dtPERIODWARNING.Select("WARNING_CONTENT is not null")[0]["WARNING_CONTENT"].ToString();
				}
				else
				{
					// With no content anywhere, the hard-coded defaults below apply.
					WarningContent = "";
				}
				int CloseDays = 0;
				// Amount thresholds are in units of ten thousand and are multiplied by 10000 where
				// used. The rates are percentages.
				decimal OverRatio = 15, MinCostAmount = 10, MinProfitAmount = 20, ProfitWarning = 10, CloseWaring = 0, RoyaltyWaring = 100;
				decimal CostRate = 20, LaboursCount = 0, LaboursWage = 6000, DepreciationExpense = 0;
				int DepreciationYear = 3;
				decimal OtherExpense = 0;
				if (!string.IsNullOrWhiteSpace(WarningContent))
				{
					// When content exists, each value is taken from the JSON, replacing the
					// defaults above.
					JObject warningcontent = JObject.Parse(WarningContent);
					CloseDays = warningcontent["CloseDays"].TryParseToInt(0);
					OverRatio = warningcontent["OverRatio"].TryParseToDecimal();
					MinCostAmount = warningcontent["MinCostAmount"].TryParseToDecimal();
					MinProfitAmount = warningcontent["MinProfitAmount"].TryParseToDecimal();
					ProfitWarning = warningcontent["ProfitWarning"].TryParseToDecimal();
					CloseWaring = warningcontent["CloseWaring"].TryParseToDecimal();
					RoyaltyWaring = warningcontent["RoyaltyWaring"].TryParseToDecimal();
					CostRate = warningcontent["CostRate"].TryParseToDecimal();
					LaboursCount = warningcontent["LaboursCount"].TryParseToDecimal();
					LaboursWage = warningcontent["LaboursWage"].TryParseToDecimal();
					DepreciationExpense = warningcontent["DepreciationExpense"].TryParseToDecimal();
					DepreciationYear = warningcontent["DepreciationYear"].TryParseToInt(0);
					OtherExpense = warningcontent["OtherExpense"].TryParseToDecimal();
				}
				// Periods are walked in ENDDATE order, which the loop relies on: the break below
				// ends the walk for all later periods.
				foreach (DataRow drSP in dtSHOPROYALTY.Select("BUSINESSPROJECT_ID = " + drBS["BUSINESSPROJECT_ID"]?.ToString(), "ENDDATE"))
				{
					// A decoration row is skipped when the project has SHOPROYALTY_ID 0 split rows
					// inside royalty periods. Those rows are already added into the matching
					// periods, so they are not reported a second time as a separate period.
					if (drSP["SHOPROYALTY_ID"].ToString() == "0")
					{
						if (dtSHOPROYALTYSUB.Select("BUSINESSPROJECT_ID = " + drBS["BUSINESSPROJECT_ID"]?.ToString()).Length > 0)
						{
							continue;
						}
					}
					bool _continue = false;
					// CLOSED_DATE and the period dates are compared as yyyyMMdd integers. A close
					// before the period start ends the walk. A close after the start and up to the
					// end cuts this period short. With closed 20230615 and a period
					// 20230101–20231231, ENDDATE becomes the closed date. A close exactly on the
					// start date does neither.
					if (drBS["CLOSED_DATE"].ToString() != "")
					{
						if (drBS["CLOSED_DATE"].TryParseToInt(0) < Convert.ToDateTime(drSP["STARTDATE"]).ToString("yyyyMMdd").TryParseToInt(0))
						{
							break;
						}
						if (drBS["CLOSED_DATE"].TryParseToInt(0) > Convert.ToDateTime(drSP["STARTDATE"]).ToString("yyyyMMdd").TryParseToInt(0) && drBS["CLOSED_DATE"].TryParseToInt(0) <= drSP["ENDDATE"].TryParseToInt(0))
						{
							_continue = true;
						}
					}
					// This period filter is used for the stored warning row and the sub sums. It
					// is replaced by a project-only filter before the revenue checks.
					strFilter = "BUSINESSPROJECT_ID = " + drBS["BUSINESSPROJECT_ID"]?.ToString() + " and SHOPROYALTY_ID = '" + drSP["SHOPROYALTY_ID"]?.ToString() + "'";
					// PERIOD_INDEX counts this project's rows ending on or before this one, so the
					// earliest is 1. Decoration rows and skipped rows are counted too. MONTH_COUNT
					// defaults to 12 and WARNING_TYPE to 0.
					PERIODWARNINGModel moPERIODWARNING = new PERIODWARNINGModel()
					{
						BUSINESSPROJECT_ID = drBS["BUSINESSPROJECT_ID"].TryParseToInt(),
						BUSINESSPROJECT_NAME = drBS["BUSINESSPROJECT_NAME"].ToString(),
						PROJECT_STARTDATE = drBS["PROJECT_STARTDATE"].ToString().Split(' ')[0],
						PROJECT_ENDDATE = drBS["PROJECT_ENDDATE"].ToString().Split(' ')[0],
						GUARANTEE_PRICE = (double)drBS["GUARANTEE_PRICE"].TryParseToDecimal(),
						BUSINESS_TYPE = drBS["BUSINESS_TYPE"].TryParseToInt(),
						SETTLEMENT_MODES = drBS["SETTLEMENT_MODES"].TryParseToInt(1000),
						MERCHANTS_ID = drBS["MERCHANTS_ID"].TryParseToInt(),
						MERCHANTS_NAME = drBS["MERCHANTS_NAME"].ToString(),
						SHOPROYALTY_ID = drSP["SHOPROYALTY_ID"].TryParseToInt(),
						PERIOD_INDEX = (short)dtSHOPROYALTY.Select("BUSINESSPROJECT_ID = " + drBS["BUSINESSPROJECT_ID"]?.ToString() + " and ENDDATE <= " + drSP["ENDDATE"]?.ToString()).Length,
						STARTDATE = drSP["STARTDATE"].ToString().Split(' ')[0],
						ENDDATE = (_continue ? drBS["CLOSED_DATE"] : drSP["ENDDATE"]).ToString().TranslateDateTime(),
						SERVERPART_ID = drSERVERPART["SERVERPART_ID"].TryParseToInt(),
						SERVERPART_NAME = drSERVERPART["SERVERPART_NAME"].ToString(),
						SERVERPARTSHOP_ID = drBS["SERVERPARTSHOP_ID"].ToString(),
						SERVERPARTSHOP_NAME = SERVERPARTSHOP_NAME,
						BUSINESS_STATE = BUSINESS_STATE,
						BUSINESS_TRADE = BUSINESS_TRADE,
						COMMISSION_RATIO = (double?)COMMISSION_RATIO,
						REVENUE_AMOUNT = (double)drSP["REVENUE_AMOUNT"].TryParseToDecimal(),
						ROYALTY_PRICE = (double)drSP["ROYALTY_PRICE"].TryParseToDecimal(),
						ROYALTY_THEORY = (double)drSP["ROYALTY_THEORY"].TryParseToDecimal(),
						SUBROYALTY_THEORY = (double)drSP["SUBROYALTY_THEORY"].TryParseToDecimal(),
						WARNING_TYPE = 0,
						COST_RATE = (double)CostRate,
						LABOURS_COUNT = (double)LaboursCount,
						LABOURS_WAGE = (double)LaboursWage,
						DEPRECIATION_EXPENSE = (double)DepreciationExpense,
						DEPRECIATION_YEAR = (short)DepreciationYear,
						OTHER_EXPENSE = (double)OtherExpense,
						MONTH_COUNT = 12,
						WARNING_CONTENT = WarningContent,
						STAFF_ID = UserId,
						STAFF_NAME = user?.STAFF_NAME,
					};
					// An existing row keeps its id, ticket count and unit cost. Its stored trade
					// is used only when no brand supplied one.
					if (dtPERIODWARNING.Select(strFilter).Length > 0)
					{
						DataRow drPERIODWARNING = dtPERIODWARNING.Select(strFilter)[0];
						moPERIODWARNING.PERIODWARNING_ID = drPERIODWARNING["PERIODWARNING_ID"].TryParseToInt(0);
						if (drPERIODWARNING["TICKET_COUNT"].ToString() != "")
						{
							moPERIODWARNING.TICKET_COUNT = drPERIODWARNING["TICKET_COUNT"].TryParseToInt();
						}
						if (drPERIODWARNING["CA_COST"].ToString() != "")
						{
							moPERIODWARNING.CA_COST = (double)drPERIODWARNING["CA_COST"].TryParseToDecimal();
						}
						if (BUSINESS_TRADE == null && drPERIODWARNING["BUSINESS_TRADE"].ToString() != "")
						{
							moPERIODWARNING.BUSINESS_TRADE = drPERIODWARNING["BUSINESS_TRADE"].TryParseToInt();
						}
					}
                    // PERIOD_INDEX 2 gives "第2期".
                    moPERIODWARNING.BUSINESS_PERIOD = "第" + moPERIODWARNING.PERIOD_INDEX + "期";
					// Type 2000 records rent; other types record minimum turnover and guarantee
					// ratio. The amounts are scaled by 10000, so 1.5 becomes 15000.
					if (drBS["BUSINESS_TYPE"].ToString() == "2000")
					{
						moPERIODWARNING.RENTFEE = (double)(drSP["RENTFEE"].TryParseToDecimal() * 10000);
					}
					else
					{
						moPERIODWARNING.MINTURNOVER = (double)(drSP["MINTURNOVER"].TryParseToDecimal() * 10000);
						moPERIODWARNING.GUARANTEERATIO = (double)drSP["GUARANTEERATIO"].TryParseToDecimal();
					}
					if (dtSHOPROYALTYSUB.Select(strFilter).Length > 0)
					{
						// Only revenue and theoretical royalty receive the sub sums; ROYALTY_PRICE
						// and SUBROYALTY_THEORY keep the period row's values.
						moPERIODWARNING.REVENUE_AMOUNT = (double)(moPERIODWARNING.REVENUE_AMOUNT.TryParseToDecimal() + dtSHOPROYALTYSUB.Compute("sum(REVENUE_AMOUNT)", strFilter).TryParseToDecimal());
						moPERIODWARNING.ROYALTY_THEORY = (double)(moPERIODWARNING.ROYALTY_THEORY.TryParseToDecimal() + dtSHOPROYALTYSUB.Compute("sum(ROYALTY_THEORY)", strFilter).TryParseToDecimal());
					}
					strFilter = "BUSINESSPROJECT_ID = " + drBS["BUSINESSPROJECT_ID"]?.ToString();
					// Cost, profit and warnings are computed only for periods with revenue.
					if (moPERIODWARNING.REVENUE_AMOUNT > 0.0)
                    {
						// Percentage of royalty to revenue: 12000 over 80000 gives 15.
						moPERIODWARNING.ACTUAL_RATIO = (double?)Math.Round((double)moPERIODWARNING.ROYALTY_THEORY / (double)moPERIODWARNING.REVENUE_AMOUNT * 100, 2);
						bool currMonth = false;
						DateTime startdate = Convert.ToDateTime(drSP["STARTDATE"]), enddate = Convert.ToDateTime(moPERIODWARNING.ENDDATE);
						// A period still running is measured through yesterday and marked
						// currMonth. For shops in state 2000 or above, the end instead comes from
						// RevenueHelper.GetBusinessStartDate.
						if (enddate >= DateTime.Now.Date)
						{
							enddate = DateTime.Now.Date.AddDays(-1);
							currMonth = true;
							if (BUSINESS_STATE >= 2000)
							{
								enddate = DateTime.Parse(RevenueHelper.GetBusinessStartDate(transaction, "", drBS["SERVERPARTSHOP_ID"].ToString()).value);
							}
						}
						// A closing date earlier than the measured end caps it.
						if (drBS["CLOSED_DATE"].ToString() != "" && DateTime.Parse(drBS["CLOSED_DATE"].ToString().TranslateDateTime()) < enddate)
						{
							enddate = DateTime.Parse(drBS["CLOSED_DATE"].ToString().TranslateDateTime());
						}
						// Finished periods count as 12 months; running ones use calcMonthCount
						// between start and measured end.
						decimal MONTH_COUNT = currMonth ? CommonHelper.calcMonthCount(startdate, enddate) : 12;
						moPERIODWARNING.MONTH_COUNT = (double)MONTH_COUNT;

						decimal COST_AMOUNT;
						if (drSP["SHOPROYALTY_ID"].ToString() == "0")
						{
							COST_AMOUNT = 0;
						}
						else
						{
							// Revenue 500000 at rate 20 gives 100000. Finished periods are raised
							// to at least MinCostAmount×10000. Depreciation is spread per month: 3
							// over 3 years gives 30000/3/12 = 833.33 per month, about 10000 for 12
							// months. DepreciationYear must not be 0, since decimal division by
							// zero throws.
							COST_AMOUNT = Math.Round(moPERIODWARNING.REVENUE_AMOUNT.TryParseToDecimal() * CostRate / 100, 2);
							if (!currMonth && COST_AMOUNT < MinCostAmount * 10000)
							{
								COST_AMOUNT = MinCostAmount * 10000;
							}
							COST_AMOUNT = COST_AMOUNT + Math.Round(DepreciationExpense * 10000 / DepreciationYear / 12 * MONTH_COUNT, 2) + OtherExpense * 10000;
						}
						if (LaboursCount * LaboursWage != 0)
						{
							// Labour is added for every period, decoration rows included, and its
							// wage is not scaled by 10000: 2 × 6000 × 12 = 144000.
							COST_AMOUNT = COST_AMOUNT + LaboursCount * LaboursWage * MONTH_COUNT;
						}
						moPERIODWARNING.COST_AMOUNT = (double)COST_AMOUNT;
						// Profit uses the period row's SUBROYALTY_THEORY, without the sub sums.
						decimal PROFIT_AMOUNT = drSP["SUBROYALTY_THEORY"].TryParseToDecimal() - COST_AMOUNT;
						moPERIODWARNING.PROFIT_AMOUNT = (double)PROFIT_AMOUNT;
						if (drSP["SHOPROYALTY_ID"].ToString() == "0")
						{
							moPERIODWARNING.WARNING_TYPE = 0;
						}
						else if (currMonth)
						{
							// Type 6 flags profit above RoyaltyWaring×10000 and is checked first.
							if (PROFIT_AMOUNT > RoyaltyWaring * 10000)
							{
								moPERIODWARNING.WARNING_TYPE = 6;
							}
							else if (startdate.AddDays(drSP["NATUREDAY"].TryParseToInt(0) * 3 / 4) <= enddate)
							{
								if (PROFIT_AMOUNT < CloseWaring * 10000)
								{
									moPERIODWARNING.WARNING_TYPE = 5;
								}
							}
							else if (startdate.AddDays(drSP["NATUREDAY"].TryParseToInt(0) / 2) <= enddate)
							{
								if (PROFIT_AMOUNT < ProfitWarning * 10000)
								{
									moPERIODWARNING.WARNING_TYPE = 4;
								}
							}
							else if (drBS["CLOSED_DATE"].ToString() == "" && BUSINESS_STATE >= 2000 && (dtBUSINESSPROJECTSPLIT.Select(strFilter).Length == 0 || dtBUSINESSPROJECTSPLIT.Select("REVENUEDAILY_AMOUNT = 0 and " + strFilter).Length > 0))
							{
								// Type 3 applies to an unclosed project in state 2000 or above
								// that has no daily revenue, or zero daily revenue, in the recent
								// window.
								moPERIODWARNING.WARNING_TYPE = 3;
							}
						}
						else
						{
							if (PROFIT_AMOUNT > RoyaltyWaring * 10000)
							{
								moPERIODWARNING.WARNING_TYPE = 6;
							}
							else
							{
								// The difference is in percentage points. With actual 35,
								// commission 20 and OverRatio 15, the difference equals the limit
								// and type 7 is not set.
								if (COMMISSION_RATIO != null && ((decimal?)moPERIODWARNING.ACTUAL_RATIO - COMMISSION_RATIO) > OverRatio)
								{
									moPERIODWARNING.WARNING_TYPE = 7;
								}
								else if (PROFIT_AMOUNT < MinProfitAmount * 10000)
								{
									moPERIODWARNING.WARNING_TYPE = 2;
								}
							}
						}
						if (moPERIODWARNING.TICKET_COUNT > 0)
						{
							// Cost per ticket: 120000 over 400 tickets gives 300.
							moPERIODWARNING.CA_COST = (double?)RealEstate_Extend.Round((double)(moPERIODWARNING.COST_AMOUNT / moPERIODWARNING.TICKET_COUNT), 2);
						}
					}
					else if (dtSHOPROYALTY.Compute("sum(REVENUE_AMOUNT)", strFilter).TryParseToDecimal()
									+ dtSHOPROYALTYSUB.Compute("sum(REVENUE_AMOUNT)", strFilter).TryParseToDecimal() == 0)
					{
						// Type 1 applies only when the whole project has no revenue in either
						// period table. A revenueless period of a project with revenue elsewhere
						// keeps type 0.
						moPERIODWARNING.WARNING_TYPE = 1;
					}
					// One call per period, whatever its warning type.
					SynchroPERIODWARNING(transaction, moPERIODWARNING);
				}
			}
			#endregion
		}
	}
}
