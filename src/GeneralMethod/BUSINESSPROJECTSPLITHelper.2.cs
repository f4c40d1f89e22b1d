/*
 * Builds the paged list of business-project split rows and a summary object for one query.
 * GetBUSINESSPROJECTSPLITList turns the search parameters into an SQL filter and loads the
 * matching split rows once. That in-memory table then feeds the summary, the keyword, description
 * and start-date filters applied through the DataView, and the lookup of earlier cumulative rows.
 * Rows of account type 1000 carry running totals, so each page row gets its day amounts by
 * subtracting the latest earlier row of the same shop royalty, falling back to a database query or
 * to the row itself. QuoteFilterColumn and EscapeFilterLikeValue fit keyword input into the
 * DataColumn expression syntax that this filter uses.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Interface;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.PlatForm.Dashboard.References;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
	/// <summary>
	///BUSINESSPROJECTSPLIT业务帮助类
	/// </summary>
	public partial class BUSINESSPROJECTSPLITHelper
	{
		/// <summary>
		/// 获取BUSINESSPROJECTSPLIT信息
		/// </summary>
		/// <param name="transaction">事务</param>
		/// <param name="TotalCount">总记录数</param>
		/// <param name="searchModel">查询条件（含分页及排序）</param>
		/// <param name="summaryObject">汇总信息</param>
		public static List<BUSINESSPROJECTSPLITModel> GetBUSINESSPROJECTSPLITList(Transaction transaction, ref int TotalCount, SearchModel<BUSINESSPROJECTSPLITModel> searchModel , ref BUSINESSPROJECTSPLITModel summaryObject)
		{
			List<BUSINESSPROJECTSPLITModel> result = new List<BUSINESSPROJECTSPLITModel>();
            // downSort, showAccount and calcAccumulate are flags read from the parameters. where2
            // keeps the raw statistics start date, where3 collects STATISTICS_MONTH conditions for
            // the shop expense query, and sqlwhere2 becomes the in-memory row filter.
            bool downSort = false;
            bool showAccount = false;
            bool calcAccumulate = false;
            int? shopRoyaltyId = null;
			string commandText = string.Empty;
			string sqlwhere = string.Empty;
			string sqlwhere2 = string.Empty;
			string where2 = string.Empty;
            string where3 = string.Empty;
            if (searchModel.SearchParameter != null)
			{
				// The generic builder skips the listed fields because each one is either handled
				// by hand below or read only as a flag. TablePrefix is empty because the query
				// reads a single table.
				sqlwhere = OperationDataHelper<BUSINESSPROJECTSPLITModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, TablePrefix: "", ExtFilter: new string[]
				{
					"BUSINESSPROJECTSPLIT_DESC",
					"ENDDATE_Start",
					"ENDDATE_Start",
					"ENDDATE_End",
					"STARTDATE_Start",
					"STARTDATE_End",
                    "STATISTICS_DATE_Start",
                    "STATISTICS_DATE_End",
                    "BUSINESSPROJECT_IDS",
                    "CURROYALTY_PRICE",
                    "CURSUBROYALTY_PRICE",
                    "CURTICKET_FEE",
                    "ShopRoyaltyId",
                    "ACCOUNT_AMOUNT",
                    "ExpenseAmount",
                    "CalcExpiredDays",
                    "CompleteState",
                    "ShowAccount",
                    "CalcAccumulate"
                });
				if (sqlwhere != "")
				{
					sqlwhere = " WHERE " + sqlwhere;
				}
                // Ids are split on commas and trimmed, and only those that parse as long are kept,
                // so non-numeric entries are dropped before the IN list is built.
                if (searchModel.SearchParameter.BUSINESSPROJECT_IDS.TryParseToString() != "")
                {
                    sqlwhere += (sqlwhere == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", searchModel.SearchParameter.BUSINESSPROJECT_IDS.Split(',')
                        .Select(o => o.Trim()).Where(o => long.TryParse(o, out long projectId)).ToList());
                }
                // Date columns are compared on their first eight characters against a yyyyMMdd
                // string, so only the day part takes part in the comparison. A parameter that
                // DateTime.Parse cannot read throws here.
                if (searchModel.SearchParameter.ENDDATE_Start.TryParseToString() != "")
				{
					sqlwhere += (sqlwhere == "" ? " WHERE " : " AND ") + "SUBSTR(ENDDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.ENDDATE_Start).ToString("yyyyMMdd");
				}
				if (searchModel.SearchParameter.ENDDATE_End.TryParseToString() != "")
				{
					sqlwhere += (sqlwhere == "" ? " WHERE " : " AND ") + "SUBSTR(ENDDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.ENDDATE_End).ToString("yyyyMMdd");
				}
                if (searchModel.SearchParameter.STARTDATE_Start.TryParseToString() != "")
                {
                    sqlwhere += (sqlwhere == "" ? " WHERE " : " AND ") + "SUBSTR(STARTDATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.STARTDATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.STARTDATE_End.TryParseToString() != "")
                {
                    sqlwhere += (sqlwhere == "" ? " WHERE " : " AND ") + "SUBSTR(STARTDATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.STARTDATE_End).ToString("yyyyMMdd");
                }
                // The statistics start date is not added to the SQL filter. Rows before it must
                // stay loaded as baselines for the day differences and the accumulated subtraction
                // further down, so the date is kept in where2 and applied later on the DataView.
                if (searchModel.SearchParameter.STATISTICS_DATE_Start.TryParseToString() != "")
                {
                    where2 = searchModel.SearchParameter.STATISTICS_DATE_Start;
                    where3 += " AND STATISTICS_MONTH >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMMdd");
                }
                // The end date goes into SQL because later rows are never used as baselines. Both
                // bounds are also added to where3 for the monthly shop expense query.
                if (searchModel.SearchParameter.STATISTICS_DATE_End.TryParseToString() != "")
                {
                    sqlwhere += (sqlwhere == "" ? " WHERE " : " AND ") + "SUBSTR(STATISTICS_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
                    where3 += " AND STATISTICS_MONTH <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
                }
                // BUSINESSPROJECTSPLIT_DESC also acts as a switch. A value that parses as true
                // only asks for rows with a non-empty description later, while any other non-blank
                // text is matched exactly, with single quotes doubled inside the SQL literal.
                if (searchModel.SearchParameter.BUSINESSPROJECTSPLIT_DESC.TryParseToBool(false))
                {
                    downSort = true;
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.BUSINESSPROJECTSPLIT_DESC))
                {
                    sqlwhere += (sqlwhere == "" ? " WHERE " : " AND ") + $"BUSINESSPROJECTSPLIT_DESC = '{searchModel.SearchParameter.BUSINESSPROJECTSPLIT_DESC.Replace("'", "''")}'";
                }
                if (searchModel.SearchParameter.ShopRoyaltyId != null)
                {
                    shopRoyaltyId = searchModel.SearchParameter.ShopRoyaltyId;
                }
                showAccount = searchModel.SearchParameter.ShowAccount.TryParseToBool(false);
                calcAccumulate = searchModel.SearchParameter.CalcAccumulate.TryParseToBool(false);
            }

            // The dashboard business object is used here only to run raw SQL inside the caller's
            // transaction.
            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN businessCaterGross2 = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable data = businessCaterGross2.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT" + sqlwhere);
            // summaryObject must be non-null because its fields are written directly; ExpenseList
            // is replaced on every call.
            summaryObject.ExpenseList = new List<LabelValueModel>();
            // The summary is based on revenue rows of account type 1000, narrowed to the requested
            // shop royalty when one was given.
            string filterExpression = "REVENUE_AMOUNT is not null and ACCOUNT_TYPE = 1000" + (shopRoyaltyId != null ? " and SHOPROYALTY_ID = " + shopRoyaltyId : "");
            if (data.Select(filterExpression).Length == 0)
            {
                // With no such row, the summary can only be filled from the shop royalty record
                // itself, and only when an id was given. Otherwise it stays as passed in, apart
                // from the new empty ExpenseList.
                if (shopRoyaltyId != null)
                {
                    SHOPROYALTYModel sHOPROYALTYDetail = SHOPROYALTYHelper.GetSHOPROYALTYDetail(transaction, shopRoyaltyId.Value);
                    summaryObject.SHOPROYALTY_ID = shopRoyaltyId;
                    // RENTFEE takes priority over MINTURNOVER, and whichever is used is multiplied
                    // by 10000, so a RENTFEE of 12.5 gives 125000.
                    summaryObject.MINTURNOVER = (decimal?)((sHOPROYALTYDetail.RENTFEE != null) ? ( sHOPROYALTYDetail.RENTFEE * 10000 ): (sHOPROYALTYDetail.MINTURNOVER * 10000));
                    summaryObject.BUSINESSDAYS = 0;
                    summaryObject.ROYALTY_PRICE = 0;
                    summaryObject.SUBROYALTY_PRICE = 0;
                    summaryObject.TICKET_FEE = 0;
                    summaryObject.REVENUEDAILY_AMOUNT = (decimal?)sHOPROYALTYDetail.DAILY_AMOUNT;
                }
            }
            else
            {
                // The latest qualifying row by STATISTICS_DATE becomes the base of the summary.
                DataRow dataRow = data.Select(filterExpression, "STATISTICS_DATE desc")[0];
                BindDataRowToModel(dataRow, summaryObject);
                // Rows of account types 1000 and 7000 are left out, and the rest are grouped by
                // ACCOUNT_TYPE with ROYALTY_PRICE summed per type. The rows are limited to the
                // shop royalty when one was requested.
                var details = (from t in data.AsEnumerable().Where(delegate (DataRow t)
                {
                    int num = 1000;
                    int num2 = 7000;
                    if (shopRoyaltyId != null && t.Field<decimal?>("SHOPROYALTY_ID") != shopRoyaltyId)
                    {
                        return false;
                    }
                    decimal? accountType = t.Field<decimal?>("ACCOUNT_TYPE");
                    return accountType != num && accountType != num2;
                }).GroupBy(delegate (DataRow t)
                {
                    decimal? accountType = t.Field<decimal?>("ACCOUNT_TYPE");
                    return new
                    {
                        ACCOUNT_TYPE = accountType
                    };
                })
                select new
                {
                    t.Key.ACCOUNT_TYPE,
                    ExpenseAmount = t.Sum((DataRow o) => o.Field<decimal?>("ROYALTY_PRICE"))
                }).ToList();
                // ExpenseList always gets these four entries in this order, and 9999 collects
                // every remaining type. For example, groups 2000: 50, 4000: 10 and 5000: 5 give
                // 9000: 0, 2000: 50, 3000: 0 and 9999: 15.
                int[] modes = new int[] { 9000, 2000, 3000, 9999 };
				foreach (var AccountType in modes)
                {
                    LabelValueModel temp = new LabelValueModel
                    {
						label = TypeParseExtenions.TryParseToString(AccountType),
						value = details.Where(o => AccountType != 9999 ? o.ACCOUNT_TYPE == AccountType : (o.ACCOUNT_TYPE != 2000 && o.ACCOUNT_TYPE != 3000 && o.ACCOUNT_TYPE != 9000))
										.Sum(o => o.ExpenseAmount)
					};
                    summaryObject.ExpenseList.Add(temp);
				}
				// A shop royalty on the base row overrides REVENUEDAILY_AMOUNT with that royalty's
				// DAILY_AMOUNT.
				if (dataRow["SHOPROYALTY_ID"].ToString() != "")
                {
                    SHOPROYALTYModel sHOPROYALTYDetail2 = SHOPROYALTYHelper.GetSHOPROYALTYDetail(transaction, TypeParseExtenions.TryParseToInt(dataRow["SHOPROYALTY_ID"], 0));
                    summaryObject.REVENUEDAILY_AMOUNT = TypeParseExtenions.TryParseToDecimal(sHOPROYALTYDetail2.DAILY_AMOUNT, 0m);
                }
				// The base row's SERVERPARTSHOP_ID is placed directly into the IN list, so it can
				// hold several ids separated by commas. An empty value becomes 0 so the statement
				// still parses.
				commandText = string.Format("SELECT \r\n                        A.*,B.SERVERPARTSHOP_ID,B.SERVERPART_NAME,B.SHOPNAME \r\n                    FROM \r\n                        PLATFORM_FRAMEWORK.T_BUSINESSLOG A,\r\n                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B \r\n                    WHERE \r\n                        A.SERVERPARTCODE = B.SERVERPART_CODE AND A.SHOPCODE = B.SHOPCODE AND \r\n                        A.BUSINESSLOG_TYPE = 10 AND B.SERVERPARTSHOP_ID IN ({0})", (dataRow["SERVERPARTSHOP_ID"].ToString() == "") ? "0" : dataRow["SERVERPARTSHOP_ID"].ToString());
                SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK businessCaterGross = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction);
                DataTable dataTable = businessCaterGross.ExecuteDataTable(commandText);
                if (dataTable.Rows.Count > 0)
                {
                    summaryObject.LogList = new List<BusinessLogModel>();
                    // Logs are ordered by operation date, then effective date, then id, before
                    // being turned into readable entries.
                    foreach(DataRow dr in dataTable.Select("","OPERATE_DATE,STATISTICS_DATE,BUSINESSLOG_ID"))
                    {
                        BusinessLogModel remodel = new BusinessLogModel();
                        BusinessLogHelper.BindDataRowToModel(dr, remodel);
                        // DAILY_AMOUNT and CHANNEL_AMOUNT are divided by 100 for the percentage
                        // text, so a stored 1500 shows as 15%.
                        remodel.BusinessLog_Content = $"{dr["SERVERPART_NAME"].ToString()}{dr["SHOPNAME"]?.ToString()}下发切换比例：示例公司{TypeParseExtenions.TryParseToDecimal(dr["DAILY_AMOUNT"], 0) / 100}%，商家{TypeParseExtenions.TryParseToDecimal(dr["CHANNEL_AMOUNT"], 0) / 100}%，操作时间：{HZQR.Common.Common.Common.TranslateDateTime(dr["OPERATE_DATE"].ToString())}，生效时间：{HZQR.Common.Common.Common.TranslateDateTime(dr["STATISTICS_DATE"].ToString())}";
                        summaryObject.LogList.Add(remodel);
                    }
                }

                int Total = 0;
                // Warnings in state 9000 for the base row's shop royalty are fetched in a single
                // page large enough to hold them all, and only the first one is used.
                SearchModel<PROJECTWARNINGModel> search = new SearchModel<PROJECTWARNINGModel>()
                {
                    SearchParameter = new PROJECTWARNINGModel() { SHOPROYALTY_ID = TypeParseExtenions.TryParseToInt(dataRow["SHOPROYALTY_ID"], 0), PROJECTWARNING_STATE = ((short)9000) },
                    PageIndex = 1,
                    PageSize = 999999,
                };
                List<PROJECTWARNINGModel> Royalty = PROJECTWARNINGHelper.GetPROJECTWARNINGList(transaction, ref Total, search, "", "");
                if (Royalty.Count > 0)
				{
                    // A switch date on the warning wins. Otherwise the effective date of the
                    // business log whose ENDACCOUNT_ID equals the warning id is used.
                    if (!string.IsNullOrWhiteSpace(Royalty[0].SWITCH_DATE))
                    {
                        summaryObject.EXPIREDAYS = DateTime.Parse(Royalty[0].SWITCH_DATE).ToShortDateString();
                    }
                    else
                    {
                        if (dataTable.Select("ENDACCOUNT_ID = " + Royalty[0].PROJECTWARNING_ID) != null && dataTable.Select("ENDACCOUNT_ID = " + Royalty[0].PROJECTWARNING_ID).Length > 0)
                        {
                            summaryObject.EXPIREDAYS = HZQR.Common.Common.Common.TranslateDateTime(dataTable.Select("ENDACCOUNT_ID = " + Royalty[0].PROJECTWARNING_ID)[0]["STATISTICS_DATE"].ToString());
                        }
					}
				}
			}
			// Each comma-separated keyword column becomes a LIKE condition, and the conditions are
			// joined with or. A row therefore matches when any listed column contains the value.
			if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
			{
				string[] array = searchModel.keyWord.Key.Split(',');
				foreach (string text in array)
				{
					sqlwhere2 = sqlwhere2 + ((sqlwhere2 == "") ? "" : " or ") + QuoteFilterColumn(text) + " like '%" + EscapeFilterLikeValue(searchModel.keyWord.Value) + "%'";
				}
			}
			// When downSort is set, rows with an empty description are dropped; this condition is
			// joined with and onto any keyword conditions.
			if (downSort)
			{
				sqlwhere2 = ((sqlwhere2 == "") ? "" : ("(" + sqlwhere2 + ") and ")) + "BUSINESSPROJECTSPLIT_DESC <> ''";
			}
			if (!string.IsNullOrWhiteSpace(where2))
			{
				sqlwhere2 = ((sqlwhere2 == "") ? "" : (downSort ? " and " : ("(" + sqlwhere2 + ") and "))) + "STATISTICS_DATE >= " + DateTime.Parse(where2).ToString("yyyyMMdd");
			}
			if (sqlwhere2 != "")
			{
				data.DefaultView.RowFilter = sqlwhere2;
			}
			// The sort string is handed unchanged to the DataView. TotalCount is taken after
			// filtering but before paging, so it counts every matching row rather than one page.
			data.DefaultView.Sort = searchModel.SortStr;
			DataTable dataTable2 = data.DefaultView.ToTable();
			TotalCount = dataTable2.Rows.Count;
			dataTable2 = CommonHelper.GetDataTableWithPageSize(dataTable2, searchModel.PageSize, searchModel.PageIndex);
			DataTable dataTable3 = null;
			// Shop expense rows of type 9000 and state 1 are loaded once for all page rows,
			// limited to the statistics range kept in where3.
			if (showAccount)
            {
				commandText = "SELECT \r\n                        A.SERVERPART_ID,A.SERVERPARTSHOP_ID,A.SHOPEXPENSE_AMOUNT,A.STATISTICS_MONTH \r\n                    FROM \r\n                        HIGHWAY_STORAGE.T_SHOPEXPENSE A \r\n                    WHERE \r\n                        A.SHOPEXPENSE_TYPE = 9000 AND \r\n                        A.SHOPEXPENSE_STATE = 1" + where3;
				dataTable3 = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(commandText);
			}
			foreach (DataRow dataRow2 in dataTable2.Rows)
			{
				BUSINESSPROJECTSPLITModel modelP = new BUSINESSPROJECTSPLITModel();
				BindDataRowToModel(dataRow2, modelP);
                string whereTest;
                // Only revenue rows of account type 1000 hold running totals that need converting
                // into day amounts. Every other row uses its stored royalty and sub-royalty prices
                // as the current ones.
                if (TypeParseExtenions.TryParseToInt(dataRow2["ACCOUNT_TYPE"], 0) == 1000 && modelP.REVENUE_AMOUNT != null)
                {
                    bool isDay = false;
					// The baseline must share the row's shop royalty, and a null royalty matches
					// only null. filterExpression is reused below for the accumulated subtraction.
					filterExpression = "REVENUE_AMOUNT is not null and ACCOUNT_TYPE = 1000 and " + (modelP.SHOPROYALTY_ID != null ? "SHOPROYALTY_ID = " + modelP.SHOPROYALTY_ID : "SHOPROYALTY_ID is null");
					// whereTest is the day before the row, so the baseline is the latest loaded
					// row dated up to that day.
					whereTest = DateTime.Parse(modelP.STATISTICS_DATE).AddDays(-1).ToString("yyyyMMdd");
                    // Day figures are the row's totals minus the baseline's, so a REVENUE_AMOUNT
                    // of 1200 against a baseline of 1000 gives 200. Stored daily values for
                    // revenue, royalty, sub-royalty and ticket fee take priority over the
                    // difference, while mobile and cash pay are always differenced.
                    if (data.Select(filterExpression + " and STATISTICS_DATE <= " + whereTest).Length != 0)
                    {
                        DataRow dataRow3 = data.Select(filterExpression + " and STATISTICS_DATE <= " + whereTest, "STATISTICS_DATE desc")[0];
						if(modelP.REVENUEDAILY_AMOUNT == null)
                        {
							modelP.REVENUEDAILY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["REVENUE_AMOUNT"] , 0m) - TypeParseExtenions.TryParseToDecimal(dataRow3["REVENUE_AMOUNT"], 0m);
						}
						modelP.CURMOBILEPAY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["MOBILEPAY_AMOUNT"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow3["MOBILEPAY_AMOUNT"], 0m) ;
						modelP.CURCASHPAY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["CASHPAY_AMOUNT"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow3["CASHPAY_AMOUNT"], 0m);
                        if (modelP.ROYALTYDAILY_PRICE == null)
                        {
							modelP.CURROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(dataRow2["ROYALTY_PRICE"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow3["ROYALTY_PRICE"], 0m);
						}
                        else
                        {
							modelP.CURROYALTY_PRICE = modelP.ROYALTYDAILY_PRICE;
						}
                        if (modelP.SUBROYALTYDAILY_PRICE == null)
						{
							modelP.CURSUBROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(dataRow2["SUBROYALTY_PRICE"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow3["SUBROYALTY_PRICE"], 0m);
						}
						else
						{
							modelP.CURSUBROYALTY_PRICE = modelP.SUBROYALTYDAILY_PRICE;
						}
                        if (modelP.TICKETDAILY_FEE == null)
						{
							modelP.CURTICKET_FEE = TypeParseExtenions.TryParseToDecimal(dataRow2["TICKET_FEE"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow3["TICKET_FEE"], 0m);
						}
						else
						{
							modelP.CURTICKET_FEE = modelP.TICKETDAILY_FEE;
						}
					}
					else if(modelP.SHOPROYALTY_ID > 0 && modelP.STATISTICS_DATE != modelP.STARTDATE)
                    {
						commandText = string.Format("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT \r\n                            WHERE BUSINESSPROJECTSPLIT_STATE = 1 AND BUSINESSPROJECT_ID = {0} AND \r\n                                SHOPROYALTY_ID {1} AND ACCOUNT_TYPE = {2} AND STATISTICS_DATE < {3}", 
                            modelP.BUSINESSPROJECT_ID, (modelP.SHOPROYALTY_ID != null)? "= " + modelP.SHOPROYALTY_ID : "IS NULL", modelP.ACCOUNT_TYPE, DateTime.Parse(modelP.STATISTICS_DATE).ToString("yyyyMMdd"));
						DataTable dataTable4 = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(commandText);
						if(dataTable4.Rows.Count > 0)
                        {
							var dataRow4 = dataTable4.Select("", "STATISTICS_DATE desc")[0];
							if (modelP.REVENUEDAILY_AMOUNT == null)
							{
								modelP.REVENUEDAILY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["REVENUE_AMOUNT"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow4["REVENUE_AMOUNT"], 0m);
							}
							modelP.CURMOBILEPAY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["MOBILEPAY_AMOUNT"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow4["MOBILEPAY_AMOUNT"], 0m);
							modelP.CURCASHPAY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["CASHPAY_AMOUNT"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow4["CASHPAY_AMOUNT"], 0m);
							if (modelP.ROYALTYDAILY_PRICE == null)
							{
								modelP.CURROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(dataRow2["ROYALTY_PRICE"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow4["ROYALTY_PRICE"], 0m);
							}
							else
							{
								modelP.CURROYALTY_PRICE = modelP.ROYALTYDAILY_PRICE;
							}
							if (modelP.SUBROYALTYDAILY_PRICE == null)
							{
								modelP.CURSUBROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(dataRow2["SUBROYALTY_PRICE"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow4["SUBROYALTY_PRICE"], 0m);
							}
							else
							{
								modelP.CURSUBROYALTY_PRICE = modelP.SUBROYALTYDAILY_PRICE;
							}
							if (modelP.TICKETDAILY_FEE == null)
							{
								modelP.CURTICKET_FEE = TypeParseExtenions.TryParseToDecimal(dataRow2["TICKET_FEE"], 0m) - TypeParseExtenions.TryParseToDecimal(dataRow4["TICKET_FEE"], 0m);
							}
							else
							{
								modelP.CURTICKET_FEE = modelP.TICKETDAILY_FEE;
							}
						}
                        else
                        {
							// Without any earlier row, the row's own totals are taken as its first
							// day's amounts.
							isDay = true;
						}

					}
					else
                    {
						isDay = true;
					}
					// In the first-day case the row's totals are used unchanged, again giving way
					// to stored daily values where present.
					if(isDay)
                    {
						if (modelP.REVENUEDAILY_AMOUNT == null)
						{
							modelP.REVENUEDAILY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["REVENUE_AMOUNT"], 0m);
						}
						modelP.CURMOBILEPAY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["MOBILEPAY_AMOUNT"], 0m);
						modelP.CURCASHPAY_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataRow2["CASHPAY_AMOUNT"], 0m);
						if (modelP.ROYALTYDAILY_PRICE == null)
						{
							modelP.CURROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(dataRow2["ROYALTY_PRICE"], 0m);
						}
						else
						{
							modelP.CURROYALTY_PRICE = modelP.ROYALTYDAILY_PRICE;
						}
						if (modelP.SUBROYALTYDAILY_PRICE == null)
						{
							modelP.CURSUBROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(dataRow2["SUBROYALTY_PRICE"], 0m);
						}
						else
						{
							modelP.CURSUBROYALTY_PRICE = modelP.SUBROYALTYDAILY_PRICE;
						}
						if (modelP.TICKETDAILY_FEE == null)
						{
							modelP.CURTICKET_FEE = TypeParseExtenions.TryParseToDecimal(dataRow2["TICKET_FEE"], 0m);
						}
						else
						{
							modelP.CURTICKET_FEE = modelP.TICKETDAILY_FEE;
						}
					}
					// Unless accumulation over the whole period is requested, cumulative royalty,
					// sub-royalty and revenue are rebased on the latest row before the statistics
					// start date. For example, a cumulative revenue of 5000 against 3000 before
					// the start shows 2000.
					if (!calcAccumulate && !string.IsNullOrWhiteSpace(where2) && data.Select(filterExpression + " and STATISTICS_DATE < " + DateTime.Parse(where2).ToString("yyyyMMdd")).Length != 0)
					{
						DataRow dataRow5 = data.Select(filterExpression + " and STATISTICS_DATE < " + DateTime.Parse(where2).ToString("yyyyMMdd"), "STATISTICS_DATE desc")[0];
						modelP.ROYALTY_PRICE = modelP.ROYALTY_PRICE.Value - TypeParseExtenions.TryParseToDecimal(dataRow5["ROYALTY_PRICE"], 0m);
						modelP.SUBROYALTY_PRICE = modelP.SUBROYALTY_PRICE.Value - TypeParseExtenions.TryParseToDecimal(dataRow5["SUBROYALTY_PRICE"], 0m);
						modelP.REVENUE_AMOUNT = modelP.REVENUE_AMOUNT.Value - TypeParseExtenions.TryParseToDecimal(dataRow5["REVENUE_AMOUNT"], 0m);
                    }
                    
                    // ACCOUNT_AMOUNT sums the expenses of the shops listed in SERVERPARTSHOP_ID
                    // whose STATISTICS_MONTH equals the row's yyyyMMdd date. ROYALTY_PRICE is then
                    // raised by all such expenses up to that date, counted from the statistics
                    // start when one is given.
                    if (showAccount && dataTable3 != null && !string.IsNullOrWhiteSpace(modelP.SERVERPARTSHOP_ID))
                    {
						//ACCOUNT_AMOUNT
						var date = DateTime.Parse(modelP.STATISTICS_DATE).ToString("yyyyMMdd");
						whereTest = "SERVERPARTSHOP_ID in (" + modelP.SERVERPARTSHOP_ID + ")";
						modelP.ACCOUNT_AMOUNT = TypeParseExtenions.TryParseToDecimal(dataTable3.Compute("sum(SHOPEXPENSE_AMOUNT)", whereTest + " and STATISTICS_MONTH = " + date), 0m);
						modelP.ROYALTY_PRICE = TypeParseExtenions.TryParseToDecimal(modelP.ROYALTY_PRICE, 0m) + TypeParseExtenions.TryParseToDecimal(dataTable3.Compute("sum(SHOPEXPENSE_AMOUNT)", whereTest + " and STATISTICS_MONTH <= " + date + (!string.IsNullOrWhiteSpace(where2) ?
							(" and STATISTICS_MONTH >= " + DateTime.Parse(where2).ToString("yyyyMMdd")) : "")), 0m);
                    }
                }
                else
                {
					modelP.CURROYALTY_PRICE = modelP.ROYALTY_PRICE;
					modelP.CURSUBROYALTY_PRICE = modelP.SUBROYALTY_PRICE;
				}
				result.Add(modelP);
			}
			return result;
		}

		/// <summary>
		/// Wraps a column name in brackets for a DataColumn expression and trims surrounding
		/// spaces. Backslashes and closing brackets are escaped with a backslash so the name cannot
		/// close the bracket early.
		/// </summary>
		private static string QuoteFilterColumn(string columnName)
		{
			return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
		}

		/// <summary>
		/// Escapes a value for a LIKE pattern in a DataView filter. The wildcards * and %, and both
		/// brackets, are each enclosed in brackets so they match literally, and single quotes are
		/// doubled for the string literal, so 50%'s becomes 50[%]''s. Null gives an empty string,
		/// which leaves only the surrounding wildcards in the pattern.
		/// </summary>
		private static string EscapeFilterLikeValue(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			System.Text.StringBuilder builder = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '[':
					case ']':
					case '*':
					case '%':
						builder.Append('[').Append(c).Append(']');
						break;
					case '\'':
						builder.Append("''");
						break;
					default:
						builder.Append(c);
						break;
				}
			}
			return builder.ToString();
		}
	}
}
