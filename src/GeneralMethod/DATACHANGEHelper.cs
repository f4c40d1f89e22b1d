/*
 * Lists, maps, saves and deletes data-change records, converting between the DATACHANGE business
 * object and DATACHANGEModel. The list query sends a SQL WHERE clause built from the search
 * parameters to the database, then applies an optional keyword filter and sort to the loaded
 * DataTable in memory, counts the rows, pages them and maps each row. Saving selects by ID first.
 * Unlike the catalogue helper, it reports false instead of inserting when the given ID has no row.
 */
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using System.Data.SqlClient;
namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Every method is static and builds its DATACHANGE object on the Transaction passed in.
    /// </summary>
    public class DATACHANGEHelper
    {
        /// <summary>
        /// 分页获取数据表数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<DATACHANGEModel> GetDATACHANGEList(Transaction transaction, ref int TotalCount, SearchModel<DATACHANGEModel> searchModel)
        {
            // Returns one page of models and sets TotalCount to the number of matching rows
            // counted before paging.
            List<DATACHANGEModel> result = new List<DATACHANGEModel>();
            string whereSQL = "";
            string keyWordstr = "";//关键字查询字段
            if (searchModel.SearchParameter != null)
            {
                // The WHERE prefix is added only for a non-empty condition; with no parameters at
                // all, the whole table is loaded.
                whereSQL = OperationDataHelper<DATACHANGEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,"");
                if (whereSQL != "")
                {
                    whereSQL = "WHERE " + whereSQL;
                }
            }
            DATACHANGE _datachange = new DATACHANGE(transaction);
            DataTable dt = _datachange.FillDataTable(whereSQL);

            //判断关键字查询是否为空----->>关键字多字段查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // For Key "TABLE_NAME,OWNER_NAME" and Value "x", the filter becomes "TABLE_NAME
                // like '%x%' or OWNER_NAME like '%x%'". Quotes in Value are doubled, and a null
                // Value becomes "%%".
                string[] kwd = searchModel.keyWord.Key.Split(',');
                foreach (string s in kwd)
                {
                    keyWordstr += (keyWordstr == "" ? "" : " or ") + s + " like '%" + ("" + searchModel.keyWord.Value).Replace("'", "''") + "%'";
                }
            }
            if (keyWordstr != "")
            {
                dt.DefaultView.RowFilter = keyWordstr;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // Copying the view into a new table fixes the filter and sort in place before counting
            // and paging.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging comes after the count, so TotalCount covers all pages.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                DATACHANGEModel datachangeModel = new DATACHANGEModel();
                BindDataRowToModel(dr, datachangeModel);
                result.Add(datachangeModel);
            }
            return result;
        }

        /// <summary>
        /// 绑定DataRow到Model
        /// </summary>
        /// <param name="drDATACHANGE"></param>
        /// <param name="datachangeModel"></param>
        public static void BindDataRowToModel(DataRow drDATACHANGE, DATACHANGEModel datachangeModel)
        {
            // DBNull cells produce "" and are skipped here, so the nullable model properties stay
            // at their defaults.
            if (drDATACHANGE["DATACHANGE_ID"].ToString() != "")
            {
                datachangeModel.DATACHANGE_ID = drDATACHANGE["DATACHANGE_ID"].TryParseToInt();
            }
            if (drDATACHANGE["TABLE_ID"].ToString() != "")
            {
                datachangeModel.TABLE_ID = drDATACHANGE["TABLE_ID"].TryParseToInt();
            }
            // String columns are copied as they are; a DBNull becomes "".
            datachangeModel.TABLE_NAME = drDATACHANGE["TABLE_NAME"].ToString();
            datachangeModel.OWNER_NAME = drDATACHANGE["OWNER_NAME"].ToString();
            if (drDATACHANGE["STAFF_ID"].ToString() != "")
            {
                datachangeModel.STAFF_ID = drDATACHANGE["STAFF_ID"].TryParseToInt();
            }
            datachangeModel.STAFF_NAME = drDATACHANGE["STAFF_NAME"].ToString();
            if (drDATACHANGE["OPERATE_DATE"].ToString() != "")
            {
                datachangeModel.OPERATE_DATE = drDATACHANGE["OPERATE_DATE"].TryParseToDateTime();
            }
            datachangeModel.OPERATE_DESC = drDATACHANGE["OPERATE_DESC"].ToString();

        }

        /// <summary>
        /// 根据ID获取数据表详情数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="DATACHANGEId"></param>
        /// <returns></returns>
        public static DATACHANGEModel GetDATACHANGEDetail(Transaction transaction, int DATACHANGEId)
        {
            // The method returns an empty model, not null, when no row has this ID.
            DATACHANGEModel datachangeModel = new DATACHANGEModel();
            DATACHANGE _DATACHANGE = new DATACHANGE(transaction);
            _DATACHANGE.DATACHANGE_ID = DATACHANGEId;
            if (_DATACHANGE.Select())
            {
                // The key is copied explicitly because SynchroModelToObject leaves DATACHANGE_ID
                // out.
                datachangeModel.DATACHANGE_ID = _DATACHANGE.DATACHANGE_ID;
                datachangeModel.TABLE_ID = _DATACHANGE.TABLE_ID;
                datachangeModel.TABLE_NAME = _DATACHANGE.TABLE_NAME;
                datachangeModel.OWNER_NAME = _DATACHANGE.OWNER_NAME;
                datachangeModel.STAFF_ID = _DATACHANGE.STAFF_ID;
                datachangeModel.STAFF_NAME = _DATACHANGE.STAFF_NAME;
                datachangeModel.OPERATE_DATE = _DATACHANGE.OPERATE_DATE;
                datachangeModel.OPERATE_DESC = _DATACHANGE.OPERATE_DESC;
            }
            return datachangeModel;
        }

        /// <summary>
        /// 保存数据表数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="datachangeModel"></param>
        /// <returns></returns>
        public static bool SynchroDATACHANGE(Transaction transaction, DATACHANGEModel datachangeModel)
        {
            bool result = true;
            DATACHANGE _DATACHANGE = new DATACHANGE(transaction);
            // With an ID, only an existing row is updated; a missing row makes the result false
            // and nothing is written. Without an ID, a new row is inserted.
            if (datachangeModel.DATACHANGE_ID.HasValue)
            {
                _DATACHANGE.DATACHANGE_ID = datachangeModel.DATACHANGE_ID;
                if (_DATACHANGE.Select())
                {
                    SynchroModelToObject(_DATACHANGE, datachangeModel);
                    _DATACHANGE.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // The insert path sets no DATACHANGE_ID before Insert.
                SynchroModelToObject(_DATACHANGE, datachangeModel);
                _DATACHANGE.Insert();
            }
            return result;
        }

        /// <summary>
        /// 把datachange的Model数据写入DATACHANGE业务对象
        /// </summary>
        /// <param name="_DATACHANGE"></param>
        /// <param name="datachangeModel"></param>
        public static void SynchroModelToObject(DATACHANGE _DATACHANGE, DATACHANGEModel datachangeModel)
        {
            // DATACHANGE_ID is not copied here; the update path has already set it from the model
            // before Select.
            _DATACHANGE.TABLE_ID = datachangeModel.TABLE_ID;
            _DATACHANGE.TABLE_NAME = datachangeModel.TABLE_NAME;
            _DATACHANGE.OWNER_NAME = datachangeModel.OWNER_NAME;
            _DATACHANGE.STAFF_ID = datachangeModel.STAFF_ID;
            _DATACHANGE.STAFF_NAME = datachangeModel.STAFF_NAME;
            _DATACHANGE.OPERATE_DATE = datachangeModel.OPERATE_DATE;
            _DATACHANGE.OPERATE_DESC = datachangeModel.OPERATE_DESC;
        }

        /// <summary>
        /// 根据ID删除数据表数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="DATACHANGEId"></param>
        /// <returns></returns>
        public static bool DeleteDATACHANGE(Transaction transaction, int? DATACHANGEId)
        {
            // The method returns true for a null ID and for an ID with no row as well as after a
            // delete, so the result cannot tell these cases apart.
            bool result = true;
            if (DATACHANGEId.HasValue)
            {
                DATACHANGE _DATACHANGE = new DATACHANGE(transaction);
                _DATACHANGE.DATACHANGE_ID = DATACHANGEId;
                // The row is selected first, so Delete runs only when it was found.
                if (_DATACHANGE.Select())
                {
                    _DATACHANGE.Delete();
                }
            }
            return result;
        }

    }
}
