/*
 * Lists, reads, saves and deletes MODULECONFIG rows, converting between the MODULECONFIG business
 * object and MODULECONFIGModel. Each row links a MODULE_ID and MODULE_GUID to an operation type, a
 * province and a WECHATAPPSIGN_ID with its app id, domain and page path. GetMODULECONFIGList
 * filters in two stages: SQL through SearchParameter, then keyword, sort and paging on the loaded
 * DataTable. BindDataRowToModel then turns each page row into a model. SynchroMODULECONFIG and
 * DeleteMODULECONFIG load the row by MODULECONFIG_ID before changing it, and all work runs on the
 * Transaction passed in, which no method commits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public class MODULECONFIGHelper
    {
        /// <summary>
        /// 获取MODULECONFIGModel列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<MODULECONFIGModel> GetMODULECONFIGList(Transaction transaction, ref int TotalCount, SearchModel<MODULECONFIGModel> searchModel)
        {
            List<MODULECONFIGModel> moduleconfigList = new List<MODULECONFIGModel>();
            string strWhere = "";
            // Empty means no condition is sent; GetWhereSQL's text is prefixed with WHERE only
            // when it is non-empty, so FillDataTable never receives a bare WHERE.
            if (searchModel.SearchParameter != null)
            {
                strWhere = OperationDataHelper<MODULECONFIGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                strWhere = strWhere == "" ? strWhere : "WHERE " + strWhere;
            }
            // Every row matching the SQL condition is loaded at this point; the later keyword
            // filter and paging only narrow this table in memory.
            DataTable dtMODULECONFIG = new MODULECONFIG(transaction).FillDataTable(strWhere);
            // 构造查询条件
            var keyWhere = "";
            // The keyword step is skipped when keyWord is null or its Key is blank; a valid Key
            // with a null or empty Value still builds a filter, using the pattern '%%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                var keys = searchModel.keyWord.Key.Split(',');
                // Single quotes in the search value are doubled so the value cannot close the
                // RowFilter literal early, e.g. a'b becomes a''b.
                var keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var key in keys)
                {
                    // Example: Key "MODULE_GUID,PAGEPATH" with Value "home" gives MODULE_GUID like
                    // '%home%' or PAGEPATH like '%home%', so a row matching either column is kept.
                    keyWhere += (keyWhere == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            if (keyWhere != "")
            {
                // RowFilter only hides rows in DefaultView; the table itself is unchanged until
                // ToTable below copies out the visible rows.
                dtMODULECONFIG.DefaultView.RowFilter = keyWhere;
            }
            // 构造排序字段
            var sortStr = searchModel.SortStr ;
            // SortStr must be valid DataView.Sort text naming columns of this table, such as
            // "OPERATE_DATE DESC".
            dtMODULECONFIG.DefaultView.Sort = sortStr;
            dtMODULECONFIG = dtMODULECONFIG.DefaultView.ToTable();
            // Taken after filtering and before paging, so TotalCount is the number of keyword
            // matches across all pages.
            TotalCount = dtMODULECONFIG.Rows.Count;
            // Paging comes last and works on the filtered, sorted copy; PageSize and PageIndex are
            // passed to CommonHelper unchanged.
            dtMODULECONFIG = CommonHelper.GetDataTableWithPageSize(dtMODULECONFIG, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drMODULECONFIG in dtMODULECONFIG.Rows)
            {
                MODULECONFIGModel moduleconfigModel = new MODULECONFIGModel();
                // Each page row is mapped into a fresh model, so the returned list holds at most
                // one page of records.
                BindDataRowToModel(drMODULECONFIG, moduleconfigModel);
                moduleconfigList.Add(moduleconfigModel);
            }
            return moduleconfigList;
        }

        /// <summary>
        /// 将获取到的MODULECONFIGDataRow对象转化为MODULECONFIG数据实体对象
        /// </summary>
        /// <param name="drMODULECONFIG"></param>
        /// <param name="moduleconfigModel"></param>
        public static void BindDataRowToModel(DataRow drMODULECONFIG, MODULECONFIGModel moduleconfigModel)
        {
            // DBNull cells turn into empty strings, so each nullable numeric or date column is
            // parsed only when non-empty and otherwise keeps the model's default.
            if (drMODULECONFIG["MODULECONFIG_ID"].ToString() != "")
            {
                moduleconfigModel.MODULECONFIG_ID = drMODULECONFIG["MODULECONFIG_ID"].ToString().TryParseToInt();
            }
            if (drMODULECONFIG["MODULE_ID"].ToString() != "")
            {
                moduleconfigModel.MODULE_ID = drMODULECONFIG["MODULE_ID"].ToString().TryParseToInt();
            }
            moduleconfigModel.MODULE_GUID = drMODULECONFIG["MODULE_GUID"].ToString();
            // Operation_Type holds the integer code and OPERATION_TYPE_TEXT its stored text; both
            // are read from the row, and the text is not derived from the code here.
            if (drMODULECONFIG["Operation_Type"].ToString() != "")
            {
                moduleconfigModel.Operation_Type = drMODULECONFIG["Operation_Type"].ToString().TryParseToInt();
            }
            moduleconfigModel.OPERATION_TYPE_TEXT = drMODULECONFIG["OPERATION_TYPE_TEXT"].ToString();
            // PROVINCE_CODE is parsed as an integer, while PROVINCE_NAME is copied as plain text.
            if (drMODULECONFIG["PROVINCE_CODE"].ToString() != "")
            {
                moduleconfigModel.PROVINCE_CODE = drMODULECONFIG["PROVINCE_CODE"].ToString().TryParseToInt();
            }
            moduleconfigModel.PROVINCE_NAME = drMODULECONFIG["PROVINCE_NAME"].ToString();
            if (drMODULECONFIG["WECHATAPPSIGN_ID"].ToString() != "")
            {
                moduleconfigModel.WECHATAPPSIGN_ID = drMODULECONFIG["WECHATAPPSIGN_ID"].ToString().TryParseToInt();
            }
            moduleconfigModel.WECHATAPP_APPID = drMODULECONFIG["WECHATAPP_APPID"].ToString();
            moduleconfigModel.DOMAIN = drMODULECONFIG["DOMAIN"].ToString();
            moduleconfigModel.PAGEPATH = drMODULECONFIG["PAGEPATH"].ToString();
            // Date columns are converted from the raw cell object rather than from its string
            // form, unlike the integer columns above.
            if (drMODULECONFIG["ADDTIME"].ToString() != "")
            {
                moduleconfigModel.ADDTIME = drMODULECONFIG["ADDTIME"].TryParseToDateTime();
            }
            if (drMODULECONFIG["STAFF_ID"].ToString() != "")
            {
                moduleconfigModel.STAFF_ID = drMODULECONFIG["STAFF_ID"].ToString().TryParseToInt();
            }
            moduleconfigModel.STAFF_NAME = drMODULECONFIG["STAFF_NAME"].ToString();
            if (drMODULECONFIG["OPERATE_DATE"].ToString() != "")
            {
                moduleconfigModel.OPERATE_DATE = drMODULECONFIG["OPERATE_DATE"].TryParseToDateTime();
            }
            moduleconfigModel.MODULECONFIG_DESC = drMODULECONFIG["MODULECONFIG_DESC"].ToString();
        }

        /// <summary>
        /// 根据主键获取MODULECONFIGModel对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="MODULECONFIGId"></param>
        /// <returns></returns>
        public static MODULECONFIGModel GetMODULECONFIGDetail(Transaction transaction, int MODULECONFIGId)
        {
            // The model exists before the lookup, so a missing row still returns a non-null model
            // with every property at its default.
            MODULECONFIGModel moduleconfigModel = new MODULECONFIGModel();
            MODULECONFIG _MODULECONFIG = new MODULECONFIG(transaction);
            _MODULECONFIG.MODULECONFIG_ID = MODULECONFIGId;
            if (_MODULECONFIG.Select())
            {
                moduleconfigModel.MODULECONFIG_ID = _MODULECONFIG.MODULECONFIG_ID;
                moduleconfigModel.MODULE_ID = _MODULECONFIG.MODULE_ID;
                moduleconfigModel.MODULE_GUID = _MODULECONFIG.MODULE_GUID;
                moduleconfigModel.Operation_Type = _MODULECONFIG.Operation_Type;
                moduleconfigModel.OPERATION_TYPE_TEXT = _MODULECONFIG.OPERATION_TYPE_TEXT;
                moduleconfigModel.PROVINCE_CODE = _MODULECONFIG.PROVINCE_CODE;
                moduleconfigModel.PROVINCE_NAME = _MODULECONFIG.PROVINCE_NAME;
                moduleconfigModel.WECHATAPPSIGN_ID = _MODULECONFIG.WECHATAPPSIGN_ID;
                moduleconfigModel.WECHATAPP_APPID = _MODULECONFIG.WECHATAPP_APPID;
                moduleconfigModel.DOMAIN = _MODULECONFIG.DOMAIN;
                moduleconfigModel.PAGEPATH = _MODULECONFIG.PAGEPATH;
                moduleconfigModel.ADDTIME = _MODULECONFIG.ADDTIME;
                moduleconfigModel.STAFF_ID = _MODULECONFIG.STAFF_ID;
                moduleconfigModel.STAFF_NAME = _MODULECONFIG.STAFF_NAME;
                moduleconfigModel.OPERATE_DATE = _MODULECONFIG.OPERATE_DATE;
                moduleconfigModel.MODULECONFIG_DESC = _MODULECONFIG.MODULECONFIG_DESC;
            }
            return moduleconfigModel;
        }

        /// <summary>
        ///  新增/修改对应的MODULECONFIG对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="moduleconfigModel"></param>
        /// <returns></returns>
        public static bool SynchroMODULECONFIG(Transaction transaction, MODULECONFIGModel moduleconfigModel)
        {
            bool result = true;
            MODULECONFIG _MODULECONFIG = new MODULECONFIG(transaction);
            // A null MODULECONFIG_ID inserts a new row. A set id updates only if Select finds the
            // row; otherwise the method writes nothing and returns false.
            if (moduleconfigModel.MODULECONFIG_ID != null)
            {
                _MODULECONFIG.MODULECONFIG_ID = moduleconfigModel.MODULECONFIG_ID;
                // Loading the stored row first ties the later Update to that record; the copied
                // model values then overwrite its non-key columns.
                if (_MODULECONFIG.Select())
                {
                    SynchroModelToObject(_MODULECONFIG, moduleconfigModel);
                    _MODULECONFIG.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                SynchroModelToObject(_MODULECONFIG, moduleconfigModel);
                // The result stays true here whatever Insert does, because only the lookup in the
                // update branch can set it to false.
                _MODULECONFIG.Insert();
            }
            return result;
        }

        /// <summary>
        /// 将MODULECONFIG对象实体赋值
        /// </summary>
        /// <param name="moduleconfigModel"></param>
        public static void SynchroModelToObject(MODULECONFIG _MODULECONFIG, MODULECONFIGModel moduleconfigModel)
        {
            // Fifteen non-key columns are copied. MODULECONFIG_ID is left out, so an update keeps
            // the id that Select loaded.
            _MODULECONFIG.MODULE_ID = moduleconfigModel.MODULE_ID;
            _MODULECONFIG.MODULE_GUID = moduleconfigModel.MODULE_GUID;
            _MODULECONFIG.Operation_Type = moduleconfigModel.Operation_Type;
            _MODULECONFIG.OPERATION_TYPE_TEXT = moduleconfigModel.OPERATION_TYPE_TEXT;
            _MODULECONFIG.PROVINCE_CODE = moduleconfigModel.PROVINCE_CODE;
            _MODULECONFIG.PROVINCE_NAME = moduleconfigModel.PROVINCE_NAME;
            _MODULECONFIG.WECHATAPPSIGN_ID = moduleconfigModel.WECHATAPPSIGN_ID;
            _MODULECONFIG.WECHATAPP_APPID = moduleconfigModel.WECHATAPP_APPID;
            _MODULECONFIG.DOMAIN = moduleconfigModel.DOMAIN;
            _MODULECONFIG.PAGEPATH = moduleconfigModel.PAGEPATH;
            _MODULECONFIG.ADDTIME = moduleconfigModel.ADDTIME;
            _MODULECONFIG.STAFF_ID = moduleconfigModel.STAFF_ID;
            _MODULECONFIG.STAFF_NAME = moduleconfigModel.STAFF_NAME;
            _MODULECONFIG.OPERATE_DATE = moduleconfigModel.OPERATE_DATE;
            _MODULECONFIG.MODULECONFIG_DESC = moduleconfigModel.MODULECONFIG_DESC;
        }
        /// <summary>
        /// 根据MODULECONFIGId删除对应的MODULECONFIG对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="MODULECONFIGId"></param>
        /// <returns></returns>
        public static bool DeleteMODULECONFIG(Transaction transaction, int? MODULECONFIGId)
        {
            bool result = false;
            // A null id returns false with no database call; so does an id with no matching row.
            if (MODULECONFIGId != null)
            {
                MODULECONFIG _MODULECONFIG = new MODULECONFIG(transaction);
                _MODULECONFIG.MODULECONFIG_ID = MODULECONFIGId;
                // Delete runs only on a row that Select has loaded, and only then is true
                // returned.
                if (_MODULECONFIG.Select())
                {
                    _MODULECONFIG.Delete();
                    result = true;
                }
            }
            return result;
        }

    }
}
