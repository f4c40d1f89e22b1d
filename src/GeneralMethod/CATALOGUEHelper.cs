/*
 * Reads, maps, saves and deletes catalogue records by moving data between the CATALOGUE business
 * object and CATALOGUEModel. The list query filters in two stages: a SQL WHERE clause built from
 * the search parameters is sent to the database, and then an optional keyword filter and a sort
 * are applied to the returned DataTable in memory. After that the table is paged, and each row on
 * the page is mapped by BindDataRowToModel. The save path runs the other way. It selects by ID to
 * choose between update and insert, and in both cases copies the model into the object through
 * SynchroModelToObject.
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
    /// Every member is static and builds its CATALOGUE object on the caller's Transaction instead
    /// of opening a connection of its own.
    /// </summary>
    public class CATALOGUEHelper
    {
        /// <summary>
        /// 分页获取菜单数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<CATALOGUEModel> GetCATALOGUEList(Transaction transaction, ref int TotalCount, SearchModel<CATALOGUEModel> searchModel)
        {
            // Returns one page of models. TotalCount receives the number of rows that matched the
            // filters before paging, so a caller can work out the page count.
            List<CATALOGUEModel> result = new List<CATALOGUEModel>();
            string whereSQL = "";
            string keyWordstr = "";//关键字查询字段
            // With no search parameters whereSQL stays empty, so FillDataTable is given "" and the
            // whole table is loaded.
            if (searchModel.SearchParameter != null)
            {
                whereSQL = OperationDataHelper<CATALOGUEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,"");
                // The WHERE keyword is added only when GetWhereSQL produced a condition, so an
                // empty condition never becomes a bare "WHERE ".
                if (whereSQL != "")
                {
                    whereSQL = "WHERE " + whereSQL;
                }
            }
            CATALOGUE _catalogue = new CATALOGUE(transaction);
            // Everything below works on this in-memory table; the keyword filter and the sort
            // never reach the database.
            DataTable dt = _catalogue.FillDataTable(whereSQL);

            //判断关键字查询是否为空----->>关键字多字段查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names and Value the search text. For Key
                // "CATALOGUE_NAME,CATALOGUE_URL" and Value "a'b" the loop builds "CATALOGUE_NAME
                // like '%a''b%' or CATALOGUE_URL like '%a''b%'".
                string[] kwd = searchModel.keyWord.Key.Split(',');
                foreach (string s in kwd)
                {
                    // Single quotes are doubled so the text stays inside the filter string's
                    // quotes, and prefixing "" turns a null Value into an empty pattern "%%".
                    keyWordstr += (keyWordstr == "" ? "" : " or ") + s + " like '%" + ("" + searchModel.keyWord.Value).Replace("'", "''") + "%'";
                }
            }
            if (keyWordstr != "")
            {
                // The RowFilter is set only when some keyword clause was built, so an empty
                // keyword leaves every loaded row in the view.
                dt.DefaultView.RowFilter = keyWordstr;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the count and the
            // paging below see only matching rows in sorted order.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging runs after the count has been taken, which is why TotalCount can be larger
            // than the number of models returned.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                CATALOGUEModel catalogueModel = new CATALOGUEModel();
                BindDataRowToModel(dr, catalogueModel);
                result.Add(catalogueModel);
            }
            return result;
        }

        /// <summary>
        /// 绑定DataRow到Model
        /// </summary>
        /// <param name="drCATALOGUE"></param>
        /// <param name="catalogueModel"></param>
        public static void BindDataRowToModel(DataRow drCATALOGUE, CATALOGUEModel catalogueModel)
        {
            // A DBNull cell gives "" from ToString, so these checks skip the conversion and leave
            // the model's property at its default for null columns.
            if (drCATALOGUE["CATALOGUE_ID"].ToString() != "")
            {
                catalogueModel.CATALOGUE_ID = drCATALOGUE["CATALOGUE_ID"].TryParseToInt();
            }
            if (drCATALOGUE["CATALOGUE_PID"].ToString() != "")
            {
                catalogueModel.CATALOGUE_PID = drCATALOGUE["CATALOGUE_PID"].TryParseToInt();
            }
            if (drCATALOGUE["CATALOGUE_TYPE"].ToString() != "")
            {
                catalogueModel.CATALOGUE_TYPE = drCATALOGUE["CATALOGUE_TYPE"].TryParseToInt();
            }
            // Text columns are copied without a check; a DBNull here becomes an empty string
            // rather than null.
            catalogueModel.CATALOGUE_NAME = drCATALOGUE["CATALOGUE_NAME"].ToString();
            catalogueModel.CATALOGUE_PATH = drCATALOGUE["CATALOGUE_PATH"].ToString();
            catalogueModel.CATALOGUE_URL = drCATALOGUE["CATALOGUE_URL"].ToString();
            if (drCATALOGUE["CONTAIN_TABLEID"].ToString() != "")
            {
                // CONTAIN_TABLEID is converted to short, unlike the other numeric columns, which
                // are converted to int.
                catalogueModel.CONTAIN_TABLEID = drCATALOGUE["CONTAIN_TABLEID"].TryParseToShort();
            }
            catalogueModel.PARAMS_TABLENAME = drCATALOGUE["PARAMS_TABLENAME"].ToString();
            catalogueModel.DATABASE_TABLENAME = drCATALOGUE["DATABASE_TABLENAME"].ToString();
            catalogueModel.STORAGE_TABLENAME = drCATALOGUE["STORAGE_TABLENAME"].ToString();
            if (drCATALOGUE["STAFF_ID"].ToString() != "")
            {
                catalogueModel.STAFF_ID = drCATALOGUE["STAFF_ID"].TryParseToInt();
            }
            catalogueModel.STAFF_NAME = drCATALOGUE["STAFF_NAME"].ToString();
            if (drCATALOGUE["OPERATE_DATE"].ToString() != "")
            {
                catalogueModel.OPERATE_DATE = drCATALOGUE["OPERATE_DATE"].TryParseToDateTime();
            }
            catalogueModel.CATALOGUE_DESC = drCATALOGUE["CATALOGUE_DESC"].ToString();

        }

        /// <summary>
        /// 根据ID获取菜单详情数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CATALOGUEId"></param>
        /// <returns></returns>
        public static CATALOGUEModel GetCATALOGUEDetail(Transaction transaction, int CATALOGUEId)
        {
            // If Select finds no row, the new empty model is returned rather than null, and all of
            // its fields keep their defaults.
            CATALOGUEModel catalogueModel = new CATALOGUEModel();
            CATALOGUE _CATALOGUE = new CATALOGUE(transaction);
            _CATALOGUE.CATALOGUE_ID = CATALOGUEId;
            if (_CATALOGUE.Select())
            {
                // The ID is copied here because SynchroModelToObject does not carry it.
                catalogueModel.CATALOGUE_ID = _CATALOGUE.CATALOGUE_ID;
                catalogueModel.CATALOGUE_PID = _CATALOGUE.CATALOGUE_PID;
                catalogueModel.CATALOGUE_TYPE = _CATALOGUE.CATALOGUE_TYPE;
                catalogueModel.CATALOGUE_NAME = _CATALOGUE.CATALOGUE_NAME;
                catalogueModel.CATALOGUE_PATH = _CATALOGUE.CATALOGUE_PATH;
                catalogueModel.CATALOGUE_URL = _CATALOGUE.CATALOGUE_URL;
                catalogueModel.CONTAIN_TABLEID = _CATALOGUE.CONTAIN_TABLEID;
                catalogueModel.PARAMS_TABLENAME = _CATALOGUE.PARAMS_TABLENAME;
                catalogueModel.DATABASE_TABLENAME = _CATALOGUE.DATABASE_TABLENAME;
                catalogueModel.STORAGE_TABLENAME = _CATALOGUE.STORAGE_TABLENAME;
                catalogueModel.STAFF_ID = _CATALOGUE.STAFF_ID;
                catalogueModel.STAFF_NAME = _CATALOGUE.STAFF_NAME;
                catalogueModel.OPERATE_DATE = _CATALOGUE.OPERATE_DATE;
                catalogueModel.CATALOGUE_DESC = _CATALOGUE.CATALOGUE_DESC;
            }
            return catalogueModel;
        }

        /// <summary>
        /// 保存菜单数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="catalogueModel"></param>
        /// <returns></returns>
        public static bool SynchroCATALOGUE(Transaction transaction, CATALOGUEModel catalogueModel)
        {
            // result is never set to false, so every branch reports true.
            bool result = true;
            CATALOGUE _CATALOGUE = new CATALOGUE(transaction);
            // A model with an ID is updated if that row exists and inserted under the same ID if
            // it does not; a model without an ID is always inserted.
            if (catalogueModel.CATALOGUE_ID.HasValue)
            {
                _CATALOGUE.CATALOGUE_ID = catalogueModel.CATALOGUE_ID;
                if (_CATALOGUE.Select())
                {
                    SynchroModelToObject(_CATALOGUE, catalogueModel);
                    _CATALOGUE.Update();
                    return result;
                }
                else
                {
                    // After a failed Select, the object's properties are reset and the requested
                    // ID is set again, so the insert keeps the caller's ID.
                    _CATALOGUE.ResetProperty();
                    _CATALOGUE.CATALOGUE_ID = catalogueModel.CATALOGUE_ID;
                    SynchroModelToObject(_CATALOGUE, catalogueModel);
                    _CATALOGUE.Insert();
                    return result;
                }
            }
            else
            {
                // No ID is set on this path before Insert.
                SynchroModelToObject(_CATALOGUE, catalogueModel);
                _CATALOGUE.Insert();
                return result;
            }
        }

        /// <summary>
        /// 把catalogue的Model数据写入CATALOGUE业务对象
        /// </summary>
        /// <param name="_CATALOGUE"></param>
        /// <param name="catalogueModel"></param>
        public static void SynchroModelToObject(CATALOGUE _CATALOGUE, CATALOGUEModel catalogueModel)
        {
            // CATALOGUE_ID is deliberately not copied; callers set the key themselves before
            // Update or Insert.
            _CATALOGUE.CATALOGUE_PID = catalogueModel.CATALOGUE_PID;
            _CATALOGUE.CATALOGUE_TYPE = catalogueModel.CATALOGUE_TYPE;
            _CATALOGUE.CATALOGUE_NAME = catalogueModel.CATALOGUE_NAME;
            _CATALOGUE.CATALOGUE_PATH = catalogueModel.CATALOGUE_PATH;
            _CATALOGUE.CATALOGUE_URL = catalogueModel.CATALOGUE_URL;
            _CATALOGUE.CONTAIN_TABLEID = catalogueModel.CONTAIN_TABLEID;
            _CATALOGUE.PARAMS_TABLENAME = catalogueModel.PARAMS_TABLENAME;
            _CATALOGUE.DATABASE_TABLENAME = catalogueModel.DATABASE_TABLENAME;
            _CATALOGUE.STORAGE_TABLENAME = catalogueModel.STORAGE_TABLENAME;
            _CATALOGUE.STAFF_ID = catalogueModel.STAFF_ID;
            _CATALOGUE.STAFF_NAME = catalogueModel.STAFF_NAME;
            _CATALOGUE.OPERATE_DATE = catalogueModel.OPERATE_DATE;
            _CATALOGUE.CATALOGUE_DESC = catalogueModel.CATALOGUE_DESC;

        }

        /// <summary>
        /// 根据ID删除菜单数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CATALOGUEId"></param>
        /// <returns></returns>
        public static bool DeleteCATALOGUE(Transaction transaction, int? CATALOGUEId)
        {
            // The method returns true when the ID is null and when no row has that ID, so a true
            // result does not mean that a row was deleted.
            bool result = true;
            if (CATALOGUEId.HasValue)
            {
                CATALOGUE _CATALOGUE = new CATALOGUE(transaction);
                _CATALOGUE.CATALOGUE_ID = CATALOGUEId;
                // Select runs first so that Delete is called only on a row that was found.
                if (_CATALOGUE.Select())
                {
                    _CATALOGUE.Delete();
                }
            }
            return result;
        }

    }
}
