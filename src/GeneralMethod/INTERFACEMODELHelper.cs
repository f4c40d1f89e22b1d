/*
 * Provides list, detail, save and delete operations for INTERFACEMODEL records, going between the
 * INTERFACEMODEL business object and INTERFACEMODELModel. The list query gets rows through
 * FillDataTable, then filters, sorts and pages them in memory before mapping each row with
 * BindDataRowToModel. Save and delete first call Select on a business object keyed by
 * INTERFACEMODEL_ID, and only write if that succeeds. Every operation builds its business object
 * on the caller's Transaction, so the caller owns the commit or rollback.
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
	public class INTERFACEMODELHelper

	{
		/// <summary>
		/// TotalCount is set to the number of rows left after the keyword filter and before paging,
		/// so callers can show a page count alongside one page of results.
		/// </summary>
		public static List<INTERFACEMODELModel> GetINTERFACEMODELList(Transaction transaction, ref int TotalCount, SearchModel<INTERFACEMODELModel> searchModel)
		{
			List<INTERFACEMODELModel> list = new List<INTERFACEMODELModel>();
			string whereSQL = "";
			string tmpKeyWord = "";
			if (searchModel.SearchParameter != null)
			{
				// The structured filter runs in SQL, and the WHERE keyword is added only when
				// GetWhereSQL returns text. An empty result passes an empty string to
				// FillDataTable.
				whereSQL = OperationDataHelper<INTERFACEMODELModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
				if (whereSQL != "")
				{
					whereSQL = "WHERE " + whereSQL;
				}
			}
			INTERFACEMODEL iNTERFACEMODEL = new INTERFACEMODEL(transaction);
			DataTable dataTable = iNTERFACEMODEL.FillDataTable(whereSQL);
			// The keyword filter runs in memory on the fetched table. Key is a comma-separated
			// list of column names and Value is the text to find in any of them.
			if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
			{
				string[] array = searchModel.keyWord.Key.Split(',');
				foreach (string str in array)
				{
					tmpKeyWord += ((tmpKeyWord == "") ? "" : " or ");
					// For Key "NAME,DESC" and Value "a'b", the filter becomes "NAME like '%a''b%'
					// or DESC like '%a''b%'". Quotes in Value are doubled, but column names are
					// used as given.
					tmpKeyWord += str + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
				}
			}
			if (tmpKeyWord != "")
			{
				dataTable.DefaultView.RowFilter = tmpKeyWord;
			}
			// Sorting and filtering both act on the DefaultView, and ToTable fixes their result
			// into a new table, so the count and the paging below see the filtered, ordered rows.
			dataTable.DefaultView.Sort = searchModel.SortStr;
			dataTable = dataTable.DefaultView.ToTable();
			TotalCount = dataTable.Rows.Count;
			dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);
			foreach (DataRow drINTERFACEMODEL in dataTable.Rows)
			{
				INTERFACEMODELModel interfacemodelModel = new INTERFACEMODELModel();
				BindDataRowToModel(drINTERFACEMODEL, interfacemodelModel);
				list.Add(interfacemodelModel);
			}
			return list;
		}
		/// <summary>
		/// Nullable numeric and date properties are set only when the column's text is non-empty,
		/// so a DBNull column, whose ToString is empty, leaves them untouched. String columns are
		/// always assigned, so DBNull becomes "".
		/// </summary>
		public static void BindDataRowToModel(DataRow drINTERFACEMODEL, INTERFACEMODELModel interfacemodelModel)
		{
			if (drINTERFACEMODEL["INTERFACEMODEL_ID"].ToString() != "")
			{
				interfacemodelModel.INTERFACEMODEL_ID = new int?(drINTERFACEMODEL["INTERFACEMODEL_ID"].TryParseToInt(0));
			}
			if (drINTERFACEMODEL["INTERFACEMODEL_PID"].ToString() != "")
			{
				interfacemodelModel.INTERFACEMODEL_PID = new int?(drINTERFACEMODEL["INTERFACEMODEL_PID"].TryParseToInt(0));
			}
			if (drINTERFACEMODEL["INTERFACEMODEL_FORMAT"].ToString() != "")
			{
				interfacemodelModel.INTERFACEMODEL_FORMAT = new short?(drINTERFACEMODEL["INTERFACEMODEL_FORMAT"].TryParseToShort((short)0));
			}
			interfacemodelModel.INTERFACEMODEL_NAME = drINTERFACEMODEL["INTERFACEMODEL_NAME"].ToString();
			interfacemodelModel.INTERFACEMODEL_COMMENT = drINTERFACEMODEL["INTERFACEMODEL_COMMENT"].ToString();
			if (drINTERFACEMODEL["INTERFACEMODEL_REQUIRED"].ToString() != "")
			{
				interfacemodelModel.INTERFACEMODEL_REQUIRED = new short?(drINTERFACEMODEL["INTERFACEMODEL_REQUIRED"].TryParseToShort((short)0));
			}
			if (drINTERFACEMODEL["OPERATE_DATE"].ToString() != "")
			{
				interfacemodelModel.OPERATE_DATE = drINTERFACEMODEL["OPERATE_DATE"].TryParseToDateTime();
			}
			interfacemodelModel.INTERFACEMODEL_DESC = drINTERFACEMODEL["INTERFACEMODEL_DESC"].ToString();
		}
		/// <summary>
		/// If Select finds no row, a newly constructed model is returned without any field copied,
		/// not null. Callers should check INTERFACEMODEL_ID to tell a miss from a hit.
		/// </summary>
		public static INTERFACEMODELModel GetINTERFACEMODELDetail(Transaction transaction, int INTERFACEMODELId)
		{
			INTERFACEMODELModel iNTERFACEMODELModel = new INTERFACEMODELModel();
			INTERFACEMODEL iNTERFACEMODEL = new INTERFACEMODEL(transaction);
			iNTERFACEMODEL.INTERFACEMODEL_ID = new int?(INTERFACEMODELId);
			if (iNTERFACEMODEL.Select())
			{
				iNTERFACEMODELModel.INTERFACEMODEL_ID = iNTERFACEMODEL.INTERFACEMODEL_ID;
				iNTERFACEMODELModel.INTERFACEMODEL_PID = iNTERFACEMODEL.INTERFACEMODEL_PID;
				iNTERFACEMODELModel.INTERFACEMODEL_FORMAT = iNTERFACEMODEL.INTERFACEMODEL_FORMAT;
				iNTERFACEMODELModel.INTERFACEMODEL_NAME = iNTERFACEMODEL.INTERFACEMODEL_NAME;
				iNTERFACEMODELModel.INTERFACEMODEL_COMMENT = iNTERFACEMODEL.INTERFACEMODEL_COMMENT;
				iNTERFACEMODELModel.INTERFACEMODEL_REQUIRED = iNTERFACEMODEL.INTERFACEMODEL_REQUIRED;
				iNTERFACEMODELModel.OPERATE_DATE = iNTERFACEMODEL.OPERATE_DATE;
				iNTERFACEMODELModel.INTERFACEMODEL_DESC = iNTERFACEMODEL.INTERFACEMODEL_DESC;
			}
			return iNTERFACEMODELModel;
		}

		/// <summary>
		/// A model with an ID is updated only if that row already exists; a missing row returns
		/// false and writes nothing. A model without an ID is inserted, and the method returns
		/// true. The results of Update and Insert are not checked.
		/// </summary>
		public static bool SynchroINTERFACEMODEL(Transaction transaction, INTERFACEMODELModel interfacemodelModel)
		{
			bool result = true;
			INTERFACEMODEL iNTERFACEMODEL = new INTERFACEMODEL(transaction);
			if (interfacemodelModel.INTERFACEMODEL_ID.HasValue)
			{
				iNTERFACEMODEL.INTERFACEMODEL_ID = interfacemodelModel.INTERFACEMODEL_ID;
				if (iNTERFACEMODEL.Select())
				{
					SynchroModelToObject(iNTERFACEMODEL, interfacemodelModel);
					iNTERFACEMODEL.Update();
				}
				else
				{
					result = false;
				}
			}
			else
			{
				SynchroModelToObject(iNTERFACEMODEL, interfacemodelModel);
				iNTERFACEMODEL.Insert();
			}
			return result;
		}
		/// <summary>
		/// INTERFACEMODEL_ID is not copied. On update the key set before Select stays in place, and
		/// on insert the key is left to the business object.
		/// </summary>
		public static void SynchroModelToObject(SuperMap.RealEstate.FrameWork.Platform.Business.INTERFACEMODEL _INTERFACEMODEL, INTERFACEMODELModel interfacemodelModel)
		{
			_INTERFACEMODEL.INTERFACEMODEL_PID = interfacemodelModel.INTERFACEMODEL_PID;
			_INTERFACEMODEL.INTERFACEMODEL_FORMAT = interfacemodelModel.INTERFACEMODEL_FORMAT;
			_INTERFACEMODEL.INTERFACEMODEL_NAME = interfacemodelModel.INTERFACEMODEL_NAME;
			_INTERFACEMODEL.INTERFACEMODEL_COMMENT = interfacemodelModel.INTERFACEMODEL_COMMENT;
			_INTERFACEMODEL.INTERFACEMODEL_REQUIRED = interfacemodelModel.INTERFACEMODEL_REQUIRED;
			_INTERFACEMODEL.OPERATE_DATE = interfacemodelModel.OPERATE_DATE;
			_INTERFACEMODEL.INTERFACEMODEL_DESC = interfacemodelModel.INTERFACEMODEL_DESC;
		}
		/// <summary>
		/// Returns false both for a null ID and for an ID that Select does not find; true only
		/// after Delete has been called.
		/// </summary>
		public static bool DeleteINTERFACEMODEL(Transaction transaction, int? INTERFACEMODELId)
		{
			bool result = false;
			if (INTERFACEMODELId.HasValue)
			{
				INTERFACEMODEL iNTERFACEMODEL = new INTERFACEMODEL(transaction);
				iNTERFACEMODEL.INTERFACEMODEL_ID = INTERFACEMODELId;
				if (iNTERFACEMODEL.Select())
				{
					iNTERFACEMODEL.Delete();
					result = true;
				}
			}
			return result;
		}
	}
}
