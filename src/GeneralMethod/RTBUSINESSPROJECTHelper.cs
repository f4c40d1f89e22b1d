/*
 * Maps rows of the RTBUSINESSPROJECT storage entity, which pairs a REGISTERCOMPACT_ID with a
 * BUSINESSPROJECT_ID, to and from RTBUSINESSPROJECTModel inside a Transaction supplied by the
 * caller. Reads use FillDataTable for paged lists, or Select on a single key for details. Writes
 * first load the row by key, copy the model fields onto it with SynchroModelToObject, then call
 * Update, or Insert when the model has no key. Delete removes the row outright after a successful
 * Select. Every entity instance is created on the passed transaction, so commit and rollback stay
 * with the caller.
 */
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.References;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace AlsaRen.Common.GeneralMethod
{
	public class RTBUSINESSPROJECTHelper
	{
		
        
		/// <summary>
		/// Loads every row and sorts the whole table by SortStr. It records the count and only then
		/// cuts out one page, so TotalCount counts matches across all pages rather than the rows
		/// returned. Each ID column is read as text and parsed to int.
		/// </summary>
		public static List<RTBUSINESSPROJECTModel> GetRTBUSINESSPROJECTList(Transaction transaction, ref int TotalCount, int PageIndex = 1, int PageSize = 10, string SortStr = "")
		{
			List<RTBUSINESSPROJECTModel> rtbusinessprojectModels = new List<RTBUSINESSPROJECTModel>(); 
			string whereStr = "";
			string filterStr = "";

			DataTable dtResult = new SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT(transaction).FillDataTable(whereStr);
			//进行过滤
			if (filterStr != "")
			{
				dtResult.DefaultView.RowFilter = filterStr;
			}

			dtResult.DefaultView.Sort = SortStr;//排序
			dtResult = dtResult.DefaultView.ToTable();//返回dataview中的行的新MyDataTable
			TotalCount = dtResult.Rows.Count;//总记录数

            dtResult = CommonHelper.GetDataTableWithPageSize(dtResult, PageSize, PageIndex);

			//赋值，构建返回的目标集合
			foreach (DataRow dr in dtResult.Rows)
			{
				RTBUSINESSPROJECTModel rtbusinessprojectModel =  new RTBUSINESSPROJECTModel();
				rtbusinessprojectModel.RTBUSINESSPROJECT_ID = dr["RTBUSINESSPROJECT_ID"].ToString().TryParseToInt();
				rtbusinessprojectModel.REGISTERCOMPACT_ID = dr["REGISTERCOMPACT_ID"].ToString().TryParseToInt();
				rtbusinessprojectModel.BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].ToString().TryParseToInt();
                rtbusinessprojectModels.Add(rtbusinessprojectModel);
			}

			return rtbusinessprojectModels;
		}
		
        
		/// <summary>
		/// Returns a new, empty model rather than null when no row matches the id, so callers must
		/// check RTBUSINESSPROJECT_ID to tell a miss from a hit.
		/// </summary>
		public static RTBUSINESSPROJECTModel GetRTBUSINESSPROJECTDetail(Transaction transaction, int RTBUSINESSPROJECTId)
		{
            RTBUSINESSPROJECTModel rtbusinessprojectModel = new RTBUSINESSPROJECTModel();
            SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT _RTBUSINESSPROJECT = new SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT(transaction);
            _RTBUSINESSPROJECT.RTBUSINESSPROJECT_ID = RTBUSINESSPROJECTId;

            if (_RTBUSINESSPROJECT.Select())
            {
                rtbusinessprojectModel.RTBUSINESSPROJECT_ID = _RTBUSINESSPROJECT.RTBUSINESSPROJECT_ID;
                rtbusinessprojectModel.REGISTERCOMPACT_ID = _RTBUSINESSPROJECT.REGISTERCOMPACT_ID;
                rtbusinessprojectModel.BUSINESSPROJECT_ID = _RTBUSINESSPROJECT.BUSINESSPROJECT_ID;
            }
			
			return rtbusinessprojectModel;
		}
		
        
		/// <summary>
		/// A null key means insert. A key with no matching row returns false and writes nothing. A
		/// true result only shows which path was taken, not whether Update or Insert succeeded.
		/// </summary>
		public static bool SynchroRTBUSINESSPROJECT(Transaction transaction, RTBUSINESSPROJECTModel rtbusinessprojectModel)
		{
			bool blSuccess = true;

            SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT _RTBUSINESSPROJECT = new SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT(transaction);
            
            if (rtbusinessprojectModel.RTBUSINESSPROJECT_ID != null)
			{
                _RTBUSINESSPROJECT.RTBUSINESSPROJECT_ID = rtbusinessprojectModel.RTBUSINESSPROJECT_ID;
                if (_RTBUSINESSPROJECT.Select())
				{
                    SynchroModelToObject(_RTBUSINESSPROJECT, rtbusinessprojectModel);
					_RTBUSINESSPROJECT.Update();
				}
				else
				{
					blSuccess = false;
				}
			}
			else
			{
                SynchroModelToObject(_RTBUSINESSPROJECT, rtbusinessprojectModel);
				_RTBUSINESSPROJECT.Insert();
			}

			return blSuccess;
		}
        
        
		/// <summary>
		/// Copies only the two foreign keys and leaves the primary key alone, so an update cannot
		/// move the row to another id.
		/// </summary>
		public static void SynchroModelToObject(SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT _RTBUSINESSPROJECT, RTBUSINESSPROJECTModel rtbusinessprojectModel)
		{
			_RTBUSINESSPROJECT.REGISTERCOMPACT_ID = rtbusinessprojectModel.REGISTERCOMPACT_ID;
			_RTBUSINESSPROJECT.BUSINESSPROJECT_ID = rtbusinessprojectModel.BUSINESSPROJECT_ID;
		}

		
        
		/// <summary>
		/// Hard delete. Returns true only when the id is non-null and Select found the row; a null
		/// id or a miss returns false without touching storage.
		/// </summary>
		public static bool DeleteRTBUSINESSPROJECT(Transaction transaction, int? RTBUSINESSPROJECTId)
		{
			bool blSuccess = false;

			if (RTBUSINESSPROJECTId != null)
			{
                SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT _RTBUSINESSPROJECT = new SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT(transaction);
                _RTBUSINESSPROJECT.RTBUSINESSPROJECT_ID = RTBUSINESSPROJECTId;
                if (_RTBUSINESSPROJECT.Select())
				{
					_RTBUSINESSPROJECT.Delete();
					blSuccess = true;
				}
			}

			return blSuccess;
		}
	}
}
