/*
 * Loads end-of-day account records, filters and sorts them, and returns one page as
 * EndaccountModel objects, reading either the history view or the live table depending on HisData.
 * Filtering happens in two stages: server part, shop, date range and VALID go into the SQL WHERE
 * clause, and treatment-state and exception filters run afterwards as a DataView RowFilter on the
 * loaded rows. TotalCount is set after both filters but before paging. Each row is then mapped to
 * a model, splitting ENDACCOUNT_DESC into review fields and deriving Transfer_Type from tags in
 * ENDPERSONCODE.
 */
using GARNETO.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
	public partial class EndaccountHelper
	{
		/// <summary>
		/// TotalCount returns the number of rows that passed every filter, not the page size;
		/// PageIndex set to null turns paging off.
		/// </summary>
		public static List<Model.EndaccountModel> GetEndaccountList(
			Transaction transaction, ref int TotalCount, bool HisData, string ServerpartIds, string ServerpartCode, string ServerpartShopCode, string StartDate, string EndDate, string TreatmentMarkState
			, int? EndaccountState = null, int? PageIndex = 1
			, int PageSize = 10, string ExceptionState = "")
		{
			List<Model.EndaccountModel> list = new List<Model.EndaccountModel>();
			string sql;
			string text = "";
			string text2 = "";
			if (ServerpartIds != "")
			{
				// KeepNumberList removes everything except digits, commas and whitespace, so
				// "12,a3" becomes "12,3" inside the IN list.
				text = text + " AND A.SERVERPART_ID IN (" + KeepNumberList(ServerpartIds) + ")";
			}
			if (!string.IsNullOrWhiteSpace(ServerpartCode))
			{
				// A comma-separated list becomes a quoted SQL list: "A,B" becomes 'A','B', and
				// each single quote is doubled first.
				text = text + " AND A.SERVERPARTCODE IN ('" + ServerpartCode.Replace("'", "''").Replace(",", "','") + "')";
			}
			if (!string.IsNullOrWhiteSpace(ServerpartShopCode))
			{
				text = text + " AND A.SHOPCODE IN ('" + ServerpartShopCode.Replace("'", "''").Replace(",", "','") + "')";
			}
			if (!string.IsNullOrWhiteSpace(StartDate))
			{
				text = text + " AND A.STATISTICS_DATE >= TO_DATE('" + StartDate.Replace("'", "''") + "','YYYY/MM/DD')";
			}
			if (!string.IsNullOrWhiteSpace(EndDate))
			{
				// Adding one day and using "<" includes all of EndDate's own day, including times
				// after midnight.
				text = text + " AND A.STATISTICS_DATE < TO_DATE('" + EndDate.Replace("'", "''") + "','YYYY/MM/DD') + 1";
			}
			if (EndaccountState != null)
			{
				text += " AND A.VALID = ";
				int? num = EndaccountState;
				text += num.ToString();
			}
			// {1} selects the source by HisData and {0} holds the collected conditions; each one
			// starts with AND, which is why the clause begins with 1 = 1. TREATMENT_MARKSTATE is 0
			// or 1 while TREATMENT_MARK is below 2, depending on whether CHECK_INFO is set;
			// otherwise it is 3 or 4 from REVIEW_STATE, or 2.
			sql = string.Format(@"SELECT 
	                A.ENDACCOUNT_ID,A.SERVERPART_ID,A.SERVERPARTCODE,A.SERVERPART_NAME,
                    A.SHOPCODE,A.SHOPNAME,A.ENDACCOUNT_DATE,A.ENDACCOUNT_STARTDATE,A.STATISTICS_DATE,
	                A.MACHINECODE,A.TICKETCOUNT,A.TOTALCOUNT,A.TOTALSELLAMOUNT,A.TOTALOFFAMOUNT,
	                A.CASHPAY,A.CASHPAY_DOWNLORD,A.DIFFERENT_PRICE,A.WORKER_NAME,
                    A.DESCRIPTION_STAFF,A.DIFFERENCE_REASON,A.DESCRIPTION_DATE,
	                A.APPROVE_STAFF,A.APPROVED_INFO,A.APPROVE_DATE,
                    A.ENDACCOUNT_DESC,A.ENDPERSONCODE AS TRANSFER_TYPE,A.VALID,
	                CASE WHEN A.TREATMENT_MARK < 2 AND A.CHECK_INFO IS NULL THEN 0 
                        WHEN A.TREATMENT_MARK < 2 AND A.CHECK_INFO IS NOT NULL THEN 1 
		                WHEN A.REVIEW_STATE = 1 THEN 3 WHEN A.REVIEW_STATE = 2 THEN 4 
                        ELSE 2 END AS TREATMENT_MARKSTATE,TREATMENT_MARK,
                    CASE WHEN A.DIFFERENCE_REASON = '无结账信息' AND CASHPAY = 0 THEN 0 ELSE 1 END AS UPLOAD_STATE,
	                NVL(A.FACT_AMOUNT + NVL(A.SALE_CORRECT,0),A.TICKETBILL + A.OTHERPAY) AS MOBILEPAYMENT 
                FROM 
	                HIGHWAY_SELLDATA.{1} A 
                WHERE 
	                1 = 1{0}", text, HisData ? "V_ENDACCOUNT_HIS" : "T_ENDACCOUNT");
			// The computed columns TREATMENT_MARKSTATE and UPLOAD_STATE are aliases that Oracle
			// does not accept in WHERE, so the filters that use them run in memory on this
			// DataTable.
			DataTable dataTable = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null, 0, 0);
			if (!string.IsNullOrWhiteSpace(TreatmentMarkState))
			{
				text2 = text2 + (text2 == "" ? "" : " AND ") + "TREATMENT_MARKSTATE IN (" + KeepNumberList(TreatmentMarkState) + ")";
			}
			if (!string.IsNullOrWhiteSpace(ExceptionState))
			{
				// Every recognised code adds another condition joined with AND. For example, "0,1"
				// needs DIFFERENT_PRICE to be both below and above zero and so matches no row.
				// Codes outside 0–5 are ignored.
				string[] array = ExceptionState.Split(new char[]{','});
				for (int i = 0; i < array.Length; i++)
				{
					string text3 = array[i];
					switch (text3)
					{
						case "0":
							text2 = text2 + ((text2 == "") ? "" : " AND ") +  "DIFFERENT_PRICE < 0";
							continue;
						case "1":
							text2 = text2 +  ((text2 == "") ? "" : " AND ") + "DIFFERENT_PRICE > 0";	
							continue;
						case "2":
							// Keeps processed records with nonzero sales where the sales, or the
							// sales plus a positive difference, exceed CASHPAY.
							text2 = text2 + ((text2 == "") ? "" : " AND ")  +"TREATMENT_MARK = 2 and TOTALSELLAMOUNT <> 0 and (TOTALSELLAMOUNT > CASHPAY or (DIFFERENT_PRICE > 0 and TOTALSELLAMOUNT + DIFFERENT_PRICE > CASHPAY))";
							continue;
						case "3":
							text2 = text2 + ((text2 == "") ? "" : " AND ") + "DIFFERENCE_REASON = '无结账信息'";
							continue;
						case "4":
							text2 = text2 + ((text2 == "")? "" : " AND ") + "DESCRIPTION_STAFF like '%【补】%'";
							continue;
						case "5":
							text2 = text2 + ((text2 == "") ? "" : " AND ") + "WORKER_NAME like '%【扫】%'";
							continue;
						default:
							continue;
					}
				}
			}
			// If no in-memory filter was requested, the view keeps all rows.
			if (text2 != "")
			{
				dataTable.DefaultView.RowFilter = text2;
			}
			dataTable.DefaultView.Sort = "SERVERPART_NAME,ENDACCOUNT_DATE desc";
			// ToTable copies the filtered, sorted view into a new table, so the row count and
			// paging below see only the rows that passed the filter.
			dataTable = dataTable.DefaultView.ToTable();
			TotalCount = dataTable.Rows.Count;
			// CommonHelper.GetDataTableWithPageSize receives PageSize and PageIndex.Value and
			// returns the table used for the rows below.
			if (PageIndex != null)
			{
				dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, PageSize, PageIndex.Value);
			}
			foreach (DataRow dataRow in dataTable.Rows)
			{
				Model.EndaccountModel endaccountModel = new Model.EndaccountModel();
				endaccountModel.Endaccount_Id = dataRow["ENDACCOUNT_ID"].TryParseToInt(0);
				endaccountModel.Serverpart_Id = dataRow["SERVERPART_ID"].TryParseToInt(0);
				endaccountModel.Serverpart_Name = dataRow["SERVERPART_NAME"].ToString();
				endaccountModel.ServerpartShop_Code = dataRow["SHOPCODE"].ToString();
				endaccountModel.ServerpartShop_Name = dataRow["SHOPNAME"].ToString();
				// Keeps only the text before the first space, which drops the time part of the
				// date's string form.
				endaccountModel.Statistics_Date = dataRow["STATISTICS_DATE"].ToString().Split(new char[]{' '})[0];
				endaccountModel.Endaccount_StartDate = dataRow["ENDACCOUNT_STARTDATE"].ToString();
				// DateTime.Parse throws if ENDACCOUNT_DATE is null, because DBNull converts to an
				// empty string.
				endaccountModel.Endaccount_EndDate = DateTime.Parse(dataRow["ENDACCOUNT_DATE"].ToString()).ToString("yyyy/MM/dd HH:mm:ss");
				endaccountModel.MachineCode = dataRow["MACHINECODE"].ToString();
				endaccountModel.Ticket_Count = dataRow["TICKETCOUNT"].TryParseToDecimal(0m);
				endaccountModel.TotalSell_Amount = dataRow["TOTALSELLAMOUNT"].TryParseToDecimal(0m);
				endaccountModel.TotalOff_Amount = dataRow["TOTALOFFAMOUNT"].TryParseToDecimal(0m);
				endaccountModel.Revenue_Amount = dataRow["CASHPAY"].TryParseToDecimal(0m);
				endaccountModel.Payment_Amount = dataRow["CASHPAY_DOWNLORD"].TryParseToDecimal(0m);
				endaccountModel.Difference_Amount = dataRow["DIFFERENT_PRICE"].TryParseToDecimal(0m);
				endaccountModel.Description_Staff = dataRow["DESCRIPTION_STAFF"].ToString();
				endaccountModel.Description_Info = dataRow["DIFFERENCE_REASON"].ToString(); // 差异原因
				endaccountModel.Description_Date = dataRow["DESCRIPTION_DATE"].ToString();
				endaccountModel.Approved_Staff = dataRow["APPROVE_STAFF"].ToString();
				endaccountModel.Approved_Info = dataRow["APPROVED_INFO"].ToString();
				endaccountModel.Approved_Date = dataRow["APPROVE_DATE"].ToString();
				endaccountModel.Upload_State = dataRow["UPLOAD_STATE"].TryParseToInt(0);
				if (!string.IsNullOrWhiteSpace(dataRow["ENDACCOUNT_DESC"].ToString()))
				{
					// ENDACCOUNT_DESC is read as staff|date|info: part 0 is the staff, part 1 the
					// date and part 2 the info. A value with fewer than three parts throws
					// IndexOutOfRangeException.
					endaccountModel.Review_Staff = dataRow["ENDACCOUNT_DESC"].ToString().Split(new char[]{'|'})[0];
					endaccountModel.Review_Info = dataRow["ENDACCOUNT_DESC"].ToString().Split(new char[]{'|'})[2];
					endaccountModel.Review_Date = dataRow["ENDACCOUNT_DESC"].ToString().Split(new char[]{'|'})[1];
				}
				endaccountModel.Treatment_MarkState = dataRow["TREATMENT_MARKSTATE"].TryParseToInt(0);
				endaccountModel.Endaccount_State = dataRow["VALID"].TryParseToInt(0);
				if (dataRow["TRANSFER_TYPE"].ToString() != "")
				{
					// The 【扫码】 tag is checked first, so a value that contains both tags gets 1.
					if (dataRow["TRANSFER_TYPE"].ToString().Contains("【扫码】"))
					{
						// 根据 "【扫码】" 计算出 Transfer_Type 1
						endaccountModel.Transfer_Type = 1;
					}
					else if (dataRow["TRANSFER_TYPE"].ToString().Contains("【接口】"))
					{
						// 根据 "【接口】" 计算出 Transfer_Type 2
						endaccountModel.Transfer_Type = 2;
					}
					else
					{
						// 以上情况都不满足情况下 Transfer_Type 为 0
						endaccountModel.Transfer_Type = 0;
					}
				}
				else
				{
					// A null ENDPERSONCODE converts to an empty string and ends up here as 0.
					endaccountModel.Transfer_Type = 0;
				}
				list.Add(endaccountModel);
			}
			return list;
		}

		/// <summary>
		/// Returns null when given null; otherwise every character that is not a digit, comma or
		/// whitespace is removed.
		/// </summary>
		private static string KeepNumberList(string value)
		{
			return value == null ? null : Regex.Replace(value, @"[^\d,\s]", "");
		}
	}
}
