/*
 * Reads and writes rows of PLATFORM_DASHBOARD.T_BAYONETOAANALYSIS, which holds per-service-area
 * vehicle counts by plate, province, vehicle type, rank, data type and holiday type, by running
 * raw SQL on the caller's Transaction. The list query turns three comma-separated list parameters
 * into IN clauses beside the generated WHERE clause. Keyword filtering, sorting and paging then
 * run in memory before each row is mapped by BindDataRowToModel. The detail query maps one row.
 * The save method updates an existing ID or inserts with a new ID taken from a sequence. All
 * members are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Interface;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 收费站重点车辆流量分析帮助类
    /// </summary>
    public class BAYONETOAANALYSISHelper
    {
        /// <summary>
        /// 获取收费站重点车辆流量分析数据列表
        /// </summary>
        /// <param name="transaction">数据库事课类</param>
        /// <param name="TotalCount">数据总数</param>
        /// <param name="searchModel">搜索条件类</param>
        /// <returns>收费站重点车辆流量分析集合</returns>
        public static List<BAYONETOAANALYSISModel> GetBAYONETOAANALYSISList(Transaction transaction, ref int TotalCount, SearchModel<BAYONETOAANALYSISModel> searchModel)
        {
            List<BAYONETOAANALYSISModel> resultList = new List<BAYONETOAANALYSISModel>();
            string strWhere = "";
            string pageFilter = "";
            if (searchModel.SearchParameter != null)
            {
                // SERVERPART_IDS, DATA_TYPES and HOLIDAY_TYPES are named in the array passed here
                // and are each turned into an IN clause below, because they carry comma-separated
                // lists rather than single values.
                strWhere = OperationDataHelper<BAYONETOAANALYSISModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] {"SERVERPART_IDS","DATA_TYPES","HOLIDAY_TYPES" });
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS) != "")
                {
                    // Each list parameter adds WHERE or AND, depending on whether a clause already
                    // exists, so the three conditions can be combined in any mix. Example:
                    // SERVERPART_IDS "4,9" alone gives " WHERE SERVERPART_ID IN (4,9)".
                    strWhere = strWhere + (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS)) + ")";
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.DATA_TYPES) != "")
                {
                    // Continuing that example, DATA_TYPES "1,2" appends " AND DATA_TYPE IN (1,2)";
                    // only pieces that parse as integers are kept.
                    strWhere = strWhere + (strWhere == "" ? " WHERE " : " AND ") + "DATA_TYPE IN (" + GetSafeIdList(HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.DATA_TYPES)) + ")";
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.HOLIDAY_TYPES) != "")
                {
                    // The holiday list is handled the same way. Its values are compared against
                    // HOLIDAY_TYPE, which BindDataRowToModel reads as a short.
                    strWhere = strWhere + (strWhere == "" ? " WHERE " : " AND ") + "HOLIDAY_TYPE IN (" + GetSafeIdList(HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.HOLIDAY_TYPES)) + ")";
                }
            }

            // The CATERINGGROSSMARGIN business object is used only to run SQL on the caller's
            // transaction; it does not query its own table here.
            BusinessModelLogging<SuperMap.RealEstate.PlatForm.Dashboard.Model.CATERINGGROSSMARGIN, SuperMap.RealEstate.PlatForm.Dashboard.References.ServiceClient, TableSchema_CATERINGGROSSMARGIN> BAYONETOAANALYSISBLL = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable dt = BAYONETOAANALYSISBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETOAANALYSIS" + strWhere);
            if (searchModel.keyWord != null)
            {
                if (!string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
                {
                    // Quotes in the keyword value are doubled so it stays one string literal in
                    // the RowFilter, e.g. a'b becomes a''b.
                    string keyValue = (searchModel.keyWord.Value + "").Replace("'", "''");
                    // Each comma-separated column in Key adds a LIKE test, and the tests are
                    // joined with or, so a row matching any one column is kept.
                    foreach (string key in searchModel.keyWord.Key.Split(','))
                    {
                        pageFilter = pageFilter + (pageFilter == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                    }
                }
            }

            if (pageFilter != "")
            {
                dt.DefaultView.RowFilter = pageFilter;
            }
            // Sorting and filtering are applied on the view; ToTable then takes a copy of the
            // result, so the count and paging use the filtered, sorted rows.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // The count is taken before paging and so reflects all filtered rows across every
            // page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                BAYONETOAANALYSISModel BAYONETOAANALYSISModel = new BAYONETOAANALYSISModel();
                BindDataRowToModel(dr, BAYONETOAANALYSISModel);
                resultList.Add(BAYONETOAANALYSISModel);
            }
            return resultList;
        }

        /// <summary>
        /// 过滤ID列表，只保留整数
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            List<string> idList = new List<string>();
            // A null input counts as empty. Trimmed pieces that int.TryParse rejects are dropped,
            // and kept ones are rewritten from the parsed value: " 5,x, 07" becomes "5,7".
            foreach (string id in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // An input with no valid integer gives an empty string.
            return string.Join(",", idList);
        }

        /// <summary>
        /// 绑定datarow到model
        /// </summary>
        /// <param name="drBAYONETOAANALYSIS"></param>
        /// <param name="bayonetoaanalysisModel"></param>
        public static void BindDataRowToModel(DataRow drBAYONETOAANALYSIS, BAYONETOAANALYSISModel bayonetoaanalysisModel)
        {
            // Each named column must be present in the row's table, or the indexer throws. DBNull
            // turns into an empty string, which skips the assignment and leaves the property
            // unchanged.
            if (drBAYONETOAANALYSIS["BAYONETOAANALYSIS_ID"].ToString() != "")
            {
                bayonetoaanalysisModel.BAYONETOAANALYSIS_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETOAANALYSIS["BAYONETOAANALYSIS_ID"]);
            }
            if (drBAYONETOAANALYSIS["SERVERPART_ID"].ToString() != "")
            {
                bayonetoaanalysisModel.SERVERPART_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETOAANALYSIS["SERVERPART_ID"]);
            }
            // These four text columns are assigned without the empty check, so a null column
            // becomes an empty string.
            bayonetoaanalysisModel.SERVERPART_NAME = drBAYONETOAANALYSIS["SERVERPART_NAME"].ToString();
            bayonetoaanalysisModel.VEHICLE_TYPE = drBAYONETOAANALYSIS["VEHICLE_TYPE"].ToString();
            bayonetoaanalysisModel.PROVINCE_NAME = drBAYONETOAANALYSIS["PROVINCE_NAME"].ToString();
            bayonetoaanalysisModel.LICENSE_PLATE = drBAYONETOAANALYSIS["LICENSE_PLATE"].ToString();
            if (drBAYONETOAANALYSIS["VEHICLE_COUNT"].ToString() != "")
            {
                bayonetoaanalysisModel.VEHICLE_COUNT = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETOAANALYSIS["VEHICLE_COUNT"]);
            }
            if (drBAYONETOAANALYSIS["VEHICLE_TOTALCOUNT"].ToString() != "")
            {
                bayonetoaanalysisModel.VEHICLE_TOTALCOUNT = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETOAANALYSIS["VEHICLE_TOTALCOUNT"]);
            }
            if (drBAYONETOAANALYSIS["RANK_NUM"].ToString() != "")
            {
                // RANK_NUM, DATA_TYPE and HOLIDAY_TYPE are read as short, while the count columns
                // above are read as int.
                bayonetoaanalysisModel.RANK_NUM = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETOAANALYSIS["RANK_NUM"]);
            }
            if (drBAYONETOAANALYSIS["DATA_TYPE"].ToString() != "")
            {
                bayonetoaanalysisModel.DATA_TYPE = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETOAANALYSIS["DATA_TYPE"]);
            }
            if (drBAYONETOAANALYSIS["HOLIDAY_TYPE"].ToString() != "")
            {
                bayonetoaanalysisModel.HOLIDAY_TYPE = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETOAANALYSIS["HOLIDAY_TYPE"]);
            }
            if (drBAYONETOAANALYSIS["OPERATE_DATE"].ToString() != "")
            {
                bayonetoaanalysisModel.OPERATE_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drBAYONETOAANALYSIS["OPERATE_DATE"]);
            }
        }

        /// <summary>
        /// 获取收费站重点车辆流量分析详情
        /// </summary>
        /// <param name="transaction">数据库事课类</param>
        /// <param name="BAYONETOAANALYSISId">收费站重点车辆流量分析ID</param>
        /// <returns></returns>
        public static BAYONETOAANALYSISModel GetBAYONETOAANALYSISDetail(Transaction transaction, int BAYONETOAANALYSISId)
        {
            BAYONETOAANALYSISModel bayonetoaanalysisModel = new BAYONETOAANALYSISModel();

            string strWhere = "WHERE BAYONETOAANALYSIS_ID = " + BAYONETOAANALYSISId;

            BusinessModelLogging<SuperMap.RealEstate.PlatForm.Dashboard.Model.CATERINGGROSSMARGIN, SuperMap.RealEstate.PlatForm.Dashboard.References.ServiceClient, TableSchema_CATERINGGROSSMARGIN> BAYONETOAANALYSISBLL = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable dt = BAYONETOAANALYSISBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETOAANALYSIS " + strWhere);
            // Only the first row is bound. If the ID is not found, an unpopulated model is
            // returned instead of null.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], bayonetoaanalysisModel);
            }
            return bayonetoaanalysisModel;
        }

        /// <summary>
        /// 新增或保存收费站重点车辆流量分析
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bayonetoaanalysisModel"></param>
        /// <returns></returns>
        public static bool SynchroBAYONETOAANALYSIS(Transaction transaction, BAYONETOAANALYSISModel bayonetoaanalysisModel)
        {
            // flag is never changed, so a completed save returns true. The only false result is an
            // update whose row does not exist, and errors from the SQL calls are not caught here.
            bool flag = true;

            string sql;
            List<string> ignoreColumn = new List<string>();
            Dictionary<string, string> sequenceColumns = new Dictionary<string, string>();
            string TableName = "PLATFORM_DASHBOARD.T_BAYONETOAANALYSIS";
            string primaryKeyColumn = "BAYONETOAANALYSIS_ID";
            string SequenceName = "SEQ_BAYONETOAANALYSIS";

            BusinessModelLogging<SuperMap.RealEstate.PlatForm.Dashboard.Model.CATERINGGROSSMARGIN, SuperMap.RealEstate.PlatForm.Dashboard.References.ServiceClient, TableSchema_CATERINGGROSSMARGIN> BAYONETOAANALYSISBLL = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            // The three list-filter properties are passed in ignoreColumn, because the list query
            // uses them for IN clauses and they are not table columns.
            ignoreColumn.Add("SERVERPART_IDS");
            ignoreColumn.Add("DATA_TYPES");
            ignoreColumn.Add("HOLIDAY_TYPES");
            // A non-null ID is taken as an update. The row must already exist; otherwise the
            // method returns false and runs no SQL write.
            if (bayonetoaanalysisModel.BAYONETOAANALYSIS_ID != null)
            {
                string filter = " WHERE BAYONETOAANALYSIS_ID = " + bayonetoaanalysisModel.BAYONETOAANALYSIS_ID;
                if (BAYONETOAANALYSISBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETOAANALYSIS" + filter).Rows.Count > 0)
                    //修改
                    sql = OperationDataHelper<BAYONETOAANALYSISModel>.GetTableExcuteSQL(bayonetoaanalysisModel, 1, TableName, primaryKeyColumn, SequenceName, sequenceColumns, ignoreColumn, filter);
                else
                    return false;
            }
            else
            {
                // The new key comes from the Oracle sequence through NEXTVAL on DUAL and is
                // written to the model before the insert SQL is built; the caller's object keeps
                // that ID.
                DataTable dt = BAYONETOAANALYSISBLL.ExecuteDataTable("SELECT " + SequenceName + ".NEXTVAL FROM DUAL");
                bayonetoaanalysisModel.BAYONETOAANALYSIS_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(dt.Rows[0][0]);
                //新增
                sql = OperationDataHelper<BAYONETOAANALYSISModel>.GetTableExcuteSQL(bayonetoaanalysisModel, 0, TableName, primaryKeyColumn, SequenceName, sequenceColumns, ignoreColumn, "");
            }
            // One statement, either update or insert, runs on the caller's transaction; committing
            // is not done here.
            BAYONETOAANALYSISBLL.ExecuteNonQuery(sql);
            return flag;
        }

        /// <summary>
        /// 删除收费站重点车辆流量分析
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BAYONETOAANALYSISId"></param>
        /// <returns></returns>
        public static bool DeleteBAYONETOAANALYSIS(Transaction transaction, int? BAYONETOAANALYSISId)
        {
            bool flag = false;
            if (!BAYONETOAANALYSISId.HasValue)
                return flag;
            return flag;
        }
    }
}
