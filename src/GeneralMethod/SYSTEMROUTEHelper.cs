/*
 * Reads, saves and retires route records, which hold a menu, module, name, URL, icon, level,
 * status and staff, through the SYSTEMROUTE data object. Listing applies a SQL condition, then an
 * in-memory keyword filter, a sort and paging. The detail, save and delete methods find a row by
 * id with Select. Saving inserts when there is no id and updates otherwise, through
 * SynchroModelToObject, which also fills in defaults for status and time. Deleting keeps the row
 * and only sets its status to 0.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public class SYSTEMROUTEHelper
    {
        #region "SYSTEMROUTE 增删改查"
        /// <summary>
        /// 获取SYSTEMROUTE列表
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="TotalCount">数据总量</param>
        /// <param name="searchModel">搜索实体对象</param>
        /// <returns></returns>
        public static List<SYSTEMROUTEModel> GetSYSTEMROUTEList(Transaction transaction, ref int TotalCount, SearchModel<SYSTEMROUTEModel> searchModel)
        {
            List<SYSTEMROUTEModel> myModel = new List<SYSTEMROUTEModel>();
            //变量
            string strWhere = "";
            string likeWhere = "";

            //查询字段
            if (searchModel.SearchParameter != null)
            {
                //获取数据库检索条件
                strWhere = OperationDataHelper<SYSTEMROUTEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // WHERE is added only when GetWhereSQL returned a condition; an empty string makes
                // FillDataTable load every row.
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }
            //从数据库获取数据放到源数据
            DataTable _sourceData = new SYSTEMROUTE(transaction).FillDataTable(strWhere);

            //匹配查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] Keys = searchModel.keyWord.Key.Split(',');
                foreach (string Key in Keys)
                {
                    // Each comma-separated column in Key gets a LIKE test on the same
                    // quote-escaped value, joined with "or". For example, Key
                    // "SYSTEMROUTE_NAME,SYSTEMROUTE_URL" with Value "menu" gives "SYSTEMROUTE_NAME
                    // like '%menu%' or SYSTEMROUTE_URL like '%menu%'".
                    likeWhere += (likeWhere == "" ? "" : " or ") + Key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            // The filter and sort work in memory on rows already limited by strWhere. TotalCount
            // is taken after ToTable but before paging, so it counts all matching rows.
            if (likeWhere != "")
            {
                _sourceData.DefaultView.RowFilter = likeWhere;
            }

            //排序查询
            _sourceData.DefaultView.Sort = searchModel.SortStr;

            //过滤得到dataTable
            _sourceData = _sourceData.DefaultView.ToTable();

            //设置总数量
            TotalCount = _sourceData.Rows.Count;

            //根据规格进行查询
            _sourceData = CommonHelper.GetDataTableWithPageSize(_sourceData, searchModel.PageSize, searchModel.PageIndex);

            //给每个数据进行赋值
            foreach (DataRow dr in _sourceData.Rows)
            {
                SYSTEMROUTEModel tempModel = new SYSTEMROUTEModel();
				tempModel.SYSTEMROUTE_ID = TypeParseExtenions.TryParseToInt(dr["SYSTEMROUTE_ID"]);
				tempModel.SYSTEMMENU_ID = TypeParseExtenions.TryParseToInt(dr["SYSTEMMENU_ID"]);
				tempModel.SYSTEMMODULE_ID = TypeParseExtenions.TryParseToInt(dr["SYSTEMMODULE_ID"]);
				// ToString turns a DBNull column into an empty string, so text fields come back as
				// "" and not null.
				tempModel.SYSTEMROUTE_NAME = dr["SYSTEMROUTE_NAME"].ToString();
				tempModel.SYSTEMROUTE_INDEX = TypeParseExtenions.TryParseToInt(dr["SYSTEMROUTE_INDEX"]);
				// The parsed integer is cast down to short for the level here and for the status
				// below.
				tempModel.SYSTEMROUTE_LEVEL = (short)TypeParseExtenions.TryParseToInt(dr["SYSTEMROUTE_LEVEL"]);
				tempModel.SYSTEMROUTE_URL = dr["SYSTEMROUTE_URL"].ToString();
				tempModel.SYSTEMROUTE_ICO = dr["SYSTEMROUTE_ICO"].ToString();
				tempModel.SYSTEMROUTE_STATUS = (short)TypeParseExtenions.TryParseToInt(dr["SYSTEMROUTE_STATUS"]);
				tempModel.STAFF_ID = TypeParseExtenions.TryParseToInt(dr["STAFF_ID"]);
				tempModel.STAFF_NAME = dr["STAFF_NAME"].ToString();
				tempModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(dr["OPERATE_DATE"]);
				tempModel.SYSTEMROUTE_DESC = dr["SYSTEMROUTE_DESC"].ToString();
                myModel.Add(tempModel);
            }
            return myModel;
        }

        /// <summary>
        /// 获取SYSTEMROUTE详情
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="SYSTEMROUTEId">SYSTEMROUTEId</param>
        /// <returns></returns>
        public static SYSTEMROUTEModel GetSYSTEMROUTEDetail(Transaction transaction, int SYSTEMROUTEId)
        {
            // When Select finds no row, this model is returned with none of its fields set, not as
            // null.
            SYSTEMROUTEModel tempModel = new SYSTEMROUTEModel();
            SYSTEMROUTE _SYSTEMROUTE = new SYSTEMROUTE(transaction);
            _SYSTEMROUTE.SYSTEMROUTE_ID = SYSTEMROUTEId;
            if (_SYSTEMROUTE.Select())
            {
				tempModel.SYSTEMROUTE_ID = _SYSTEMROUTE.SYSTEMROUTE_ID;
				tempModel.SYSTEMMENU_ID = _SYSTEMROUTE.SYSTEMMENU_ID;
				tempModel.SYSTEMMODULE_ID = _SYSTEMROUTE.SYSTEMMODULE_ID;
				tempModel.SYSTEMROUTE_NAME = _SYSTEMROUTE.SYSTEMROUTE_NAME;
				tempModel.SYSTEMROUTE_INDEX = _SYSTEMROUTE.SYSTEMROUTE_INDEX;
				tempModel.SYSTEMROUTE_LEVEL = _SYSTEMROUTE.SYSTEMROUTE_LEVEL;
				tempModel.SYSTEMROUTE_URL = _SYSTEMROUTE.SYSTEMROUTE_URL;
				tempModel.SYSTEMROUTE_ICO = _SYSTEMROUTE.SYSTEMROUTE_ICO;
				tempModel.SYSTEMROUTE_STATUS = _SYSTEMROUTE.SYSTEMROUTE_STATUS;
				tempModel.STAFF_ID = _SYSTEMROUTE.STAFF_ID;
				tempModel.STAFF_NAME = _SYSTEMROUTE.STAFF_NAME;
				tempModel.OPERATE_DATE = _SYSTEMROUTE.OPERATE_DATE;
				tempModel.SYSTEMROUTE_DESC = _SYSTEMROUTE.SYSTEMROUTE_DESC;
            }
            return tempModel;
        }

        #region "保存SYSTEMROUTE部分数据"
        /// <summary>
        /// 增改删除SYSTEMROUTE, 还有数据操作日志
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="systemrouteModel">systemrouteModel</param>
        /// <returns></returns>
        public static bool SynchroSYSTEMROUTE(Transaction transaction, SYSTEMROUTEModel systemrouteModel)
        {
            bool result = true;
            SYSTEMROUTE _SYSTEMROUTE = new SYSTEMROUTE(transaction);

            // With an id this is an update only. A missing row returns false and nothing is
            // inserted.
            if (systemrouteModel.SYSTEMROUTE_ID != null)
            {
				//赋值更改
				_SYSTEMROUTE.SYSTEMROUTE_ID = systemrouteModel.SYSTEMROUTE_ID;
                if (_SYSTEMROUTE.Select())
                {
                    // Select loads the stored row first, then the model's fields overwrite it
                    // before Update.
                    SynchroModelToObject(_SYSTEMROUTE, systemrouteModel);
                    _SYSTEMROUTE.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // With no id, a new row is inserted; the id is not copied from the model.
                SynchroModelToObject(_SYSTEMROUTE, systemrouteModel);
                _SYSTEMROUTE.Insert();
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 把模型数据转移到对象上
        /// </summary>
        /// <param name="_SYSTEMROUTE">把模型数据转移到对象上</param>
        /// <param name="systemrouteModel">systemrouteModel</param>
        public static void SynchroModelToObject(SYSTEMROUTE _SYSTEMROUTE, SYSTEMROUTEModel systemrouteModel)
        {
			_SYSTEMROUTE.SYSTEMMENU_ID = systemrouteModel.SYSTEMMENU_ID;
			_SYSTEMROUTE.SYSTEMMODULE_ID = systemrouteModel.SYSTEMMODULE_ID;
			_SYSTEMROUTE.SYSTEMROUTE_NAME = systemrouteModel.SYSTEMROUTE_NAME;
			_SYSTEMROUTE.SYSTEMROUTE_INDEX = systemrouteModel.SYSTEMROUTE_INDEX;
			_SYSTEMROUTE.SYSTEMROUTE_LEVEL = systemrouteModel.SYSTEMROUTE_LEVEL;
			_SYSTEMROUTE.SYSTEMROUTE_URL = systemrouteModel.SYSTEMROUTE_URL;
			_SYSTEMROUTE.SYSTEMROUTE_ICO = systemrouteModel.SYSTEMROUTE_ICO;
            
			// A null status is saved as 1. DeleteSYSTEMROUTE sets it to 0, so a route saved
			// without a status is stored with 1.
			if (systemrouteModel.SYSTEMROUTE_STATUS == null)
			{
				_SYSTEMROUTE.SYSTEMROUTE_STATUS = 1;
			}
			else
			{
				_SYSTEMROUTE.SYSTEMROUTE_STATUS = systemrouteModel.SYSTEMROUTE_STATUS;
			}
			_SYSTEMROUTE.STAFF_ID = systemrouteModel.STAFF_ID;
			_SYSTEMROUTE.STAFF_NAME = systemrouteModel.STAFF_NAME;
            
			// A null OPERATE_DATE is replaced with the local current time.
			if (systemrouteModel.OPERATE_DATE == null)
			{
				_SYSTEMROUTE.OPERATE_DATE = DateTime.Now;
			}
			else
			{
				_SYSTEMROUTE.OPERATE_DATE = systemrouteModel.OPERATE_DATE;
			}
			_SYSTEMROUTE.SYSTEMROUTE_DESC = systemrouteModel.SYSTEMROUTE_DESC;
        }


		#region "保存SYSTEMROUTE部分数据"
		/// <summary>
        /// 删除SYSTEMROUTE, 还有数据操作日志
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="SYSTEMROUTEId">SYSTEMROUTEId</param>
        /// <returns></returns>
        public static bool DeleteSYSTEMROUTE(Transaction transaction, int? SYSTEMROUTEId)
        {
            // The result starts false, so a null id or an id with no row gives false; otherwise it
            // is whatever Update returns.
            bool result = false;
            if (SYSTEMROUTEId != null)
            {
				//赋值更改
				SYSTEMROUTE _SYSTEMROUTE = new SYSTEMROUTE(transaction);
				_SYSTEMROUTE.SYSTEMROUTE_ID = SYSTEMROUTEId;

                if (_SYSTEMROUTE.Select())
                {
                    // This is a soft delete: the row stays and only its status becomes 0.
                    // GetSYSTEMROUTEList still returns it unless the search filters on status.
                    _SYSTEMROUTE.SYSTEMROUTE_STATUS = 0;
                    result = _SYSTEMROUTE.Update();
                }
            }

            return result;
        }
		#endregion
		#endregion
    }
}
