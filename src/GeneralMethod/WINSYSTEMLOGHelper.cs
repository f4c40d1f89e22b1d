/*
 * Converts WINSYSTEMLOG records between the WINSYSTEMLOG business object and WINSYSTEMLOGModel,
 * giving paged listing, single-record lookup, save and delete. Each method builds its own business
 * object bound to the caller's transaction and keeps no state between calls. Reads copy every
 * column or property into a new model. Writes go through SynchroModelToObject, after Select has
 * located the row for an update or delete, so the id set before Select is what identifies the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using HZQR.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 描述：WINSYSTEMLOG数据交换服务层
    /// </summary>
    public class WINSYSTEMLOGHelper
    {
        #region 方法
        /// <summary>
        /// WINSYSTEMLOGs the list.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="TotalCount">The total count.</param>
        /// <param name="PageIndex">Index of the page.</param>
        /// <param name="PageSize">Size of the page.</param>
        /// <returns>List&lt;WINSYSTEMLOGModel&gt;.</returns>
        public static List<WINSYSTEMLOGModel> GetWINSYSTEMLOGList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, int PageIndex = 1, int PageSize = 10)
        {
            List<WINSYSTEMLOGModel> winsystemlogList = new List<WINSYSTEMLOGModel>();
            string sqlWhere = "";
            string sqlOrder = "";
            SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG _WINSYSTEMLOG = new SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG(transaction);
            // The empty where clause and zero arguments are passed as they stand, so which rows
            // come back is decided by FillDataTable itself.
            DataTable dtHouse = _WINSYSTEMLOG.FillDataTable(sqlWhere, null, 0, 0);

            if (sqlOrder != "")
            {
                dtHouse.DefaultView.RowFilter = sqlOrder;
            }
            dtHouse.DefaultView.Sort = "";
            // ToTable copies the current view into a new table, so any filter or sort set on the
            // view becomes the table's actual row order before counting and paging.
            dtHouse = dtHouse.DefaultView.ToTable();
            // TotalCount is taken before paging, so it counts every fetched row, not just one
            // page: with 25 rows and PageSize 10, TotalCount is 25 whatever PageIndex is.
            TotalCount = dtHouse.Rows.Count;

            dtHouse = CommonHelper.GetDataTableWithPageSize(dtHouse, PageSize, PageIndex);
            // Id and state columns go through TryParseToInt with 0 passed in, and the two date
            // columns through TryParseToDateTime. The remaining columns use ToString, so a DBNull
            // value becomes an empty string rather than null.
            foreach (DataRow item in dtHouse.Rows)
            {
                WINSYSTEMLOGModel model = new WINSYSTEMLOGModel();
                model.WINSYSTEMLOG_ID = item["WINSYSTEMLOG_ID"].TryParseToInt(0);
                model.LOG_EVENTID = item["LOG_EVENTID"].ToString();
                model.LOG_CATEGORY = item["LOG_CATEGORY"].ToString();
                model.LOG_INDEX = item["LOG_INDEX"].ToString();
                model.LOG_ENTRYTYPE = item["LOG_ENTRYTYPE"].ToString();
                model.LOG_TIMEGENERATED = item["LOG_TIMEGENERATED"].TryParseToDateTime();
                model.LOG_MESSAGE = item["LOG_MESSAGE"].ToString();
                model.SERVERPARTCODE = item["SERVERPARTCODE"].ToString();
                model.SHOPCODE = item["SHOPCODE"].ToString();
                model.COMPUTERNAME = item["COMPUTERNAME"].ToString();
                model.ADMINNAME = item["ADMINNAME"].ToString();
                model.SERVERSEQUENCE = item["SERVERSEQUENCE"].ToString();
                model.CREATE_DATE = item["CREATE_DATE"].TryParseToDateTime();
                model.WINSYSTEMLOG_DESC = item["WINSYSTEMLOG_DESC"].ToString();
                model.DATASTATE = item["DATASTATE"].TryParseToInt(0);
                winsystemlogList.Add(model);
            }

            return winsystemlogList;
        }

        /// <summary>
        /// WINSYSTEMLOGs the detail.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="WINSYSTEMLOGId">The winsystemlog id.</param>
        /// <returns>WINSYSTEMLOGModel.</returns>
        public static WINSYSTEMLOGModel GetWINSYSTEMLOGDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int WINSYSTEMLOGId)
        {
            // The model is created before the lookup and returned even when Select finds nothing,
            // so a missing id gives a model with default values, never null.
            WINSYSTEMLOGModel winsystemlogModel = new WINSYSTEMLOGModel();
            SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG _WINSYSTEMLOG = new SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG(transaction);
            // The id must be assigned before Select, which uses it to load the matching row into
            // the business object's properties.
            _WINSYSTEMLOG.WINSYSTEMLOG_ID = WINSYSTEMLOGId;
            if (_WINSYSTEMLOG.Select())
            {
                winsystemlogModel.WINSYSTEMLOG_ID = _WINSYSTEMLOG.WINSYSTEMLOG_ID;
                winsystemlogModel.LOG_EVENTID = _WINSYSTEMLOG.LOG_EVENTID;
                winsystemlogModel.LOG_CATEGORY = _WINSYSTEMLOG.LOG_CATEGORY;
                winsystemlogModel.LOG_INDEX = _WINSYSTEMLOG.LOG_INDEX;
                winsystemlogModel.LOG_ENTRYTYPE = _WINSYSTEMLOG.LOG_ENTRYTYPE;
                winsystemlogModel.LOG_TIMEGENERATED = _WINSYSTEMLOG.LOG_TIMEGENERATED;
                winsystemlogModel.LOG_MESSAGE = _WINSYSTEMLOG.LOG_MESSAGE;
                winsystemlogModel.SERVERPARTCODE = _WINSYSTEMLOG.SERVERPARTCODE;
                winsystemlogModel.SHOPCODE = _WINSYSTEMLOG.SHOPCODE;
                winsystemlogModel.COMPUTERNAME = _WINSYSTEMLOG.COMPUTERNAME;
                winsystemlogModel.ADMINNAME = _WINSYSTEMLOG.ADMINNAME;
                winsystemlogModel.SERVERSEQUENCE = _WINSYSTEMLOG.SERVERSEQUENCE;
                winsystemlogModel.CREATE_DATE = _WINSYSTEMLOG.CREATE_DATE;
                winsystemlogModel.WINSYSTEMLOG_DESC = _WINSYSTEMLOG.WINSYSTEMLOG_DESC;
                winsystemlogModel.DATASTATE = _WINSYSTEMLOG.DATASTATE;
            }
            return winsystemlogModel;
        }

        /// <summary>
        /// WINSYSTEMLOGs the synchro.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="winsystemlogModel">The winsystemlog model.</param>
        /// <returns>System.Boolean.</returns>
        public static bool SynchroWINSYSTEMLOG(SuperMap.RealEstate.ServiceModel.Transaction transaction, WINSYSTEMLOGModel winsystemlogModel)
        {
            // State begins true and only the update path can clear it, so an insert always reports
            // true whatever Insert does.
            bool State = true;
            SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG _WINSYSTEMLOG = new SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG(transaction);

            // A model with an id is treated as an update of an existing row; a null id means a new
            // row is inserted.
            if (winsystemlogModel.WINSYSTEMLOG_ID != null)
            {
                _WINSYSTEMLOG.WINSYSTEMLOG_ID = winsystemlogModel.WINSYSTEMLOG_ID;
                // Select both confirms the row exists and loads its current values.
                // SynchroModelToObject then overwrites them before Update.
                if (_WINSYSTEMLOG.Select())
                {
                    SynchroModelToObject(_WINSYSTEMLOG, winsystemlogModel);
                    _WINSYSTEMLOG.Update();
                }
                else
                {
                    // An id with no matching row writes nothing and returns false; it does not
                    // fall back to an insert.
                    State = false;
                }
            }
            else
            {
                SynchroModelToObject(_WINSYSTEMLOG, winsystemlogModel);
                // SynchroModelToObject does not copy WINSYSTEMLOG_ID, so on this path the business
                // object's id is left as it was when the object was created.
                _WINSYSTEMLOG.Insert();
            }
            return State;
        }

        /// <summary>
        /// WINSYSTEMLOGs the delete.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="WINSYSTEMLOGId">The winsystemlog id.</param>
        /// <returns>System.Boolean.</returns>
        public static bool DeleteWINSYSTEMLOG(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? WINSYSTEMLOGId)
        {
            // False is returned both for a null id and for an id that Select cannot find; true
            // only after Delete has been called on a located row.
            bool State = false;
            if (WINSYSTEMLOGId != null)
            {
                SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG _WINSYSTEMLOG = new SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG(transaction);
                _WINSYSTEMLOG.WINSYSTEMLOG_ID = WINSYSTEMLOGId;
                // Select loads the row identified by the id before Delete is called.
                if (_WINSYSTEMLOG.Select())
                {
                    _WINSYSTEMLOG.Delete();
                    State = true;
                }
            }
            return State;
        }


        /// <summary>
        /// 模型属性同步到业务对象属性
        /// </summary>
        /// <param name="_WINSYSTEMLOG">The _WINSYSTEMLOG.</param>
        /// <param name="winsystemlogModel">The winsystemlog model.</param>
        public static void SynchroModelToObject(SuperMap.RealEstate.ExchangeData.Business.WINSYSTEMLOG _WINSYSTEMLOG, WINSYSTEMLOGModel winsystemlogModel)
        {
            // Every model field except WINSYSTEMLOG_ID is copied here, so the id the business
            // object already holds is what identifies the row on update. Null model values are
            // assigned as they are and overwrite stored values.
            _WINSYSTEMLOG.LOG_EVENTID = winsystemlogModel.LOG_EVENTID;
            _WINSYSTEMLOG.LOG_CATEGORY = winsystemlogModel.LOG_CATEGORY;
            _WINSYSTEMLOG.LOG_INDEX = winsystemlogModel.LOG_INDEX;
            _WINSYSTEMLOG.LOG_ENTRYTYPE = winsystemlogModel.LOG_ENTRYTYPE;
            _WINSYSTEMLOG.LOG_TIMEGENERATED = winsystemlogModel.LOG_TIMEGENERATED;
            _WINSYSTEMLOG.LOG_MESSAGE = winsystemlogModel.LOG_MESSAGE;
            _WINSYSTEMLOG.SERVERPARTCODE = winsystemlogModel.SERVERPARTCODE;
            _WINSYSTEMLOG.SHOPCODE = winsystemlogModel.SHOPCODE;
            _WINSYSTEMLOG.COMPUTERNAME = winsystemlogModel.COMPUTERNAME;
            _WINSYSTEMLOG.ADMINNAME = winsystemlogModel.ADMINNAME;
            _WINSYSTEMLOG.SERVERSEQUENCE = winsystemlogModel.SERVERSEQUENCE;
            _WINSYSTEMLOG.CREATE_DATE = winsystemlogModel.CREATE_DATE;
            _WINSYSTEMLOG.WINSYSTEMLOG_DESC = winsystemlogModel.WINSYSTEMLOG_DESC;
            _WINSYSTEMLOG.DATASTATE = winsystemlogModel.DATASTATE;
        }
        #endregion
    }
}
