/*
 * Reads, maps and saves rows of SENDREC_STORAGE.T_CHECKRAWMATERIAL through a SENDRECPROINST bound
 * to the caller's Transaction. The list query combines the WHERE text from GetWhereSQL with IN
 * lists for ids, types and states and a day-based CHECKDATE range. It then filters by keyword,
 * sorts and pages the DataTable in memory. BindDataRowToModel maps each row for both the list and
 * the single-record read. The save method passes CHECKDATE to the SQL builder as a prepared
 * expression and chooses update or insert by whether CHECKRAWMATERIAL_ID is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.SendRec.Storage.Business;

using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
	public class CHECKRAWMATERIALHelper
	{
		/// <summary>
		/// Returns one page of matching rows and sets TotalCount to the row count after keyword
		/// filtering and before paging.
		/// </summary>
		public static List<CHECKRAWMATERIALModel> GetCHECKRAWMATERIALList(Transaction transaction, ref int TotalCount, SearchModel<CHECKRAWMATERIALModel> searchModel)
		{
			List<CHECKRAWMATERIALModel> returnValue = new List<CHECKRAWMATERIALModel>();
			string whereStr = "";
			string whereStr1 = "";
			if (searchModel.SearchParameter != null)
			{
				// These six fields are skipped by GetWhereSQL because they are ranges or
				// comma-separated lists handled by the conditions built below.
				whereStr = OperationDataHelper<CHECKRAWMATERIALModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,"",
					"SERVERPART_IDS", "SERVERPARTSHOP_IDS", "CHECK_TYPES", "CHECKDATE_Start", "CHECKDATE_End", "CHECK_STATES");
				if (whereStr != "")
				{
					whereStr = @" WHERE " + whereStr;
				}
				if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
				{
					// SERVERPART_IDS and CHECK_TYPES/CHECK_STATES are cleaned by ToNumberList and
					// inserted straight into IN (...), while SERVERPARTSHOP_IDS goes through
					// GetInString.
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + @"SERVERPART_ID IN (" + ToNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
				}
				if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
				{
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID".GetInString(ToNumberList(searchModel.SearchParameter.SERVERPARTSHOP_IDS).Split(',').ToList());
				}
				if (searchModel.SearchParameter.CHECK_TYPES.TryParseToString() != "")
				{
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + @"CHECK_TYPE IN (" + ToNumberList(searchModel.SearchParameter.CHECK_TYPES) + ")";
				}
				if (searchModel.SearchParameter.CHECKDATE_Start.TryParseToString() != "")
				{
					// Only the text before the first space is kept, so a value carrying a time
					// part is compared from the start of that day. The day text must match
					// YYYY/MM/DD for TO_DATE to accept it.
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + @"CHECKDATE >= TO_DATE('" + searchModel.SearchParameter.CHECKDATE_Start.Split(' ')[0].Replace("'", "''") + @"','YYYY/MM/DD')"; 
				}
				if (searchModel.SearchParameter.CHECKDATE_End.TryParseToString() != "")
				{
					// Adding 1 to the Oracle date moves the bound to the start of the next day,
					// and the strict < keeps the whole end day. Equal start and end values
					// therefore return that single full day.
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + @"CHECKDATE < TO_DATE('" + searchModel.SearchParameter.CHECKDATE_End.Split(' ')[0].Replace("'", "''") + @"','YYYY/MM/DD') + 1";
				}
				if (searchModel.SearchParameter.CHECK_STATES.TryParseToString() != "")
				{
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + @"CHECK_STATE IN (" + ToNumberList(searchModel.SearchParameter.CHECK_STATES) + ")";
				}
			}
			DataTable dt = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_CHECKRAWMATERIAL" + whereStr);
			// Each comma-separated column in Key is tested with LIKE '%Value%' and the tests are
			// joined with or, with quotes in Value doubled, before being applied as the view's
			// RowFilter.
			if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
			{
				string[] arrFile = searchModel.keyWord.Key.Split(',');
				foreach (string item in arrFile)
				{
					whereStr1 += (whereStr1 == "" ? "" : " or ") + item + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
				}
			}
			if (whereStr1 != "")
			{
				dt.DefaultView.RowFilter = whereStr1;
			}
			dt.DefaultView.Sort = searchModel.SortStr;
			dt = dt.DefaultView.ToTable();
			TotalCount = dt.Rows.Count;
			dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
			foreach (DataRow drCHECKRAWMATERIAL in dt.Rows)
			{
				CHECKRAWMATERIALModel CHECKRAWMATERIALEntities = new CHECKRAWMATERIALModel();
				BindDataRowToModel(drCHECKRAWMATERIAL, CHECKRAWMATERIALEntities);
				returnValue.Add(CHECKRAWMATERIALEntities);
			}
			return returnValue;
		}
		/// <summary>
		/// Trims each comma-separated entry and keeps only the ones that parse as integers, joined
		/// by commas; empty or all-invalid input yields an empty string.
		/// </summary>
		private static string ToNumberList(string values)
		{
			List<string> numbers = new List<string>();
			foreach (string value in values.Split(','))
			{
				int number;
				if (int.TryParse(value.Trim(), out number))
				{
					numbers.Add(number.ToString());
				}
			}
			return string.Join(",", numbers);
		}
		/// <summary>
		/// Numeric and date columns are assigned only when the cell text is non-empty, so DBNull
		/// leaves the model unchanged, while text columns get an empty string. CHECKDATE is kept as
		/// the cell's ToString text rather than parsed, so its format follows the current culture.
		/// </summary>
		public static void BindDataRowToModel(DataRow drCHECKRAWMATERIAL, CHECKRAWMATERIALModel checkrawmaterialModel)
		{
			if (drCHECKRAWMATERIAL["CHECKRAWMATERIAL_ID"].ToString() != "")
				checkrawmaterialModel.CHECKRAWMATERIAL_ID = drCHECKRAWMATERIAL["CHECKRAWMATERIAL_ID"].TryParseToInt();
			if (drCHECKRAWMATERIAL["SERVERPART_ID"].ToString() != "")
				checkrawmaterialModel.SERVERPART_ID = drCHECKRAWMATERIAL["SERVERPART_ID"].TryParseToInt();
			checkrawmaterialModel.SERVERPART_NAME = drCHECKRAWMATERIAL["SERVERPART_NAME"].ToString();
			if (drCHECKRAWMATERIAL["SERVERPARTSHOP_ID"].ToString() != "")
				checkrawmaterialModel.SERVERPARTSHOP_ID = drCHECKRAWMATERIAL["SERVERPARTSHOP_ID"].TryParseToInt();
			checkrawmaterialModel.SHOPNAME = drCHECKRAWMATERIAL["SHOPNAME"].ToString();
			if (drCHECKRAWMATERIAL["CHECK_TYPE"].ToString() != "")
				checkrawmaterialModel.CHECK_TYPE = drCHECKRAWMATERIAL["CHECK_TYPE"].TryParseToShort();
			if (!string.IsNullOrWhiteSpace(drCHECKRAWMATERIAL["CHECKDATE"].ToString()))
				checkrawmaterialModel.CHECKDATE = drCHECKRAWMATERIAL["CHECKDATE"].ToString();
			if (drCHECKRAWMATERIAL["PRECHECKDATE"].ToString() != "")
			{
				checkrawmaterialModel.PRECHECKDATE = drCHECKRAWMATERIAL["PRECHECKDATE"].TryParseToDateTime();
			}
			checkrawmaterialModel.CHECKPERSON = drCHECKRAWMATERIAL["CHECKPERSON"].ToString();
			if (drCHECKRAWMATERIAL["CHECK_STATE"].ToString() != "")
				checkrawmaterialModel.CHECK_STATE = drCHECKRAWMATERIAL["CHECK_STATE"].TryParseToShort();
			if (drCHECKRAWMATERIAL["PASSPORT_ID"].ToString() != "")
				checkrawmaterialModel.PASSPORT_ID = drCHECKRAWMATERIAL["PASSPORT_ID"].TryParseToInt();
			checkrawmaterialModel.CHECKRAWMATERIAL_DESC = drCHECKRAWMATERIAL["CHECKRAWMATERIAL_DESC"].ToString();
			if (drCHECKRAWMATERIAL["OPERATE_DATE"].ToString() != "")
			{
				checkrawmaterialModel.OPERATE_DATE = drCHECKRAWMATERIAL["OPERATE_DATE"].TryParseToDateTime();
			}

		}
		/// <summary>
		/// When no row has the id, returns an empty model instead of null.
		/// </summary>
		public static CHECKRAWMATERIALModel GetCHECKRAWMATERIALDetail(Transaction transaction, int CHECKRAWMATERIALId)
		{
			CHECKRAWMATERIALModel returnValue = new CHECKRAWMATERIALModel();
			string whereStr = "WHERE CHECKRAWMATERIAL_ID = " + CHECKRAWMATERIALId;
			DataTable dt = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_CHECKRAWMATERIAL " + whereStr);
			if (dt.Rows.Count > 0)
			{
				BindDataRowToModel(dt.Rows[0], returnValue);
			}
			return returnValue;
		}

		/// <summary>
		/// Updates only an existing row with the given CHECKRAWMATERIAL_ID and returns false
		/// without writing if none exists. When the id is null, it reserves
		/// SEQ_CHECKRAWMATERIAL.NEXTVAL, stores it in the model and then inserts.
		/// </summary>
		public static bool SynchroCHECKRAWMATERIAL(Transaction transaction,CHECKRAWMATERIALModel checkrawmaterialModel)
		{
			bool success = true;
			string sqlScript;
			List<string> excludeKeys = new List<string>();
			Dictionary<string, string> paramValue = new Dictionary<string, string>();
			string tableName = "SENDREC_STORAGE.T_CHECKRAWMATERIAL";
			string keyColumn = "CHECKRAWMATERIAL_ID";
			string sequence = "SEQ_CHECKRAWMATERIAL";
			SENDRECPROINST sendrecproinstBLL = new SENDRECPROINST(transaction);
			excludeKeys.Add("SERVERPART_IDS");
			excludeKeys.Add("SERVERPARTSHOP_IDS");
			excludeKeys.Add("CHECK_TYPES");
			excludeKeys.Add("CHECKDATE_Start");
			excludeKeys.Add("CHECKDATE_End");
			excludeKeys.Add("CHECK_STATES");
			// Because CHECKDATE is a string in the model, it goes into paramValue as a ready
			// TO_DATE expression, with quotes doubled, or as the literal NULL when blank. The text
			// must match YYYY/MM/DD HH24:MI:SS for Oracle to accept it.
			if (!string.IsNullOrWhiteSpace(checkrawmaterialModel.CHECKDATE))
			{
				paramValue.Add("CHECKDATE", "TO_DATE('" + checkrawmaterialModel.CHECKDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
			}
			else
			{
				paramValue.Add("CHECKDATE", "NULL");
			}
			if (checkrawmaterialModel.CHECKRAWMATERIAL_ID.HasValue)
			{
				string whereSQL = @" WHERE CHECKRAWMATERIAL_ID = " + checkrawmaterialModel.CHECKRAWMATERIAL_ID;
				if (sendrecproinstBLL.ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_CHECKRAWMATERIAL" + whereSQL).Rows.Count > 0)
				{
					sqlScript = OperationDataHelper<CHECKRAWMATERIALModel>.GetTableExcuteSQL(checkrawmaterialModel, 1, tableName, keyColumn, sequence, paramValue, excludeKeys, whereSQL);
				}
				else
				{
					return false;
				}
			}
			else
			{
				// The key is fetched before the insert so the model carries it back to the caller
				// once the statement runs.
				DataTable drSEQ = sendrecproinstBLL.ExecuteDataTable("SELECT " + sequence + ".NEXTVAL FROM DUAL");
				checkrawmaterialModel.CHECKRAWMATERIAL_ID = drSEQ.Rows[0][0].TryParseToInt();
				sqlScript = OperationDataHelper<CHECKRAWMATERIALModel>.GetTableExcuteSQL(checkrawmaterialModel, 0, tableName, keyColumn, sequence, paramValue, excludeKeys);
			}
			// Exceptions propagate, so the method returns true whenever execution reaches the
			// return.
			sendrecproinstBLL.ExecuteNonQuery(sqlScript);
			return success;
		}
		public static bool DeleteCHECKRAWMATERIAL(Transaction transaction, int? CHECKRAWMATERIALId)
		{
			bool returnValue = false;
			return returnValue;
		}
	}
}
