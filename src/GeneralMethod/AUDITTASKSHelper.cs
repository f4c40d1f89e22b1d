/*
 * Converts inspection-task records between the AUDITTASKS business object and AUDITTASKSModel, all
 * inside the Transaction the caller passes in. The list query loads rows through a SQL WHERE built
 * from the search parameters. It then applies the keyword filter, sorting and paging in memory,
 * and turns each remaining row into a model with BindDataRowToModel. Writes go through
 * SynchroModelToObject, which copies every field except AUDITTASKS_ID, so SynchroAUDITTASKS sets
 * or reads the key itself. Deletion keeps the row and only sets AUDITTASKS_ISVALID to 0.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
	public class AUDITTASKSHelper
	{
		/// <summary>
		/// 获取巡检信息列表数据
		/// </summary>
		public static List<AUDITTASKSModel> GetAUDITTASKSList(Transaction transaction, ref int TotalCount, SearchModel<AUDITTASKSModel> searchModel)
		{
			List<AUDITTASKSModel> resultList = new List<AUDITTASKSModel>();
			string sqlWhere = "";
			string sqlWhereKey = "";
			if (searchModel.SearchParameter != null)
			{
				// GetWhereSQL returns bare conditions. The WHERE keyword is added only when the
				// text is non-empty, so a search with no usable parameters loads every row.
				sqlWhere = OperationDataHelper<AUDITTASKSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
				if (sqlWhere != "")
				{
					sqlWhere = "WHERE " + sqlWhere;
				}
			}

			// Every row that matches the SQL condition is loaded into memory here. The keyword
			// filter, sort and paging below act on this table, not on the database.
			DataTable dtAUDITTASKS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS(transaction).FillDataTable(sqlWhere, null);
			if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
			{
				// Single quotes are doubled so the value can sit inside the quoted literal of a
				// RowFilter expression. For example, keys "SHOPNAME,STAFF_NAME" with value a'b
				// give: SHOPNAME like '%a''b%' or STAFF_NAME like '%a''b%'. The key names are used
				// exactly as given, so each one must be a column of the table.
				string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
				string[] keys = searchModel.keyWord.Key.Split(',');
				foreach (string key in keys)
				{
					sqlWhereKey += (sqlWhereKey == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
				}
			}
			if (sqlWhereKey != "")
			{
				dtAUDITTASKS.DefaultView.RowFilter = sqlWhereKey;
			}
			// ToTable copies only the rows the view lets through, in the order of SortStr.
			// Counting the original table instead would ignore both the keyword filter and the
			// sort.
			dtAUDITTASKS.DefaultView.Sort = searchModel.SortStr;
			dtAUDITTASKS = dtAUDITTASKS.DefaultView.ToTable();
			// TotalCount is taken after keyword filtering but before paging. The caller therefore
			// gets the number of all matches, not just the size of the returned page.
			TotalCount = dtAUDITTASKS.Rows.Count;
			dtAUDITTASKS = CommonHelper.GetDataTableWithPageSize(dtAUDITTASKS, searchModel.PageSize, searchModel.PageIndex);
			foreach (DataRow dr in dtAUDITTASKS.Rows)
			{
				AUDITTASKSModel audittasksModel = new AUDITTASKSModel();
				BindDataRowToModel(dr, audittasksModel);
				resultList.Add(audittasksModel);
			}
			return resultList;
		}
		/// <summary>
		/// 绑定巡检实体
		/// </summary>
		public static void BindDataRowToModel(DataRow drAUDITTASKS, AUDITTASKSModel audittasksModel)
		{
			// DBNull.ToString() returns "", so each empty-string test skips both null and blank
			// cells, and the model property keeps its constructed value. A non-empty value that
			// cannot be parsed is stored as the fallback 0. A column missing from the row makes
			// the DataRow indexer throw.
			if (drAUDITTASKS["AUDITTASKS_ID"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_ID = new Nullable<int>(drAUDITTASKS["AUDITTASKS_ID"].TryParseToInt(0));
			}
			if (drAUDITTASKS["SERVERPART_ID"].ToString() != "")
			{
				audittasksModel.SERVERPART_ID = new Nullable<int>(drAUDITTASKS["SERVERPART_ID"].TryParseToInt(0));
			}
			// String columns are copied without a check, so a null cell becomes "" rather than
			// null.
			audittasksModel.SERVERPARTCODE = drAUDITTASKS["SERVERPARTCODE"].ToString();
			audittasksModel.SERVERPART_NAME = drAUDITTASKS["SERVERPART_NAME"].ToString();
			if (drAUDITTASKS["SERVERPARTSHOP_ID"].ToString() != "")
			{
				audittasksModel.SERVERPARTSHOP_ID = new Nullable<int>(drAUDITTASKS["SERVERPARTSHOP_ID"].TryParseToInt(0));
			}
			audittasksModel.SHOPCODE = drAUDITTASKS["SHOPCODE"].ToString();
			audittasksModel.SHOPNAME = drAUDITTASKS["SHOPNAME"].ToString();
			audittasksModel.BUSINESSTYPE = drAUDITTASKS["BUSINESSTYPE"].ToString();
            audittasksModel.BUSINESSTYPE_NAME = drAUDITTASKS["BUSINESSTYPE_NAME"].ToString();
            if (drAUDITTASKS["AUDITTASKS_STARTDATE"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_STARTDATE = drAUDITTASKS["AUDITTASKS_STARTDATE"].TryParseToDateTime();
			}
			if (drAUDITTASKS["AUDITTASKS_ENDDATE"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_ENDDATE = drAUDITTASKS["AUDITTASKS_ENDDATE"].TryParseToDateTime();
			}
			if (drAUDITTASKS["AUDITTASKS_DURATION"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_DURATION = new Nullable<double>(drAUDITTASKS["AUDITTASKS_DURATION"].TryParseToDouble(0));
			}
			if (drAUDITTASKS["AUDITTASKS_COUNT"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_COUNT = new Nullable<int>(drAUDITTASKS["AUDITTASKS_COUNT"].TryParseToInt(0));
			}
			if (drAUDITTASKS["AUDITTASKS_INTERVAL"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_INTERVAL = new Nullable<double>(drAUDITTASKS["AUDITTASKS_INTERVAL"].TryParseToDouble(0));
			}
			if (drAUDITTASKS["AUDITTASKS_TYPE"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_TYPE = new Nullable<short>(drAUDITTASKS["AUDITTASKS_TYPE"].TryParseToShort(0));
			}
			if (drAUDITTASKS["AUDITTASKS_FIRSTTIME"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_FIRSTTIME = new Nullable<short>(drAUDITTASKS["AUDITTASKS_FIRSTTIME"].TryParseToShort(0));
			}
			if (drAUDITTASKS["AUDITTASKS_SECONDTIME"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_SECONDTIME = new Nullable<short>(drAUDITTASKS["AUDITTASKS_SECONDTIME"].TryParseToShort(0));
			}
			if (drAUDITTASKS["AUDITTASKS_THIRDTIME"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_THIRDTIME = new Nullable<short>(drAUDITTASKS["AUDITTASKS_THIRDTIME"].TryParseToShort(0));
			}
			if (drAUDITTASKS["AUDITTASKS_ISVALID"].ToString() != "")
			{
				audittasksModel.AUDITTASKS_ISVALID = new Nullable<short>(drAUDITTASKS["AUDITTASKS_ISVALID"].TryParseToShort(0));
			}
			if (drAUDITTASKS["OPERATE_DATE"].ToString() != "")
			{
				audittasksModel.OPERATE_DATE = drAUDITTASKS["OPERATE_DATE"].TryParseToDateTime();
			}
			if (drAUDITTASKS["STAFF_ID"].ToString() != "")
			{
				audittasksModel.STAFF_ID = new Nullable<int>(drAUDITTASKS["STAFF_ID"].TryParseToInt(0));
			}
			audittasksModel.STAFF_NAME = drAUDITTASKS["STAFF_NAME"].ToString();
			audittasksModel.AUDITTASKS_DESC = drAUDITTASKS["AUDITTASKS_DESC"].ToString();
		}
		/// <summary>
		/// 获取巡检信息详情
		/// </summary>
		public static AUDITTASKSModel GetAUDITTASKSDetail(Transaction transaction, int AUDITTASKSId)
		{
			// If Select finds no row with this ID, the model is returned as constructed, with none
			// of the fields below copied into it.
			AUDITTASKSModel audittasksModel = new AUDITTASKSModel();
			SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS _AUDITTASKS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS(transaction);
			_AUDITTASKS.AUDITTASKS_ID = AUDITTASKSId;
			if (_AUDITTASKS.Select())
			{
				audittasksModel.AUDITTASKS_ID = _AUDITTASKS.AUDITTASKS_ID;
				audittasksModel.SERVERPART_ID = _AUDITTASKS.SERVERPART_ID;
				audittasksModel.SERVERPARTCODE = _AUDITTASKS.SERVERPARTCODE;
				audittasksModel.SERVERPART_NAME = _AUDITTASKS.SERVERPART_NAME;
				audittasksModel.SERVERPARTSHOP_ID = _AUDITTASKS.SERVERPARTSHOP_ID;
				audittasksModel.SHOPCODE = _AUDITTASKS.SHOPCODE;
				audittasksModel.SHOPNAME = _AUDITTASKS.SHOPNAME;
				audittasksModel.BUSINESSTYPE = _AUDITTASKS.BUSINESSTYPE;
                audittasksModel.BUSINESSTYPE_NAME = _AUDITTASKS.BUSINESSTYPE_NAME;
                audittasksModel.AUDITTASKS_STARTDATE = _AUDITTASKS.AUDITTASKS_STARTDATE;
				audittasksModel.AUDITTASKS_ENDDATE = _AUDITTASKS.AUDITTASKS_ENDDATE;
				audittasksModel.AUDITTASKS_DURATION = _AUDITTASKS.AUDITTASKS_DURATION;
				audittasksModel.AUDITTASKS_COUNT = _AUDITTASKS.AUDITTASKS_COUNT;
				audittasksModel.AUDITTASKS_INTERVAL = _AUDITTASKS.AUDITTASKS_INTERVAL;
				audittasksModel.AUDITTASKS_TYPE = _AUDITTASKS.AUDITTASKS_TYPE;
				audittasksModel.AUDITTASKS_FIRSTTIME = _AUDITTASKS.AUDITTASKS_FIRSTTIME;
				audittasksModel.AUDITTASKS_SECONDTIME = _AUDITTASKS.AUDITTASKS_SECONDTIME;
				audittasksModel.AUDITTASKS_THIRDTIME = _AUDITTASKS.AUDITTASKS_THIRDTIME;
				audittasksModel.AUDITTASKS_ISVALID = _AUDITTASKS.AUDITTASKS_ISVALID;
				audittasksModel.OPERATE_DATE = _AUDITTASKS.OPERATE_DATE;
				audittasksModel.STAFF_ID = _AUDITTASKS.STAFF_ID;
				audittasksModel.STAFF_NAME = _AUDITTASKS.STAFF_NAME;
				audittasksModel.AUDITTASKS_DESC = _AUDITTASKS.AUDITTASKS_DESC;
			}
			return audittasksModel;
		}
		/// <summary>
		/// 提交或更新巡检信息
		/// </summary>
		public static bool SynchroAUDITTASKS(Transaction transaction, AUDITTASKSModel audittasksModel)
		{
			bool isOpr = true;
			SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS _AUDITTASKS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS(transaction);
			// A model with an ID updates an existing row. A model without one is inserted as a new
			// row.
			if (audittasksModel.AUDITTASKS_ID.HasValue)
			{
				_AUDITTASKS.AUDITTASKS_ID = audittasksModel.AUDITTASKS_ID;
				if (_AUDITTASKS.Select())
				{
					// Select loads the stored row first, and then every field except the key is
					// overwritten from the model. A null or empty model property is therefore
					// written over the stored value as well.
					SynchroModelToObject(_AUDITTASKS, audittasksModel);
					_AUDITTASKS.Update();
				}
				else
				{
					// An ID that matches no row writes nothing and returns false. The result
					// reports only whether the row was found, not the outcome of Update.
					isOpr = false;
				}
			}
			else
			{
				SynchroModelToObject(_AUDITTASKS, audittasksModel);
				_AUDITTASKS.Insert();
				// The key becomes known only after Insert, so it is copied back into the caller's
				// model here. After this call the model holds the new row's ID.
				audittasksModel.AUDITTASKS_ID = _AUDITTASKS.AUDITTASKS_ID;
			}
			return isOpr;
		}
		/// <summary>
		/// 将实体类值赋值给数据库对象
		/// </summary>
		public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS _AUDITTASKS, AUDITTASKSModel audittasksModel)
		{
			// The key is not copied here. Callers must set AUDITTASKS_ID on the business object
			// themselves before a Select or Update.
			_AUDITTASKS.SERVERPART_ID = audittasksModel.SERVERPART_ID;
			_AUDITTASKS.SERVERPARTCODE = audittasksModel.SERVERPARTCODE;
			_AUDITTASKS.SERVERPART_NAME = audittasksModel.SERVERPART_NAME;
			_AUDITTASKS.SERVERPARTSHOP_ID = audittasksModel.SERVERPARTSHOP_ID;
			_AUDITTASKS.SHOPCODE = audittasksModel.SHOPCODE;
			_AUDITTASKS.SHOPNAME = audittasksModel.SHOPNAME;
			_AUDITTASKS.BUSINESSTYPE = audittasksModel.BUSINESSTYPE;
            _AUDITTASKS.BUSINESSTYPE_NAME = audittasksModel.BUSINESSTYPE_NAME;
            _AUDITTASKS.AUDITTASKS_STARTDATE = audittasksModel.AUDITTASKS_STARTDATE;
			_AUDITTASKS.AUDITTASKS_ENDDATE = audittasksModel.AUDITTASKS_ENDDATE;
			_AUDITTASKS.AUDITTASKS_DURATION = audittasksModel.AUDITTASKS_DURATION;
			_AUDITTASKS.AUDITTASKS_COUNT = audittasksModel.AUDITTASKS_COUNT;
			_AUDITTASKS.AUDITTASKS_INTERVAL = audittasksModel.AUDITTASKS_INTERVAL;
			_AUDITTASKS.AUDITTASKS_TYPE = audittasksModel.AUDITTASKS_TYPE;
			_AUDITTASKS.AUDITTASKS_FIRSTTIME = audittasksModel.AUDITTASKS_FIRSTTIME;
			_AUDITTASKS.AUDITTASKS_SECONDTIME = audittasksModel.AUDITTASKS_SECONDTIME;
			_AUDITTASKS.AUDITTASKS_THIRDTIME = audittasksModel.AUDITTASKS_THIRDTIME;
			_AUDITTASKS.AUDITTASKS_ISVALID = audittasksModel.AUDITTASKS_ISVALID;
			_AUDITTASKS.OPERATE_DATE = audittasksModel.OPERATE_DATE;
			_AUDITTASKS.STAFF_ID = audittasksModel.STAFF_ID;
			_AUDITTASKS.STAFF_NAME = audittasksModel.STAFF_NAME;
			_AUDITTASKS.AUDITTASKS_DESC = audittasksModel.AUDITTASKS_DESC;
		}
		/// <summary>
		/// 删除巡检信息（置为无效）
		/// </summary>
		public static bool DeleteAUDITTASKS(Transaction transaction, int? AUDITTASKSId)
		{
			// Returns false for a null ID or a missing row. Otherwise it returns the result of
			// Update.
			bool isOpr = false;
			if (AUDITTASKSId.HasValue)
			{
				SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS _AUDITTASKS = new SuperMap.RealEstate.HighWay.SellData.Business.AUDITTASKS(transaction);
				_AUDITTASKS.AUDITTASKS_ID = AUDITTASKSId;
				if (_AUDITTASKS.Select())
				{
					// The row stays in the table with AUDITTASKS_ISVALID set to 0. List queries
					// return it unless the search parameters filter on that field.
					_AUDITTASKS.AUDITTASKS_ISVALID = 0;
					isOpr = _AUDITTASKS.Update();
				}
			}
			return isOpr;
		}
	}
}
