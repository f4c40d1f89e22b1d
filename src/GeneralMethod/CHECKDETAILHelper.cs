/*
 * Reads, maps and saves rows of SENDREC_STORAGE.T_CHECKDETAIL, running every statement through a
 * SENDRECPROINST built on the caller's Transaction. The list query builds a SQL WHERE clause from
 * the search model's fields and three comma-separated id lists. It then applies the keyword
 * filter, sort and paging in memory on the returned DataTable. BindDataRowToModel turns a row into
 * a CHECKDETAILModel and is shared by the list and single-record reads. The save method chooses
 * update or insert by whether CHECKDETAIL_ID is set, and takes new keys from SEQ_CHECKDETAIL
 * before building the insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Business;

using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
	public class CHECKDETAILHelper
	{
		/// <summary>
		/// Returns one page of matching rows and sets TotalCount to the row count after the keyword
		/// filter but before paging, so callers can work out the number of pages.
		/// </summary>
		public static List<CHECKDETAILModel> GetCHECKDETAILList(Transaction transaction, ref int TotalCount, SearchModel<CHECKDETAILModel> searchModel)
		{
			List<CHECKDETAILModel> returnValue = new List<CHECKDETAILModel>();
			string whereStr = "";
			string whereStr1 = "";
			if (searchModel.SearchParameter != null)
			{
				// The three plural fields are named here so GetWhereSQL skips them; they hold
				// comma-separated lists that become IN conditions below instead of plain
				// comparisons.
				whereStr = OperationDataHelper<CHECKDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
					"CHECKDETAIL_IDS", "RAWMATERIAL_IDS", "RAWMATERIAL_TYPEIDS");
				if (whereStr != "")
				{
					whereStr = @" WHERE " + whereStr;
				}
				if (searchModel.SearchParameter.CHECKDETAIL_IDS.TryParseToString() != "")
				{
					// ToNumberList keeps only entries that parse as integers, so an input of "3,
					// x,12" becomes "3,12" before it is split into the list given to GetInString.
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + "CHECKDETAIL_ID".GetInString(ToNumberList(searchModel.SearchParameter.CHECKDETAIL_IDS).Split(',').ToList());
				}
				if (searchModel.SearchParameter.RAWMATERIAL_IDS.TryParseToString() != "")
				{
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + "RAWMATERIAL_ID".GetInString(ToNumberList(searchModel.SearchParameter.RAWMATERIAL_IDS).Split(',').ToList());
				}
				if (searchModel.SearchParameter.RAWMATERIAL_TYPEIDS.TryParseToString() != "")
				{
					string typeids = ToNumberList(searchModel.SearchParameter.RAWMATERIAL_TYPEIDS);
					// GetSubCommodityType receives typeids by ref and may rewrite it; whatever
					// text it leaves is placed directly inside the IN (...) list.
					new COMMODITYTYPE(transaction).GetSubCommodityType(ref typeids, typeids, "", true);
					whereStr += (whereStr == "" ? " WHERE " : " AND ") + "RAWMATERIAL_TYPEID IN (" + typeids + ")";
				}
			}
			DataTable dt = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_CHECKDETAIL" + whereStr);
			// Key names one or more columns separated by commas, and each becomes a LIKE test
			// joined with or. For example, Key "RAWMATERIAL_NAME,RAWMATERIAL_BARCODE" with Value
			// "abc" keeps rows where either column contains abc. Single quotes in Value are
			// doubled for the RowFilter syntax.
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
			// ToTable materializes the filtered, sorted view, so the count and paging below see
			// only matching rows and in sort order.
			dt = dt.DefaultView.ToTable();
			TotalCount = dt.Rows.Count;
			dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
			foreach (DataRow drCHECKDETAIL in dt.Rows)
			{
				CHECKDETAILModel CHECKDETAILEntities = new CHECKDETAILModel();
				BindDataRowToModel(drCHECKDETAIL, CHECKDETAILEntities);
				returnValue.Add(CHECKDETAILEntities);
			}
			return returnValue;
		}
		/// <summary>
		/// Trims each comma-separated entry and drops any that is not an integer; empty or
		/// all-invalid input yields an empty string. Reformatting through int turns " 007" into
		/// "7".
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
		/// Numeric and date columns are set only when the cell text is not empty, so a DBNull
		/// leaves the model's value unchanged. Text columns are always assigned and become empty
		/// strings for DBNull. The row must contain every column read here, or the indexer throws.
		/// </summary>
		public static void BindDataRowToModel(DataRow drCHECKDETAIL, CHECKDETAILModel checkdetailModel)
		{
			if (drCHECKDETAIL["CHECKDETAIL_ID"].ToString() != "")
				checkdetailModel.CHECKDETAIL_ID = drCHECKDETAIL["CHECKDETAIL_ID"].TryParseToInt();
			if (drCHECKDETAIL["CHECKRAWMATERIAL_ID"].ToString() != "")
				checkdetailModel.CHECKRAWMATERIAL_ID = drCHECKDETAIL["CHECKRAWMATERIAL_ID"].TryParseToInt();
			if (drCHECKDETAIL["RAWMATERIAL_ID"].ToString() != "")
				checkdetailModel.RAWMATERIAL_ID = drCHECKDETAIL["RAWMATERIAL_ID"].TryParseToInt();
			if (drCHECKDETAIL["OVERPLUSCOUNT"].ToString() != "")
				checkdetailModel.OVERPLUSCOUNT = drCHECKDETAIL["OVERPLUSCOUNT"].TryParseToDouble();
			if (drCHECKDETAIL["CUROVERPLUSCOUNT"].ToString() != "")
				checkdetailModel.CUROVERPLUSCOUNT = drCHECKDETAIL["CUROVERPLUSCOUNT"].TryParseToDouble();
			if (drCHECKDETAIL["RAWMATERIAL_TOTALCOUNT"].ToString() != "")
				checkdetailModel.RAWMATERIAL_TOTALCOUNT = drCHECKDETAIL["RAWMATERIAL_TOTALCOUNT"].TryParseToDouble();
			checkdetailModel.RAWMATERIAL_NAME = drCHECKDETAIL["RAWMATERIAL_NAME"].ToString();
			checkdetailModel.RAWMATERIAL_BARCODE = drCHECKDETAIL["RAWMATERIAL_BARCODE"].ToString();
			if (drCHECKDETAIL["RAWMATERIAL_TYPEID"].ToString() != "")
				checkdetailModel.RAWMATERIAL_TYPEID = drCHECKDETAIL["RAWMATERIAL_TYPEID"].TryParseToInt();
			checkdetailModel.CHECKDETAIL_DESC = drCHECKDETAIL["CHECKDETAIL_DESC"].ToString();
			if (drCHECKDETAIL["OPERATE_DATE"].ToString() != "")
			{
				checkdetailModel.OPERATE_DATE = drCHECKDETAIL["OPERATE_DATE"].TryParseToDateTime();
			}
			if (drCHECKDETAIL["STOCK_TAXPRICE"].ToString() != "")
				checkdetailModel.STOCK_TAXPRICE = drCHECKDETAIL["STOCK_TAXPRICE"].TryParseToDouble();
			if (drCHECKDETAIL["STOCK_PRICE"].ToString() != "")
				checkdetailModel.STOCK_PRICE = drCHECKDETAIL["STOCK_PRICE"].TryParseToDouble();

		}
		/// <summary>
		/// When no row matches, returns a new empty model rather than null, so callers check the
		/// key field to detect a miss.
		/// </summary>
		public static CHECKDETAILModel GetCHECKDETAILDetail(Transaction transaction, int CHECKDETAILId)
		{
			CHECKDETAILModel returnValue = new CHECKDETAILModel();
			string whereStr = "WHERE CHECKDETAIL_ID = " + CHECKDETAILId;
			DataTable dt = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_CHECKDETAIL " + whereStr);
			if (dt.Rows.Count > 0)
			{
				BindDataRowToModel(dt.Rows[0], returnValue);
			}
			return returnValue;
		}

		/// <summary>
		/// When CHECKDETAIL_ID is set, the row must already exist: it is updated if found, and the
		/// method returns false without writing if not. When the id is null,
		/// SEQ_CHECKDETAIL.NEXTVAL is fetched first and stored in the model, so the caller can read
		/// the new key after the insert. GetTableExcuteSQL gets 1 on the update path and 0 on the
		/// insert path.
		/// </summary>
		public static bool SynchroCHECKDETAIL(Transaction transaction,CHECKDETAILModel checkdetailModel)
		{
			bool success = true;
			string sqlScript;
			List<string> excludeKeys = new List<string>();
			Dictionary<string, string> paramValue = new Dictionary<string, string>();
			string tableName = "SENDREC_STORAGE.T_CHECKDETAIL";
			string keyColumn = "CHECKDETAIL_ID";
			string sequence = "SEQ_CHECKDETAIL";
			SENDRECPROINST sendrecproinstBLL = new SENDRECPROINST(transaction);
			// These are the same list-only fields skipped by GetWhereSQL in the list query, passed
			// here as keys to leave out of the generated statement.
			excludeKeys.Add("CHECKDETAIL_IDS");
			excludeKeys.Add("RAWMATERIAL_IDS");
			excludeKeys.Add("RAWMATERIAL_TYPEIDS");
			if (checkdetailModel.CHECKDETAIL_ID.HasValue)
			{
				string whereSQL = @" WHERE CHECKDETAIL_ID = " + checkdetailModel.CHECKDETAIL_ID;
				if (sendrecproinstBLL.ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_CHECKDETAIL" + whereSQL).Rows.Count > 0)
				{
					sqlScript = OperationDataHelper<CHECKDETAILModel>.GetTableExcuteSQL(checkdetailModel, 1, tableName, keyColumn, sequence, paramValue, excludeKeys, whereSQL);
				}
				else
				{
					return false;
				}
			}
			else
			{
				DataTable drSEQ = sendrecproinstBLL.ExecuteDataTable("SELECT " + sequence + ".NEXTVAL FROM DUAL");
				checkdetailModel.CHECKDETAIL_ID = drSEQ.Rows[0][0].TryParseToInt();
				sqlScript = OperationDataHelper<CHECKDETAILModel>.GetTableExcuteSQL(checkdetailModel, 0, tableName, keyColumn, sequence, paramValue, excludeKeys);
			}
			// Exceptions from the statement propagate, so reaching the return always yields true.
			sendrecproinstBLL.ExecuteNonQuery(sqlScript);
			return success;
		}
		public static bool DeleteCHECKDETAIL(Transaction transaction, int? CHECKDETAILId)
		{
			bool returnValue = false;
			return returnValue;
		}
	}
}
