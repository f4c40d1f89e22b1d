/*
 * Provides list, detail, save and delete operations for INTERFACEPARAMS records, mapping between
 * the INTERFACEPARAMS business object and INTERFACEPARAMSModel. Each record carries INTERFACE_ID
 * and INTERFACEMODEL_ID alongside its own INTERFACEPARAMS_ID key, plus format, name, comment,
 * required flag, date and description. Listing filters in SQL, then applies keyword search,
 * sorting and paging in memory and binds each row to a model. Updates and deletes look the row up
 * by key with Select before writing, all on the transaction the caller supplies.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
	public class INTERFACEPARAMSHelper

	{
		/// <summary>
		/// SortStr, PageSize and PageIndex are read even when no filter is given; only
		/// SearchParameter and keyWord are optional.
		/// </summary>
		public static List<INTERFACEPARAMSModel> GetINTERFACEPARAMSList(Transaction transaction, ref int TotalCount, SearchModel<INTERFACEPARAMSModel> searchModel)
		{
			List<INTERFACEPARAMSModel> list = new List<INTERFACEPARAMSModel>();
			string whereSQL = "";
			string tmpKeyWord = "";
			if (searchModel.SearchParameter != null)
			{
				whereSQL = OperationDataHelper<INTERFACEPARAMSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
				if (whereSQL != "")
				{
					whereSQL = "WHERE " + whereSQL;
				}
			}
			INTERFACEPARAMS iNTERFACEPARAMS = new INTERFACEPARAMS(transaction);
			// The table holds every row that matches the SQL filter, because keyword matching,
			// sorting and paging all happen afterwards on this in-memory copy.
			DataTable dataTable = iNTERFACEPARAMS.FillDataTable(whereSQL);
			if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
			{
				string[] array = searchModel.keyWord.Key.Split(',');
				foreach (string str in array)
				{
					tmpKeyWord += ((tmpKeyWord == "") ? "" : " or ");
					// Each listed column becomes one LIKE clause, joined with " or ", so a row
					// matches if any column contains the text. A null Value becomes "" through the
					// + "" step, giving '%%', which matches any non-null value.
					tmpKeyWord += str + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
				}
			}
			if (tmpKeyWord != "")
			{
				// RowFilter is left unset when no keyword is given, so every fetched row stays in
				// the view.
				dataTable.DefaultView.RowFilter = tmpKeyWord;
			}
			dataTable.DefaultView.Sort = searchModel.SortStr;
			dataTable = dataTable.DefaultView.ToTable();
			// The total is taken before GetDataTableWithPageSize cuts the table down to one page,
			// so it counts all matching rows, not just the page returned.
			TotalCount = dataTable.Rows.Count;
			dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);
			foreach (DataRow drINTERFACEPARAMS in dataTable.Rows)
			{
				INTERFACEPARAMSModel interfaceparamsModel = new INTERFACEPARAMSModel();
				BindDataRowToModel(drINTERFACEPARAMS, interfaceparamsModel);
				list.Add(interfaceparamsModel);
			}
			return list;
		}
		/// <summary>
		/// The empty-text check keeps DBNull from reaching the parse helpers, so null foreign keys
		/// such as INTERFACE_ID stay unset instead of being parsed.
		/// </summary>
		public static void BindDataRowToModel(DataRow drINTERFACEPARAMS, INTERFACEPARAMSModel interfaceparamsModel)
		{
			if (drINTERFACEPARAMS["INTERFACEPARAMS_ID"].ToString() != "")
			{
				interfaceparamsModel.INTERFACEPARAMS_ID = new int?(drINTERFACEPARAMS["INTERFACEPARAMS_ID"].TryParseToInt(0));
			}
			if (drINTERFACEPARAMS["INTERFACE_ID"].ToString() != "")
			{
				interfaceparamsModel.INTERFACE_ID = new int?(drINTERFACEPARAMS["INTERFACE_ID"].TryParseToInt(0));
			}
			if (drINTERFACEPARAMS["INTERFACEMODEL_ID"].ToString() != "")
			{
				interfaceparamsModel.INTERFACEMODEL_ID = new int?(drINTERFACEPARAMS["INTERFACEMODEL_ID"].TryParseToInt(0));
			}
			if (drINTERFACEPARAMS["INTERFACEPARAMS_FORMAT"].ToString() != "")
			{
				interfaceparamsModel.INTERFACEPARAMS_FORMAT = new short?(drINTERFACEPARAMS["INTERFACEPARAMS_FORMAT"].TryParseToShort((short)0));
			}
			// Text fields skip the empty check, so a DBNull value turns into an empty string
			// rather than null.
			interfaceparamsModel.INTERFACEPARAMS_NAME = drINTERFACEPARAMS["INTERFACEPARAMS_NAME"].ToString();
			interfaceparamsModel.INTERFACEPARAMS_COMMENT = drINTERFACEPARAMS["INTERFACEPARAMS_COMMENT"].ToString();
			if (drINTERFACEPARAMS["INTERFACEPARAMS_REQUIRED"].ToString() != "")
			{
				interfaceparamsModel.INTERFACEPARAMS_REQUIRED = new short?(drINTERFACEPARAMS["INTERFACEPARAMS_REQUIRED"].TryParseToShort((short)0));
			}
			if (drINTERFACEPARAMS["OPERATE_DATE"].ToString() != "")
			{
				interfaceparamsModel.OPERATE_DATE = drINTERFACEPARAMS["OPERATE_DATE"].TryParseToDateTime();
			}
			interfaceparamsModel.INTERFACEPARAMS_DESC = drINTERFACEPARAMS["INTERFACEPARAMS_DESC"].ToString();
		}
		/// <summary>
		/// Copies the loaded properties straight across, with no parsing. A key that is not found
		/// yields a model on which none of these assignments ran.
		/// </summary>
		public static INTERFACEPARAMSModel GetINTERFACEPARAMSDetail(Transaction transaction, int INTERFACEPARAMSId)
		{
			INTERFACEPARAMSModel iNTERFACEPARAMSModel = new INTERFACEPARAMSModel();
			INTERFACEPARAMS iNTERFACEPARAMS = new INTERFACEPARAMS(transaction);
			iNTERFACEPARAMS.INTERFACEPARAMS_ID = new int?(INTERFACEPARAMSId);
			if (iNTERFACEPARAMS.Select())
			{
				iNTERFACEPARAMSModel.INTERFACEPARAMS_ID = iNTERFACEPARAMS.INTERFACEPARAMS_ID;
				iNTERFACEPARAMSModel.INTERFACE_ID = iNTERFACEPARAMS.INTERFACE_ID;
				iNTERFACEPARAMSModel.INTERFACEMODEL_ID = iNTERFACEPARAMS.INTERFACEMODEL_ID;
				iNTERFACEPARAMSModel.INTERFACEPARAMS_FORMAT = iNTERFACEPARAMS.INTERFACEPARAMS_FORMAT;
				iNTERFACEPARAMSModel.INTERFACEPARAMS_NAME = iNTERFACEPARAMS.INTERFACEPARAMS_NAME;
				iNTERFACEPARAMSModel.INTERFACEPARAMS_COMMENT = iNTERFACEPARAMS.INTERFACEPARAMS_COMMENT;
				iNTERFACEPARAMSModel.INTERFACEPARAMS_REQUIRED = iNTERFACEPARAMS.INTERFACEPARAMS_REQUIRED;
				iNTERFACEPARAMSModel.OPERATE_DATE = iNTERFACEPARAMS.OPERATE_DATE;
				iNTERFACEPARAMSModel.INTERFACEPARAMS_DESC = iNTERFACEPARAMS.INTERFACEPARAMS_DESC;
			}
			return iNTERFACEPARAMSModel;
		}
		/// <summary>
		/// The presence of INTERFACEPARAMS_ID decides between update and insert. An ID with no
		/// matching row is reported as false, not inserted.
		/// </summary>
		public static bool SynchroINTERFACEPARAMS(Transaction transaction, INTERFACEPARAMSModel interfaceparamsModel)
		{
			bool result = true;
			INTERFACEPARAMS iNTERFACEPARAMS = new INTERFACEPARAMS(transaction);
			if (interfaceparamsModel.INTERFACEPARAMS_ID.HasValue)
			{
				iNTERFACEPARAMS.INTERFACEPARAMS_ID = interfaceparamsModel.INTERFACEPARAMS_ID;
				// Select has to succeed before SynchroModelToObject runs; the model values then
				// overwrite the loaded fields and Update writes them back.
				if (iNTERFACEPARAMS.Select())
				{
					SynchroModelToObject(iNTERFACEPARAMS, interfaceparamsModel);
					iNTERFACEPARAMS.Update();
				}
				else
				{
					result = false;
				}
			}
			else
			{
				SynchroModelToObject(iNTERFACEPARAMS, interfaceparamsModel);
				iNTERFACEPARAMS.Insert();
			}
			return result;
		}
		/// <summary>
		/// Every non-key field is overwritten, including INTERFACE_ID, INTERFACEMODEL_ID and
		/// OPERATE_DATE, so null values in the model are written as null rather than kept.
		/// </summary>
		public static void SynchroModelToObject(SuperMap.RealEstate.FrameWork.Platform.Business.INTERFACEPARAMS _INTERFACEPARAMS, INTERFACEPARAMSModel interfaceparamsModel)
		{
			_INTERFACEPARAMS.INTERFACE_ID = interfaceparamsModel.INTERFACE_ID;
			_INTERFACEPARAMS.INTERFACEMODEL_ID = interfaceparamsModel.INTERFACEMODEL_ID;
			_INTERFACEPARAMS.INTERFACEPARAMS_FORMAT = interfaceparamsModel.INTERFACEPARAMS_FORMAT;
			_INTERFACEPARAMS.INTERFACEPARAMS_NAME = interfaceparamsModel.INTERFACEPARAMS_NAME;
			_INTERFACEPARAMS.INTERFACEPARAMS_COMMENT = interfaceparamsModel.INTERFACEPARAMS_COMMENT;
			_INTERFACEPARAMS.INTERFACEPARAMS_REQUIRED = interfaceparamsModel.INTERFACEPARAMS_REQUIRED;
			_INTERFACEPARAMS.OPERATE_DATE = interfaceparamsModel.OPERATE_DATE;
			_INTERFACEPARAMS.INTERFACEPARAMS_DESC = interfaceparamsModel.INTERFACEPARAMS_DESC;
		}
		/// <summary>
		/// Deletes a row only when the ID is non-null and Select finds it; otherwise nothing is
		/// written and the method returns false.
		/// </summary>
		public static bool DeleteINTERFACEPARAMS(Transaction transaction, int? INTERFACEPARAMSId)
		{
			bool result = false;
			if (INTERFACEPARAMSId.HasValue)
			{
				INTERFACEPARAMS iNTERFACEPARAMS = new INTERFACEPARAMS(transaction);
				iNTERFACEPARAMS.INTERFACEPARAMS_ID = INTERFACEPARAMSId;
				if (iNTERFACEPARAMS.Select())
				{
					iNTERFACEPARAMS.Delete();
					result = true;
				}
			}
			return result;
		}
	}
}
