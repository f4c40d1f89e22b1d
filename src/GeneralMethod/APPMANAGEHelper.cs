/*
 * Reads, pages, inserts, updates and deletes APPMANAGE rows for callers, converting between the
 * APPMANAGE business object and APPMANAGEModel. GetAPPMANAGEList sends the structured search to
 * the database as a WHERE clause. It then applies the keyword filter, sort and paging in memory on
 * the returned DataTable and maps each remaining row through BindDataRowToModel. SynchroAPPMANAGE
 * picks insert or update from whether the model carries an APPMANAGE_ID, and both paths use
 * SynchroModelToObject for the column copy. Every method builds its APPMANAGE object on the
 * caller's Transaction, and none of them commits it.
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
    public class APPMANAGEHelper
    {
        /// <summary>
        /// 获取APPMANAGEModel列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<APPMANAGEModel> GetAPPMANAGEList(Transaction transaction, ref int TotalCount, SearchModel<APPMANAGEModel> searchModel)
        {
            List<APPMANAGEModel> appmanageList = new List<APPMANAGEModel>();
            // Stays empty when SearchParameter is null, so FillDataTable gets no condition; WHERE
            // is prefixed only when GetWhereSQL returns text, so a bare WHERE is never produced.
            string strWhere = "";
            if (searchModel.SearchParameter != null)
            {
                strWhere = OperationDataHelper<APPMANAGEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                strWhere = strWhere == "" ? strWhere : "WHERE " + strWhere;
            }
            // Only the SearchParameter condition reaches the database, so the whole matching set
            // is loaded here; the keyword, sort and page steps below all run on this in-memory
            // table.
            DataTable dtAPPMANAGE = new APPMANAGE(transaction).FillDataTable(strWhere);
            // 构造查询条件
            var keyWhere = "";
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key may name several columns separated by commas; each one becomes a LIKE term,
                // and the terms are joined with OR, so a row is kept if any listed column contains
                // the value.
                var keys = searchModel.keyWord.Key.Split(',');
                // Doubling single quotes keeps the value inside the RowFilter string literal, e.g.
                // o'k becomes o''k; a null Value becomes an empty pattern, '%%'.
                var keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var key in keys)
                {
                    // Example: Key "APP_NAME,BUNDLE_ID" with Value "ab" builds APP_NAME like
                    // '%ab%' or BUNDLE_ID like '%ab%'.
                    keyWhere += (keyWhere == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            if (keyWhere != "")
            {
                dtAPPMANAGE.DefaultView.RowFilter = keyWhere;
            }
            // 构造排序字段
            var sortStr = searchModel.SortStr ;
            // SortStr goes straight into DataView.Sort, so it must use that syntax, e.g. "ADDTIME
            // DESC", and name columns that exist in the table.
            dtAPPMANAGE.DefaultView.Sort = sortStr;
            // ToTable copies only the rows visible through the filtered, sorted view, so the count
            // and the paging below see the keyword result in sort order.
            dtAPPMANAGE = dtAPPMANAGE.DefaultView.ToTable();
            // Counted before paging, so TotalCount reports every match rather than the size of the
            // returned page.
            TotalCount = dtAPPMANAGE.Rows.Count;
            dtAPPMANAGE = CommonHelper.GetDataTableWithPageSize(dtAPPMANAGE, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drAPPMANAGE in dtAPPMANAGE.Rows)
            {
                APPMANAGEModel appmanageModel = new APPMANAGEModel();
                BindDataRowToModel(drAPPMANAGE, appmanageModel);
                appmanageList.Add(appmanageModel);
            }
            return appmanageList;
        }

        /// <summary>
        /// 将获取到的APPMANAGEDataRow对象转化为APPMANAGE数据实体对象
        /// </summary>
        /// <param name="drAPPMANAGE"></param>
        /// <param name="appmanageModel"></param>
        public static void BindDataRowToModel(DataRow drAPPMANAGE, APPMANAGEModel appmanageModel)
        {
            // A DBNull cell turns into an empty string, so numeric and date properties are set
            // only when the cell has content and otherwise keep the model's default.
            if (drAPPMANAGE["APPMANAGE_ID"].ToString() != "")
            {
                appmanageModel.APPMANAGE_ID = drAPPMANAGE["APPMANAGE_ID"].ToString().TryParseToInt();
            }
            // Text columns are copied without a check, so a DBNull text cell becomes an empty
            // string rather than null.
            appmanageModel.APP_NAME = drAPPMANAGE["APP_NAME"].ToString();
            appmanageModel.APPGUID = drAPPMANAGE["APPGUID"].ToString();
            appmanageModel.BUNDLE_ID = drAPPMANAGE["BUNDLE_ID"].ToString();
            appmanageModel.BUNDLE_TESTID = drAPPMANAGE["BUNDLE_TESTID"].ToString();
            appmanageModel.UNIVERSAL_LINK = drAPPMANAGE["UNIVERSAL_LINK"].ToString();
            appmanageModel.ANDROID_APPSIGN = drAPPMANAGE["ANDROID_APPSIGN"].ToString();
            appmanageModel.ANDROID_PACKAGENAME = drAPPMANAGE["ANDROID_PACKAGENAME"].ToString();
            if (drAPPMANAGE["ADDTIME"].ToString() != "")
            {
                appmanageModel.ADDTIME = drAPPMANAGE["ADDTIME"].TryParseToDateTime();
            }
            if (drAPPMANAGE["STAFF_ID"].ToString() != "")
            {
                appmanageModel.STAFF_ID = drAPPMANAGE["STAFF_ID"].ToString().TryParseToInt();
            }
            appmanageModel.STAFF_NAME = drAPPMANAGE["STAFF_NAME"].ToString();
            if (drAPPMANAGE["OPERATE_DATE"].ToString() != "")
            {
                appmanageModel.OPERATE_DATE = drAPPMANAGE["OPERATE_DATE"].TryParseToDateTime();
            }
            appmanageModel.APPMANAGE_DESC = drAPPMANAGE["APPMANAGE_DESC"].ToString();
        }

        /// <summary>
        /// 根据主键获取APPMANAGEModel对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="APPMANAGEId"></param>
        /// <returns></returns>
        public static APPMANAGEModel GetAPPMANAGEDetail(Transaction transaction, int APPMANAGEId)
        {
            // The model is created before the lookup, so an unknown id returns a model with every
            // property at its default instead of null.
            APPMANAGEModel appmanageModel = new APPMANAGEModel();
            APPMANAGE _APPMANAGE = new APPMANAGE(transaction);
            _APPMANAGE.APPMANAGE_ID = APPMANAGEId;
            if (_APPMANAGE.Select())
            {
                appmanageModel.APPMANAGE_ID = _APPMANAGE.APPMANAGE_ID;
                appmanageModel.APP_NAME = _APPMANAGE.APP_NAME;
                appmanageModel.APPGUID = _APPMANAGE.APPGUID;
                appmanageModel.BUNDLE_ID = _APPMANAGE.BUNDLE_ID;
                appmanageModel.BUNDLE_TESTID = _APPMANAGE.BUNDLE_TESTID;
                appmanageModel.UNIVERSAL_LINK = _APPMANAGE.UNIVERSAL_LINK;
                appmanageModel.ANDROID_APPSIGN = _APPMANAGE.ANDROID_APPSIGN;
                appmanageModel.ANDROID_PACKAGENAME = _APPMANAGE.ANDROID_PACKAGENAME;
                appmanageModel.ADDTIME = _APPMANAGE.ADDTIME;
                appmanageModel.STAFF_ID = _APPMANAGE.STAFF_ID;
                appmanageModel.STAFF_NAME = _APPMANAGE.STAFF_NAME;
                appmanageModel.OPERATE_DATE = _APPMANAGE.OPERATE_DATE;
                appmanageModel.APPMANAGE_DESC = _APPMANAGE.APPMANAGE_DESC;
            }
            return appmanageModel;
        }

        /// <summary>
        ///  新增/修改对应的APPMANAGE对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="appmanageModel"></param>
        /// <returns></returns>
        public static bool SynchroAPPMANAGE(Transaction transaction, APPMANAGEModel appmanageModel)
        {
            bool result = true;
            APPMANAGE _APPMANAGE = new APPMANAGE(transaction);
            // A null id means a new record. A non-null id must match an existing row, or nothing
            // is written and false is returned. The result reflects only that lookup, not the
            // outcome of Update or Insert.
            if (appmanageModel.APPMANAGE_ID != null)
            {
                _APPMANAGE.APPMANAGE_ID = appmanageModel.APPMANAGE_ID;
                if (_APPMANAGE.Select())
                {
                    // Select loads the stored row first so that Update targets it; the model's
                    // values then replace every non-key column on the loaded object.
                    SynchroModelToObject(_APPMANAGE, appmanageModel);
                    _APPMANAGE.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                SynchroModelToObject(_APPMANAGE, appmanageModel);
                // Insert runs on a fresh object that carries only the model's non-key values.
                _APPMANAGE.Insert();
            }
            return result;
        }

        /// <summary>
        /// 将APPMANAG对象实体赋值
        /// </summary>
        /// <param name="appmanageModel"></param>
        public static void SynchroModelToObject(APPMANAGE _APPMANAGE, APPMANAGEModel appmanageModel)
        {
            // Copies all twelve non-key columns, ADDTIME included; APPMANAGE_ID is never copied,
            // so an update keeps the id that Select loaded.
            _APPMANAGE.APP_NAME = appmanageModel.APP_NAME;
            _APPMANAGE.APPGUID = appmanageModel.APPGUID;
            _APPMANAGE.BUNDLE_ID = appmanageModel.BUNDLE_ID;
            _APPMANAGE.BUNDLE_TESTID = appmanageModel.BUNDLE_TESTID;
            _APPMANAGE.UNIVERSAL_LINK = appmanageModel.UNIVERSAL_LINK;
            _APPMANAGE.ANDROID_APPSIGN = appmanageModel.ANDROID_APPSIGN;
            _APPMANAGE.ANDROID_PACKAGENAME = appmanageModel.ANDROID_PACKAGENAME;
            _APPMANAGE.ADDTIME = appmanageModel.ADDTIME;
            _APPMANAGE.STAFF_ID = appmanageModel.STAFF_ID;
            _APPMANAGE.STAFF_NAME = appmanageModel.STAFF_NAME;
            _APPMANAGE.OPERATE_DATE = appmanageModel.OPERATE_DATE;
            _APPMANAGE.APPMANAGE_DESC = appmanageModel.APPMANAGE_DESC;
        }
        /// <summary>
        /// 根据APPMANAGEId删除对应的APPMANAGE对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="APPMANAGEId"></param>
        /// <returns></returns>
        public static bool DeleteAPPMANAGE(Transaction transaction, int? APPMANAGEId)
        {
            bool result = false;
            // Returns false without any database call when no id is given, and also when Select
            // finds no row; it returns true only after Delete has run on a loaded row.
            if (APPMANAGEId != null)
            {
                APPMANAGE _APPMANAGE = new APPMANAGE(transaction);
                _APPMANAGE.APPMANAGE_ID = APPMANAGEId;
                if (_APPMANAGE.Select())
                {
                    _APPMANAGE.Delete();
                    result = true;
                }
            }
            return result;
        }

    }
}
