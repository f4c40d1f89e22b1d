/*
 * Splits a business project's receivable revenue into daily records for date ranges that fall
 * outside the project's own start and end dates. For each range it picks a royalty row and a
 * revenue mode, depending on whether the range ends before the project starts or begins after it
 * ends. It then walks the range day by day. Each day resolves the business type and settlement
 * mode, lets GetShopRevenue fill revenue fields on a new split model, works out royalty and
 * merchant amounts by business type, and passes the model with running totals to RecordSplitData.
 * All reads and writes use the caller's transaction.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ContractModel;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.FinanceModel;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;

namespace AlsaRen.Common.GeneralMethod
{
	public partial class BUSINESSPROJECTSPLITHelper
	{
		/// <summary>
		/// Each entry of ProjectOutsideList maps a range's first day to its last day, and both ends
		/// are included. A non-empty OutBusinessType overrides the project's business type and
		/// forces settlement mode 1000. A range that neither ends before PROJECT_STARTDATE nor
		/// starts after PROJECT_ENDDATE keeps royalty id 0, revenue mode 1, an empty description
		/// and no royalty row.
		/// </summary>
		public static void CalcProjectOutSplit(Transaction transaction, Dictionary<DateTime, DateTime> ProjectOutsideList, DataRow drProject, string shopInfo, string BusinessState, int TransferType, string OutBusinessType)
		{
			// Used only to print the complementary percentage in descriptions, so a ratio of 10
			// shows the other side as 90.
			int totalRatio = 100;
			// Loaded once and shared by all ranges. The [0] lookups below need at least one row,
			// or they throw.
			DataTable royaltyTable = new SHOPROYALTY(transaction).FillDataTable("WHERE BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"].TryParseToInt(), null);
			foreach (KeyValuePair<DateTime, DateTime> ProjectOutside in ProjectOutsideList)
			{
				string splitDesc = "";
				int royaltyId = 0;
				int revenueMode = 1;
				DataRow royaltyRow = null;
				// A range before the start borrows the royalty row with the earliest STARTDATE,
				// and a range after the end takes the one with the latest ENDDATE. The negative
				// ids mark these borrowed splits.
				if (ProjectOutside.Value < Convert.ToDateTime(drProject["PROJECT_STARTDATE"]))
				{
					royaltyId = -1;
					royaltyRow = royaltyTable.Select("", "STARTDATE")[0];
					splitDesc = "项目开始前应收拆分数据";
					revenueMode = 2;
				}
				else if (ProjectOutside.Key > Convert.ToDateTime(drProject["PROJECT_ENDDATE"]))
				{
					royaltyId = -2;
					royaltyRow = royaltyTable.Select("", "ENDDATE desc")[0];
					splitDesc = "项目结束后应收拆分数据";
					revenueMode = 2;
				}
				// These totals reset for each range, so every daily record carries sums from the
				// range's first recorded day up to that day.
				decimal royaltyPrice = 0;
				decimal subRoyaltyPrice = 0;
				decimal royaltyTheory = 0;
				decimal subRoyaltyTheory = 0;
				// splitStart moves forward only past days without revenue. For a range of days 1
				// to 5 where day 1 has none, days 2, 3 and so on are all recorded with STARTDATE
				// day 2.
				DateTime splitStart = ProjectOutside.Key;
				for (DateTime day = ProjectOutside.Key; day <= ProjectOutside.Value; day = day.AddDays(1.0))
				{
					// ENDDATE and NATUREDAY always describe the whole range, not the day, so the
					// 1st to the 5th gives NATUREDAY 5 on every record.
					BUSINESSPROJECTSPLITModel splitModel = new BUSINESSPROJECTSPLITModel
					{
						MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(),
						REGISTERCOMPACT_ID = drProject["REGISTERCOMPACT_ID"].TryParseToInt(),
						BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(),
						SHOPROYALTY_ID = royaltyId,
						SERVERPART_ID = drProject["SERVERPART_ID"].TryParseToInt(),
						SERVERPART_NAME = drProject["SERVERPART_NAME"].ToString(),
						SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
						SERVERPARTSHOP_NAME = drProject["SERVERPARTSHOP_NAME"].ToString(),
						STARTDATE = splitStart.ToString("yyyy/MM/dd"),
						ENDDATE = ProjectOutside.Value.ToString("yyyy/MM/dd"),
						NATUREDAY = (ProjectOutside.Value - ProjectOutside.Key).Days + 1,
						DATE_TYPE = 4,
						BUSINESSPROJECTSPLIT_DESC = splitDesc
					};
					if (!string.IsNullOrWhiteSpace(OutBusinessType))
					{
						splitModel.BUSINESS_TYPE = OutBusinessType.TryParseToInt();
					}
					else if (drProject["BUSINESS_TYPE"].ToString() != "")
					{
						splitModel.BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt();
					}
					int settlementMode = ((!string.IsNullOrWhiteSpace(OutBusinessType)) ? 1000 : drProject["SETTLEMENT_MODES"].TryParseToInt(1000));
					string switchDate = drProject["SWITCH_DATE"].ToString();
					// A switch date on or before the day replaces the mode with SWITCH_MODES, so
					// every day from the switch onward uses the new mode. Only the switch day
					// itself gets the note naming the old and new modes.
					if (switchDate != "" && DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(switchDate)) <= day)
					{
						settlementMode = drProject["SWITCH_MODES"].TryParseToInt();
						if (DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(switchDate)) == day)
						{
							splitModel.BUSINESSPROJECTSPLIT_DESC = (string.IsNullOrWhiteSpace(splitModel.BUSINESSPROJECTSPLIT_DESC) ? "" : (splitModel.BUSINESSPROJECTSPLIT_DESC + "\r\n")) + "结算模式从" + DictionaryHelper.GetFieldEnumName("SETTLEMENT_MODES", drProject["SETTLEMENT_MODES"].ToString(), transaction) + "切换至" + DictionaryHelper.GetFieldEnumName("SETTLEMENT_MODES", settlementMode.ToString(), transaction);
						}
					}
					GetShopRevenue(transaction, settlementMode, day, null, shopInfo, BusinessState.ToString(), TransferType, splitModel, revenueMode);
					// When GetShopRevenue leaves REVENUE_AMOUNT null, nothing is written for the
					// day and the next record's start moves past it.
					if (!splitModel.REVENUE_AMOUNT.HasValue)
					{
						splitStart = day.AddDays(1.0);
						continue;
					}
					splitModel.STARTDATE = splitStart.ToString("yyyy/MM/dd");
					if (splitModel.BUSINESS_TYPE == 1000)
					{
						// For settlement modes other than 2000, 3000 and 4000, the whole daily
						// revenue goes to the merchant side of the price. Otherwise this step
						// leaves the price fields as they were.
						if (settlementMode != 2000 && settlementMode != 3000 && settlementMode != 4000)
						{
							splitModel.ROYALTYDAILY_PRICE = 0m;
							splitModel.SUBROYALTYDAILY_PRICE = splitModel.REVENUEDAILY_AMOUNT;
						}
						// A ratio is applied only to ranges before the start whose royalty row has
						// GUARANTEERATIO. Every other case gets zero theoretical royalty.
						if (royaltyId == -1 && royaltyRow != null && royaltyRow["GUARANTEERATIO"].ToString() != "")
						{
							splitModel.GUARANTEERATIO = TypeParseExtenions.TryParseToDecimal(royaltyRow["GUARANTEERATIO"]);
							if (royaltyRow["SMOKERATIO"].ToString() != "")
							{
								splitModel.SMOKERATIO = TypeParseExtenions.TryParseToDecimal(royaltyRow["SMOKERATIO"]);
							}
							if (splitModel.REVENUEDAILY_AMOUNT > 0m)
							{
								if (splitModel.SMOKERATIO.HasValue && splitModel.CIGARETTEDAILY_AMOUNT.HasValue)
								{
									// Cigarette sales take SMOKERATIO and the rest of revenue
									// takes GUARANTEERATIO. For example, revenue 1000 with
									// cigarettes 200, SMOKERATIO 5 and GUARANTEERATIO 10 gives 10
									// + 80 = 90.
									decimal cigaretteRoyalty = Math.Round((splitModel.CIGARETTEDAILY_AMOUNT * splitModel.SMOKERATIO).Value / 100m, 2);
									splitModel.ROYALTYDAILY_THEORY = cigaretteRoyalty + Math.Round(((splitModel.REVENUEDAILY_AMOUNT - splitModel.CIGARETTEDAILY_AMOUNT) * splitModel.GUARANTEERATIO).Value / 100m, 2);
								}
								else
								{
									splitModel.ROYALTYDAILY_THEORY = Math.Round(splitModel.REVENUEDAILY_AMOUNT.Value * TypeParseExtenions.TryParseToDecimal(royaltyRow["GUARANTEERATIO"]) / 100m, 2);
								}
								// This replaces the whole description, including any settlement
								// switch note set earlier for the day.
								splitModel.BUSINESSPROJECTSPLIT_DESC = "【项目开始前】驿达提成" + splitModel.GUARANTEERATIO + "%，商家提成" + (totalRatio - splitModel.GUARANTEERATIO) + "%" + (splitModel.SMOKERATIO.HasValue ? ("，香烟提成" + splitModel.SMOKERATIO + "%") : "");
							}
							else
							{
								splitModel.ROYALTYDAILY_THEORY = 0m;
							}
						}
						else
						{
							splitModel.ROYALTYDAILY_THEORY = 0m;
						}
						// The merchant's theoretical share is what remains after royalty and
						// ticket fee, so the example above gives 1000 - 90 - 0 = 910.
						splitModel.SUBROYALTYDAILY_THEORY = splitModel.REVENUEDAILY_AMOUNT - splitModel.ROYALTYDAILY_THEORY - TypeParseExtenions.TryParseToDecimal(splitModel.TICKETDAILY_FEE);
					}
					else if (splitModel.BUSINESS_TYPE == 2000)
					{
						if (settlementMode != 2000 && settlementMode != 3000 && settlementMode != 4000)
						{
							splitModel.ROYALTYDAILY_PRICE = 0m;
							splitModel.SUBROYALTYDAILY_PRICE = splitModel.REVENUEDAILY_AMOUNT;
						}
						splitModel.ROYALTYDAILY_THEORY = 0m;
						// Business type 2000 never takes a theoretical royalty; only the ticket
						// fee is deducted from the merchant share.
						splitModel.SUBROYALTYDAILY_THEORY = splitModel.REVENUEDAILY_AMOUNT - TypeParseExtenions.TryParseToDecimal(splitModel.TICKETDAILY_FEE);
					}
					else if (splitModel.BUSINESS_TYPE == 3000)
					{
						// For type 3000 the price side goes wholly to royalty, unless the
						// settlement mode is 3000 or 4000.
						if (settlementMode != 3000 && settlementMode != 4000)
						{
							splitModel.ROYALTYDAILY_PRICE = splitModel.REVENUEDAILY_AMOUNT;
							splitModel.SUBROYALTYDAILY_PRICE = 0m;
						}
						if (royaltyId == -1 && royaltyRow != null)
						{
							// Runs once per recorded day. Here GUARANTEERATIO, taken from the
							// first active detail row, is the merchant's share, the reverse of
							// type 1000. For example, revenue 500 at ratio 80 gives the merchant
							// 400 and royalty 100.
							string sql = "SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL WHERE SHOPROYALTY_ID = " + royaltyRow["SHOPROYALTY_ID"].TryParseToInt() + " AND SHOPROYALTYDETAIL_STATE = 1";
							DataTable detailTable = new SHOPROYALTY(transaction).ExecuteDataTable(sql, null);
							if (detailTable.Rows.Count > 0)
							{
								splitModel.GUARANTEERATIO = TypeParseExtenions.TryParseToDecimal(detailTable.Rows[0]["GUARANTEERATIO"]);
								if (splitModel.REVENUEDAILY_AMOUNT > 0m)
								{
									splitModel.SUBROYALTYDAILY_THEORY = Math.Round(splitModel.REVENUEDAILY_AMOUNT.Value * TypeParseExtenions.TryParseToDecimal(detailTable.Rows[0]["GUARANTEERATIO"]) / 100m, 2);
									splitModel.BUSINESSPROJECTSPLIT_DESC = "【项目开始前】驿达提成" + (totalRatio - splitModel.GUARANTEERATIO) + "%，商家提成" + splitModel.GUARANTEERATIO + "%";
								}
								else
								{
									splitModel.SUBROYALTYDAILY_THEORY = 0m;
								}
							}
							else
							{
								splitModel.SUBROYALTYDAILY_THEORY = 0m;
							}
						}
						else
						{
							splitModel.SUBROYALTYDAILY_THEORY = 0m;
						}
						splitModel.ROYALTYDAILY_THEORY = splitModel.REVENUEDAILY_AMOUNT - splitModel.SUBROYALTYDAILY_THEORY;
					}
					// Null daily values count as zero in the running sums.
					royaltyPrice += TypeParseExtenions.TryParseToDecimal(splitModel.ROYALTYDAILY_PRICE);
					subRoyaltyPrice += TypeParseExtenions.TryParseToDecimal(splitModel.SUBROYALTYDAILY_PRICE);
					royaltyTheory += TypeParseExtenions.TryParseToDecimal(splitModel.ROYALTYDAILY_THEORY);
					subRoyaltyTheory += TypeParseExtenions.TryParseToDecimal(splitModel.SUBROYALTYDAILY_THEORY);
					splitModel.ROYALTY_PRICE = royaltyPrice;
					splitModel.SUBROYALTY_PRICE = subRoyaltyPrice;
					splitModel.ROYALTY_THEORY = royaltyTheory;
					splitModel.SUBROYALTY_THEORY = subRoyaltyTheory;
					// Written once per day with revenue, with the running totals copied into the
					// model just before.
					RecordSplitData(transaction, day, splitModel);
				}
			}
		}
	}
}
