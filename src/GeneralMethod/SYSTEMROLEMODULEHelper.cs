/*
 * Reads, saves and deletes role-to-module link records through the SYSTEMROLEMODULE data object,
 * and converts between that object and SYSTEMROLEMODULEModel. The list method loads the rows that
 * match a SQL condition, then filters, sorts and pages them in memory. The detail, save and delete
 * methods each find one row by its id with Select before they act on it. Saving inserts when the
 * model has no id and updates otherwise; SynchroModelToObject copies the editable fields on both
 * paths.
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
    public class SYSTEMROLEMODULEHelper
    {
        #region "SYSTEMROLEMODULE 增删改查"
        /// <summary>
        /// 获取SYSTEMROLEMODULE列表
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="TotalCount">数据总量</param>
        /// <param name="searchModel">搜索实体对象</param>
        /// <returns></returns>
        public static List<SYSTEMROLEMODULEModel> GetSYSTEMROLEMODULEList(Transaction transaction, ref int TotalCount, SearchModel<SYSTEMROLEMODULEModel> searchModel)
        {
            List<SYSTEMROLEMODULEModel> myModel = new List<SYSTEMROLEMODULEModel>();
            //变量
            string strWhere = "";
            string likeWhere = "";

            //查询字段
            if (searchModel.SearchParameter != null)
            {
                //获取数据库检索条件
                strWhere = OperationDataHelper<SYSTEMROLEMODULEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // GetWhereSQL can return an empty string. WHERE is added only when a condition
                // follows, so FillDataTable gets either "" for all rows or a complete clause.
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }
            //从数据库获取数据放到源数据
            DataTable _sourceData = new SYSTEMROLEMODULE(transaction).FillDataTable(strWhere);

            //匹配查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] Keys = searchModel.keyWord.Key.Split(',');
                foreach (string Key in Keys)
                {
                    // Each comma-separated column name in Key gets its own LIKE test against the
                    // same value, and the tests are joined with "or". Single quotes in the value
                    // are doubled for DataView filter syntax, so Key "A,B" with Value "x'y" gives
                    // "A like '%x''y%' or B like '%x''y%'".
                    likeWhere += (likeWhere == "" ? "" : " or ") + Key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            // The keyword filter and the sort act on rows already selected by strWhere. ToTable
            // copies the filtered, sorted view, and TotalCount is read from that copy before
            // paging, so it counts every match and not just the returned page.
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
                SYSTEMROLEMODULEModel tempModel = new SYSTEMROLEMODULEModel();
				tempModel.SYSTEMROLEMODULE_ID = TypeParseExtenions.TryParseToInt(dr["SYSTEMROLEMODULE_ID"]);
				tempModel.SYSTEMROLE_ID = TypeParseExtenions.TryParseToInt(dr["SYSTEMROLE_ID"]);
				tempModel.SYSTEMMODULE_ID = TypeParseExtenions.TryParseToInt(dr["SYSTEMMODULE_ID"]);
				tempModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(dr["OPERATE_DATE"]);
                myModel.Add(tempModel);
            }
            return myModel;
        }

        /// <summary>
        /// 获取SYSTEMROLEMODULE详情
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="SYSTEMROLEMODULEId">SYSTEMROLEMODULEId</param>
        /// <returns></returns>
        public static SYSTEMROLEMODULEModel GetSYSTEMROLEMODULEDetail(Transaction transaction, int SYSTEMROLEMODULEId)
        {
            // If Select finds no row, this blank model is returned as it is and not null, so a
            // missing id gives a model whose fields were never set.
            SYSTEMROLEMODULEModel tempModel = new SYSTEMROLEMODULEModel();
            SYSTEMROLEMODULE _SYSTEMROLEMODULE = new SYSTEMROLEMODULE(transaction);
            _SYSTEMROLEMODULE.SYSTEMROLEMODULE_ID = SYSTEMROLEMODULEId;
            if (_SYSTEMROLEMODULE.Select())
            {
				tempModel.SYSTEMROLEMODULE_ID = _SYSTEMROLEMODULE.SYSTEMROLEMODULE_ID;
				tempModel.SYSTEMROLE_ID = _SYSTEMROLEMODULE.SYSTEMROLE_ID;
				tempModel.SYSTEMMODULE_ID = _SYSTEMROLEMODULE.SYSTEMMODULE_ID;
				tempModel.OPERATE_DATE = _SYSTEMROLEMODULE.OPERATE_DATE;
            }
            return tempModel;
        }

        /// <summary>
        /// 增改删除SYSTEMROLEMODULE, 还有数据操作日志
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="systemrolemoduleModel">systemrolemoduleModel</param>
        /// <returns></returns>
        public static bool SynchroSYSTEMROLEMODULE(Transaction transaction, SYSTEMROLEMODULEModel systemrolemoduleModel)
        {
            bool result = true;
            SYSTEMROLEMODULE _SYSTEMROLEMODULE = new SYSTEMROLEMODULE(transaction);

            // An id marks the call as an update only. If no row has that id, nothing is written
            // and false is returned, with no insert.
            if (systemrolemoduleModel.SYSTEMROLEMODULE_ID != null)
            {
				//赋值更改
				_SYSTEMROLEMODULE.SYSTEMROLEMODULE_ID = systemrolemoduleModel.SYSTEMROLEMODULE_ID;
                if (_SYSTEMROLEMODULE.Select())
                {
                    // Select loads the stored row first; SynchroModelToObject then overwrites the
                    // editable fields, and Update writes them back.
                    SynchroModelToObject(_SYSTEMROLEMODULE, systemrolemoduleModel);
                    _SYSTEMROLEMODULE.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // SynchroModelToObject never sets SYSTEMROLEMODULE_ID, so the inserted row's id is
                // not taken from the model.
                SynchroModelToObject(_SYSTEMROLEMODULE, systemrolemoduleModel);
                _SYSTEMROLEMODULE.Insert();
            }
            return result;
        }

        /// <summary>
        /// 把模型数据转移到对象上
        /// </summary>
        /// <param name="_SYSTEMROLEMODULE">把模型数据转移到对象上</param>
        /// <param name="systemrolemoduleModel">systemrolemoduleModel</param>
        public static void SynchroModelToObject(SYSTEMROLEMODULE _SYSTEMROLEMODULE, SYSTEMROLEMODULEModel systemrolemoduleModel)
        {
			// The id is set by the caller before Select, not here.
			_SYSTEMROLEMODULE.SYSTEMROLE_ID = systemrolemoduleModel.SYSTEMROLE_ID;
			_SYSTEMROLEMODULE.SYSTEMMODULE_ID = systemrolemoduleModel.SYSTEMMODULE_ID;
            
			// A null OPERATE_DATE is replaced with the local current time, so every saved row has
			// a timestamp.
			if (systemrolemoduleModel.OPERATE_DATE == null)
			{
				_SYSTEMROLEMODULE.OPERATE_DATE = DateTime.Now;
			}
			else
			{
				_SYSTEMROLEMODULE.OPERATE_DATE = systemrolemoduleModel.OPERATE_DATE;
			}
        }


		/// <summary>
        /// 删除SYSTEMROLEMODULE, 还有数据操作日志
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="SYSTEMROLEMODULEId">SYSTEMROLEMODULEId</param>
        /// <returns></returns>
        public static bool DeleteSYSTEMROLEMODULE(Transaction transaction, int? SYSTEMROLEMODULEId)
        {
            // The result stays true on every path: a null id, no matching row, or a deleted row.
            bool result = true;
            if (SYSTEMROLEMODULEId != null)
            {
				//赋值更改
				SYSTEMROLEMODULE _SYSTEMROLEMODULE = new SYSTEMROLEMODULE(transaction);
				_SYSTEMROLEMODULE.SYSTEMROLEMODULE_ID = SYSTEMROLEMODULEId;

                if (_SYSTEMROLEMODULE.Select())
                {
                    // The row itself is removed.
                    _SYSTEMROLEMODULE.Delete();
                }
            }

            return result;
        }

		#endregion
    }
}
