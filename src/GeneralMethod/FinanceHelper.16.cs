/*
 * Builds the contract-execution analysis for one accounting month. It first loads
 * revenue-recognition data through GetRevenueRecognition. It then queries monthly project splits,
 * natural revenue, mobile-pay shares and, for solid-type contracts, split-month royalties into
 * DataTables, and totals them per region or service area. With ShowProjectNode false, each
 * top-level recognition node becomes one total row. Otherwise the tree is rebuilt as region,
 * service area and project rows through BindContractExcuteAnalysis and BindHisProjectAnalysis, and
 * each parent's figures are summed from its children. Every query runs on the caller's
 * transaction.
 */
using HZQR.Common;
using MathNet.Numerics.LinearAlgebra.Factorization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.Seller.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using AlsaRen.Common.Model;
using BUSINESSPROJECT = SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
		#region 一、YL01-合同执行分析

		/// <summary>
		/// YL01-合同执行分析
		/// </summary>
		/// <param name="ServerpartIds">管理处Id集合</param>
		/// <param name="Settlement_Modes">结算方式</param>
		/// <param name="StatisticsMonth">会计期间(yyyyMM)</param>
		/// <param name="keyword">关键词</param>
		/// <param name="SolidType">是否实物型合同</param>
		public static List<NestingModel<ContractExcuteModel>> GetContractExcuteAnalysis(Transaction transaction, string ServerpartIds, string Settlement_Modes, string StatisticsMonth, string keyword, bool SolidType, bool ShowProjectNode)
		{
			// Stays empty and is returned as is when no recognition data comes back or either
			// input check below fails.
			List<NestingModel<ContractExcuteModel>> result = new List<NestingModel<ContractExcuteModel>>();
			string totalCount = "";
			// The same month is passed as both start and end of the range, so the recognition tree
			// covers only the requested period.
			List<NestingModel<RevenueRecognitionModel>> contractDatas = GetRevenueRecognition(transaction, ServerpartIds, Settlement_Modes, StatisticsMonth, StatisticsMonth, null, null, keyword, SolidType, false, false, ref totalCount);
			if (contractDatas.Count > 0)
			{
				// ServerpartIds is spliced straight into the SQL text, so anything other than a
				// comma-separated list of integers (such as "12, 15") ends the call with an empty
				// result.
				if (!string.IsNullOrWhiteSpace(ServerpartIds) && !Regex.IsMatch(ServerpartIds, @"^\s*\d+(\s*,\s*\d+)*\s*$"))
				{
					return result;
				}
				// StatisticsMonth must be exactly six digits (yyyyMM), because the queries below
				// cut its first four characters as the year and glue day suffixes onto it.
				if (StatisticsMonth == null || !Regex.IsMatch(StatisticsMonth, @"^\d{6}$"))
				{
					return result;
				}
				//本月实际进款
				string middleSql = "";
				// An empty ServerpartIds adds no filter, so every service area is read. Each query
				// below rewrites the column name to its own table alias.
				if (!string.IsNullOrWhiteSpace(ServerpartIds))
				{
					middleSql += " AND SERVERPART_ID IN (" + ServerpartIds + ")";
				}
				//自2019年10月28日起，提成计算在按合同计算的基础上，继续增加按实际销售数据计算，即补充部分不考虑入账确认压力规则；
				DataTable middleExcuteTable = null;
				if (SolidType)
				{
					// Reads approved split-month rows of account type 1000 for the three listed
					// contract types, restricted to the single requested month.
					string sql = string.Format(@"SELECT 
                            E.SERVERPART_ID,C.BUSINESSPROJECT_ID,G.REGISTERCOMPACT_ID,B.SHOPROYALTY_ID,
                            B.BIZPSPLITMONTH_ID,B.STATISTICS_MONTH,B.BUSINESS_TYPE,B.ACCROYALTY_PRICE 
                        FROM 
                            PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B,
                            CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                            CONTRACT_STORAGE.T_RTREGISTERCOMPACT E,
                            CONTRACT_STORAGE.T_REGISTERCOMPACT G 
                        WHERE 
                            B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                            B.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND 
                            E.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND 
                            C.PROJECT_VALID = 1 AND G.COMPACT_TYPE IN (340001,510001,520001) AND 
			                B.BIZPSPLITMONTH_STATE = 1 AND B.ACCOUNT_TYPE = 1000 AND 
                            B.STATISTICS_MONTH = {0}{1} 
                        GROUP BY 
                            E.SERVERPART_ID,C.BUSINESSPROJECT_ID,G.REGISTERCOMPACT_ID,B.SHOPROYALTY_ID,
                            B.BIZPSPLITMONTH_ID,B.STATISTICS_MONTH,B.BUSINESS_TYPE,B.ACCROYALTY_PRICE", StatisticsMonth, middleSql.Replace("SERVERPART_ID", "E.SERVERPART_ID"));
					middleExcuteTable = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql);
				}
				//全年
				string sql1 = string.Format(@"SELECT 
                        A.*,B.BUSINESSPROJECT_NAME,B.MERCHANTS_NAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH A,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                    WHERE 
                        A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                        A.PROJECTSPLITMONTH_STATE = 1 AND 
                        A.STATISTICS_MONTH BETWEEN {0}01 AND {1}{2}", StatisticsMonth.Substring(0, 4), StatisticsMonth, middleSql);
				DataTable yearExcuteTable = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql1);


				// Natural revenue per shop record, year to date. The shop-id column holds
				// comma-separated ids, so both sides are wrapped in commas before the LIKE, so
				// that id 5 does not match inside 15. Only shops that belong to a valid business
				// project are kept.
				string sql2 = string.Format(@"SELECT 
                        A.NATURALREVENUEMONTHLY_ID,A.STATISTICS_MONTH,
                        A.SERVERPART_ID,A.SERVERPARTSHOP_ID,A.REVENUE_AMOUNT,
                        WM_CONCAT(DISTINCT C.SHOPSHORTNAME) AS SERVERPARTSHOP_NAME,
                        ',' || A.SERVERPARTSHOP_ID || ',' AS RELATE_ID 
                    FROM 
                        PLATFORM_DASHBOARD.T_NATURALREVENUEMONTHLY A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                    WHERE 
                        ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || C.SERVERPARTSHOP_ID || ',%' AND 
                        EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                        WHERE ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,' || C.SERVERPARTSHOP_ID || ',%' AND 
                            B.PROJECT_VALID = 1) AND A.NATURALREVENUEMONTHLY_STATE = 1 AND 
                        A.STATISTICS_MONTH BETWEEN {0}01 AND {1}{2} 
                    GROUP BY 
                        A.NATURALREVENUEMONTHLY_ID,A.STATISTICS_MONTH,A.SERVERPART_ID,
                        A.SERVERPARTSHOP_ID,A.REVENUE_AMOUNT,',' || A.SERVERPARTSHOP_ID || ','", StatisticsMonth.Substring(0, 4), StatisticsMonth, middleSql.Replace("SERVERPART_ID", "A.SERVERPART_ID"));
				DataTable naturalTable = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql2);

				//到账
				string sql3 = string.Format(@"SELECT 
                        SUBSTR(STATISTICS_DATE,1,6) AS STATISTICS_MONTH,
                        SERVERPART_ID,SERVERPARTSHOP_ID,
                        SUM(ROYALTY_PRICE) AS ROYALTY_PRICE 
                    FROM 
                        PLATFORM_DASHBOARD.T_MOBILEPAYSHARE 
                    WHERE 
                        MOBILEPAYSHARE_STATE = 1 AND STATISTICS_DATE BETWEEN {0}0101 AND {1}31{2} 
                    GROUP BY 
                        SUBSTR(STATISTICS_DATE,1,6),SERVERPART_ID,SERVERPARTSHOP_ID", StatisticsMonth.Substring(0, 4), StatisticsMonth, middleSql);
				DataTable bankTable = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql3);
				if (!ShowProjectNode)
				{
					List<RevenueRecognitionModel> compactDatalist = new List<RevenueRecognitionModel>();
					CommonHelper.GetNestingData<RevenueRecognitionModel>(contractDatas, compactDatalist);
					foreach (var item in contractDatas)
					{
						// A node without its own service area stands for a group, so its
						// children's distinct ids are joined, for example "12,15", giving the
						// filter "SERVERPART_ID in (12,15)".
						string curServerpartIds = (item.node.SERVERPART_ID != null) ? item.node.SERVERPART_ID.ToString() : string.Join(",", item.children.Select(o => o.node.SERVERPART_ID).Distinct());
						string filter = "SERVERPART_ID in (" + curServerpartIds + ")";
						var totalItem = new NestingModel<ContractExcuteModel>()
						{
							node = new ContractExcuteModel()
							{
								STATISTICS_MONTH = item.node.STATISTICS_MONTH,
								SPREGIONTYPE_ID = item.node.SPREGIONTYPE_ID,
								SPREGIONTYPE_NAME = item.node.SPREGIONTYPE_NAME,
								SERVERPART_IDS = curServerpartIds
							}
						};
						totalItem.children = new List<NestingModel<ContractExcuteModel>>();
						totalItem.node.REVENUE_AMOUNT = item.node.REVENUEDAILY_AMOUNTTotal;
						totalItem.node.CONFIRM_INCOME = item.node.ROYALTYTHEORYMUST;
						totalItem.node.BANKACCOUNT_AMOUNT = item.node.BANKACCOUNT_AMOUNT;
						// DataTable.Compute returns DBNull when no rows match, so each sum is
						// converted with a default of 0.
						totalItem.node.CURNATURAL_REVENUE = naturalTable.Compute("sum(REVENUE_AMOUNT)", filter + " and STATISTICS_MONTH = " + StatisticsMonth).TryParseToDecimal(0);
						totalItem.node.CMONTH_COMINCOME = item.node.ROYALTYTHEORYMONTHLYMUST;
						totalItem.node.CURBANKACCOUNT_AMOUNT = bankTable.Compute("sum(ROYALTY_PRICE)", filter + " and STATISTICS_MONTH = " + StatisticsMonth).TryParseToDecimal(0);
						totalItem.node.ANNUALNATURAL_REVENUE = naturalTable.Compute("sum(REVENUE_AMOUNT)", filter).TryParseToDecimal(0);
						totalItem.node.ANNUALMONTH_COMINCOME = yearExcuteTable.Compute("sum(CMONTH_COMINCOME)", filter).TryParseToDecimal(0);
						totalItem.node.ANNUALBANKACCOUNT_AMOUNT = bankTable.Compute("sum(ROYALTY_PRICE)", filter).TryParseToDecimal(0);
						// If the period is the month that contains yesterday and no project-split
						// row exists yet for it, the current month's income is added to the annual
						// total, so that the running month is counted.
						if (StatisticsMonth == DateTime.Now.AddDays(-1).ToString("yyyyMM") && yearExcuteTable.Select(filter + " and STATISTICS_MONTH = " + StatisticsMonth).Length == 0)
						{
							totalItem.node.ANNUALMONTH_COMINCOME += totalItem.node.CMONTH_COMINCOME;
						}
						// The value is the negated sum of theoretical royalties of every flattened
						// record in these service areas whose business type is not 3000.
						totalItem.node.REFUND_SUPPLEMENT_NOSC = -Convert.ToDecimal(compactDatalist.Where(o => o.BusinessType != 3000 && curServerpartIds.Split(',').Contains(o.SERVERPART_ID.ToString() ?? "")).Sum(o => o.ROYALTYTHEORYMUST)).TryParseToDecimal(0);
						// For solid-type rows that had no bank amount, the split-month royalties
						// take its place, and those with business type below 3000 are added back
						// to REFUND_SUPPLEMENT_NOSC.
						if (SolidType && totalItem.node.BANKACCOUNT_AMOUNT == 0)
						{
							totalItem.node.BANKACCOUNT_AMOUNT = middleExcuteTable.Compute("sum(ACCROYALTY_PRICE)", filter).TryParseToDecimal(0);
							totalItem.node.REFUND_SUPPLEMENT_NOSC += middleExcuteTable.Compute("sum(ACCROYALTY_PRICE)", filter + " and BUSINESS_TYPE < 3000").TryParseToDecimal(0);
						}
						// Bank receipts minus confirmed income: 120 received against 100 confirmed
						// gives 20.
						totalItem.node.REFUND_SUPPLEMENT = totalItem.node.BANKACCOUNT_AMOUNT - totalItem.node.CONFIRM_INCOME.TryParseToDecimal(0);
						totalItem.node.ANNUALREFUND_SUPPLEMENT = totalItem.node.ANNUALBANKACCOUNT_AMOUNT - totalItem.node.ANNUALMONTH_COMINCOME;
						result.Add(totalItem);
					}
				}
				else
				{
					foreach (var item in contractDatas)
					{
						NestingModel<ContractExcuteModel> model = new NestingModel<ContractExcuteModel>()
						{
							node = new ContractExcuteModel()
							{
								STATISTICS_MONTH = item.node.STATISTICS_MONTH,
								SPREGIONTYPE_ID = item.node.SPREGIONTYPE_ID,
								SPREGIONTYPE_NAME = item.node.SPREGIONTYPE_NAME
							}
						};
						model.children = new List<NestingModel<ContractExcuteModel>>();
						// A child that has its own children is a service area under a region and
						// gets its own level. A leaf is bound directly onto the region row.
						foreach (var item1 in item.children)
						{
							if (item1.children != null)
							{
								var model1 = new NestingModel<ContractExcuteModel>()
								{
									node = new ContractExcuteModel()
									{
										STATISTICS_MONTH = item1.node.STATISTICS_MONTH,
										SPREGIONTYPE_ID = item1.node.SPREGIONTYPE_ID,
										SPREGIONTYPE_NAME = item1.node.SPREGIONTYPE_NAME,
										SERVERPART_ID = item1.node.SERVERPART_ID,
										SERVERPART_NAME = item1.node.SERVERPART_NAME
									}
								};
								model1.children = new List<NestingModel<ContractExcuteModel>>();
								foreach (var item2 in item1.children)
								{
									//只统计会计期间当月
									if (item2.node.STATISTICS_MONTH == HZQR.Common.Common.Common.TranslateDateTime(StatisticsMonth))
									{
										BindContractExcuteAnalysis(item2, model1, StatisticsMonth, middleExcuteTable, naturalTable, yearExcuteTable, bankTable);
									}
								}
								// CopyToDataTable throws when given no rows, so history is bound
								// only when the year table holds rows for this service area.
								if (yearExcuteTable.Select("SERVERPART_ID = " + item1.node.SERVERPART_ID).Length > 0)
								{
									BindHisProjectAnalysis(model1, StatisticsMonth, naturalTable, yearExcuteTable.Select("SERVERPART_ID = " + item1.node.SERVERPART_ID).CopyToDataTable(), bankTable);
									model1.children = model1.children.OrderBy(o => o.node.PERIOD_INDEX).OrderBy(o => o.node.SERVERPARTSHOP_NAME).ToList();
								}
								// A service area with no bound rows is left out. Otherwise its
								// totals are the sums of its project rows, and it is added under
								// the region.
								if (model1.children.Count > 0)
								{
									model1.node.REVENUE_AMOUNT = model1.children.Sum(o => o.node.REVENUE_AMOUNT);
									model1.node.CONFIRM_INCOME = model1.children.Sum(o => o.node.CONFIRM_INCOME);
									model1.node.BANKACCOUNT_AMOUNT = model1.children.Sum(o => o.node.BANKACCOUNT_AMOUNT);
									model1.node.REFUND_SUPPLEMENT = model1.children.Sum(o => o.node.REFUND_SUPPLEMENT);
									model1.node.REFUND_SUPPLEMENT_NOSC = model1.children.Sum(o => o.node.REFUND_SUPPLEMENT_NOSC);
									model1.node.CURNATURAL_REVENUE = model1.children.Sum(o => o.node.CURNATURAL_REVENUE);
									model1.node.CMONTH_COMINCOME = model1.children.Sum(o => o.node.CMONTH_COMINCOME);
									model1.node.CURBANKACCOUNT_AMOUNT = model1.children.Sum(o => o.node.CURBANKACCOUNT_AMOUNT);
									model1.node.ANNUALNATURAL_REVENUE = model1.children.Sum(o => o.node.ANNUALNATURAL_REVENUE);
									model1.node.ANNUALMONTH_COMINCOME = model1.children.Sum(o => o.node.ANNUALMONTH_COMINCOME);
									model1.node.ANNUALBANKACCOUNT_AMOUNT = model1.children.Sum(o => o.node.ANNUALBANKACCOUNT_AMOUNT);
									model1.node.ANNUALREFUND_SUPPLEMENT = model1.children.Sum(o => o.node.ANNUALREFUND_SUPPLEMENT);
									model.children.Add(model1);
								}
							}
							else
							{
								//只统计会计期间当月
								if (item1.node.STATISTICS_MONTH == HZQR.Common.Common.Common.TranslateDateTime(StatisticsMonth))
								{
									BindContractExcuteAnalysis(item1, model, StatisticsMonth, middleExcuteTable, naturalTable, yearExcuteTable, bankTable);
								}
							}
						}
						// A top-level node that is itself a service area gets its historical
						// project rows bound at this level.
						if (item.node.SERVERPART_ID != null)
						{
							model.node.SERVERPART_ID = item.node.SERVERPART_ID;
							model.node.SERVERPART_NAME = item.node.SERVERPART_NAME;
							if (yearExcuteTable.Select("SERVERPART_ID = " + item.node.SERVERPART_ID).Length > 0)
							{
								BindHisProjectAnalysis(model, StatisticsMonth, naturalTable, yearExcuteTable.Select("SERVERPART_ID = " + item.node.SERVERPART_ID).CopyToDataTable(), bankTable);
								model.children = model.children.OrderBy(o => o.node.PERIOD_INDEX).OrderBy(o => o.node.SERVERPARTSHOP_NAME).ToList();
							}
						}
						// Regions that end up with no children are not added to the result.
						if (model.children.Count > 0)
						{
							model.node.REVENUE_AMOUNT = model.children.Sum(o => o.node.REVENUE_AMOUNT);
							model.node.CONFIRM_INCOME = model.children.Sum(o => o.node.CONFIRM_INCOME);
							model.node.BANKACCOUNT_AMOUNT = model.children.Sum(o => o.node.BANKACCOUNT_AMOUNT);
							model.node.REFUND_SUPPLEMENT = model.children.Sum(o => o.node.REFUND_SUPPLEMENT);
							model.node.REFUND_SUPPLEMENT_NOSC = model.children.Sum(o => o.node.REFUND_SUPPLEMENT_NOSC);
							model.node.CURNATURAL_REVENUE = model.children.Sum(o => o.node.CURNATURAL_REVENUE);
							model.node.CMONTH_COMINCOME = model.children.Sum(o => o.node.CMONTH_COMINCOME);
							model.node.CURBANKACCOUNT_AMOUNT = model.children.Sum(o => o.node.CURBANKACCOUNT_AMOUNT);
							model.node.ANNUALNATURAL_REVENUE = model.children.Sum(o => o.node.ANNUALNATURAL_REVENUE);
							model.node.ANNUALMONTH_COMINCOME = model.children.Sum(o => o.node.ANNUALMONTH_COMINCOME);
							model.node.ANNUALBANKACCOUNT_AMOUNT = model.children.Sum(o => o.node.ANNUALBANKACCOUNT_AMOUNT);
							model.node.ANNUALREFUND_SUPPLEMENT = model.children.Sum(o => o.node.ANNUALREFUND_SUPPLEMENT);
							result.Add(model);
						}
					}
				}
			}
			return result;
        }

		#endregion
	}
}
