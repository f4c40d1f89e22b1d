/*
 * Reads and writes rows of PLATFORM_DASHBOARD.T_BAYONETANALYSIS, which holds per-service-area
 * flows, ranks and holiday flow figures, by running raw SQL on the caller's Transaction. The list
 * query builds a WHERE clause for the database. Keyword filtering, sorting and paging then happen
 * in memory on the returned DataTable, and BindDataRowToModel maps each remaining row. The detail
 * query maps only the first matching row. The save method updates when the model already carries
 * an ID and inserts otherwise, taking a new ID from a sequence. All members are static and keep no
 * state between calls.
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
    /// 收费站节假日流量排序帮助类
    /// </summary>
    public class BAYONETANALYSISHelper
    {
        /// <summary>
        /// 获取收费站节假日流量排序数据列表
        /// </summary>
        /// <param name="transaction">数据库事课类</param>
        /// <param name="TotalCount">数据总数</param>
        /// <param name="searchModel">搜索条件类</param>
        /// <returns>收费站节假日流量排序集合</returns>
        public static List<BAYONETANALYSISModel> GetBAYONETANALYSISList(Transaction transaction, ref int TotalCount, SearchModel<BAYONETANALYSISModel> searchModel)
        {
            List<BAYONETANALYSISModel> resultList = new List<BAYONETANALYSISModel>();
            string strWhere = "";
            string pageFilter = "";
            // With no SearchParameter no WHERE clause is built and the whole table is read; the
            // keyword filter, sort and paging below still apply.
            if (searchModel.SearchParameter != null)
            {
                // SERVERPART_IDS is named in the array passed here and is turned into its own IN
                // clause below, because it carries a comma-separated list rather than one column
                // value.
                strWhere = OperationDataHelper<BAYONETANALYSISModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS" });
                if (strWhere != "")
                {
                    // The leading space matters because strWhere is appended straight after the
                    // table name in the SELECT.
                    strWhere = " WHERE " + strWhere;
                }
                if (HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS) != "")
                {
                    // The joiner depends on whether a clause already exists. Example:
                    // SERVERPART_IDS "12, 7" with no other condition gives " WHERE SERVERPART_ID
                    // IN (12,7)"; with an existing clause it gives "... AND SERVERPART_ID IN
                    // (12,7)".
                    strWhere = strWhere + (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(HZQR.Common.TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS)) + ")";
                }
            }

            // The CATERINGGROSSMARGIN business object is used only to run SQL on the caller's
            // transaction; the table it is typed for is not the one queried here.
            BusinessModelLogging<SuperMap.RealEstate.PlatForm.Dashboard.Model.CATERINGGROSSMARGIN, SuperMap.RealEstate.PlatForm.Dashboard.References.ServiceClient, TableSchema_CATERINGGROSSMARGIN> BAYONETANALYSISBLL = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            // All rows matching the WHERE clause are fetched at once; keyword filtering, sorting
            // and paging are applied afterwards to this in-memory table.
            DataTable dt = BAYONETANALYSISBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETANALYSIS" + strWhere);
            if (searchModel.keyWord != null)
            {
                if (!string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
                {
                    // Single quotes are doubled so the value stays one string literal inside the
                    // RowFilter expression, e.g. O'Neil becomes O''Neil.
                    string keyValue = (searchModel.keyWord.Value + "").Replace("'", "''");
                    // Key may name several columns separated by commas; each gets its own LIKE
                    // test, joined with or, so a row passes if any named column contains the
                    // value. Example: Key "SERVERPART_NAME,SERVERPART_ID" with Value "5" gives
                    // "SERVERPART_NAME like '%5%' or SERVERPART_ID like '%5%'".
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
            // RowFilter and Sort act only on the view; ToTable copies the filtered, sorted rows
            // into a new table so the count and paging below see that order.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so it reports every filtered row and not only the
            // page returned.
            TotalCount = dt.Rows.Count;
            // The page to return is cut from the sorted table using PageSize and PageIndex; only
            // those rows are mapped to models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                BAYONETANALYSISModel BAYONETANALYSISModel = new BAYONETANALYSISModel();
                BindDataRowToModel(dr, BAYONETANALYSISModel);
                resultList.Add(BAYONETANALYSISModel);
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
            // A null input is treated as empty. Each piece is trimmed, kept only if int.TryParse
            // accepts it, and written back from the parsed int, so "3, abc ,012" becomes "3,12".
            foreach (string id in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // When no piece parses, the result is an empty string.
            return string.Join(",", idList);
        }

        /// <summary>
        /// 绑定datarow到model
        /// </summary>
        /// <param name="drBAYONETANALYSIS"></param>
        /// <param name="bayonetanalysisModel"></param>
        public static void BindDataRowToModel(DataRow drBAYONETANALYSIS, BAYONETANALYSISModel bayonetanalysisModel)
        {
            // Every column read in this method must exist in the row's table, or the DataRow
            // indexer throws. A DBNull value turns into an empty string, so a null column leaves
            // the model property at the value it already had.
            if (drBAYONETANALYSIS["BAYONETANALYSIS_ID"].ToString() != "")
            {
                bayonetanalysisModel.BAYONETANALYSIS_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["BAYONETANALYSIS_ID"]);
            }
            if (drBAYONETANALYSIS["SERVERPART_ID"].ToString() != "")
            {
                bayonetanalysisModel.SERVERPART_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["SERVERPART_ID"]);
            }
            // SERVERPART_NAME skips the empty check, so a null column becomes an empty string
            // instead of leaving the property untouched.
            bayonetanalysisModel.SERVERPART_NAME = drBAYONETANALYSIS["SERVERPART_NAME"].ToString();
            if (drBAYONETANALYSIS["SERVERPART_TYPE"].ToString() != "")
            {
                bayonetanalysisModel.SERVERPART_TYPE = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["SERVERPART_TYPE"]);
            }
            if (drBAYONETANALYSIS["SECTIONFLOW_NUM"].ToString() != "")
            {
                bayonetanalysisModel.SECTIONFLOW_NUM = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["SECTIONFLOW_NUM"]);
            }
            if (drBAYONETANALYSIS["SERVERPART_FLOW"].ToString() != "")
            {
                bayonetanalysisModel.SERVERPART_FLOW = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["SERVERPART_FLOW"]);
            }
            if (drBAYONETANALYSIS["MINVEHICLE_COUNT"].ToString() != "")
            {
                bayonetanalysisModel.MINVEHICLE_COUNT = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["MINVEHICLE_COUNT"]);
            }
            if (drBAYONETANALYSIS["SERVERPART_TYPERANK"].ToString() != "")
            {
                // Rank columns are read as short, flow and count columns as int, and
                // HOLIDAY_FLOWRATE as double; each parse call must match the type of its model
                // property.
                bayonetanalysisModel.SERVERPART_TYPERANK = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETANALYSIS["SERVERPART_TYPERANK"]);
            }
            if (drBAYONETANALYSIS["MINVEHICLE_TYPERANK"].ToString() != "")
            {
                bayonetanalysisModel.MINVEHICLE_TYPERANK = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETANALYSIS["MINVEHICLE_TYPERANK"]);
            }
            if (drBAYONETANALYSIS["SERVERPART_RANK"].ToString() != "")
            {
                bayonetanalysisModel.SERVERPART_RANK = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETANALYSIS["SERVERPART_RANK"]);
            }
            if (drBAYONETANALYSIS["MINVEHICLE_RANK"].ToString() != "")
            {
                bayonetanalysisModel.MINVEHICLE_RANK = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETANALYSIS["MINVEHICLE_RANK"]);
            }
            if (drBAYONETANALYSIS["HOLIDAY_FLOWRATE"].ToString() != "")
            {
                bayonetanalysisModel.HOLIDAY_FLOWRATE = HZQR.Common.TypeParseExtenions.TryParseToDouble(drBAYONETANALYSIS["HOLIDAY_FLOWRATE"]);
            }
            if (drBAYONETANALYSIS["HOLIDAY_RANK"].ToString() != "")
            {
                bayonetanalysisModel.HOLIDAY_RANK = HZQR.Common.TypeParseExtenions.TryParseToShort(drBAYONETANALYSIS["HOLIDAY_RANK"]);
            }
            if (drBAYONETANALYSIS["STATISTICS_DAYS"].ToString() != "")
            {
                bayonetanalysisModel.STATISTICS_DAYS = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["STATISTICS_DAYS"]);
            }
            if (drBAYONETANALYSIS["STATISTICS_STARTDATE"].ToString() != "")
            {
                // The statistics start and end dates are parsed as int, not DateTime; OPERATE_DATE
                // is the only column read as a DateTime.
                bayonetanalysisModel.STATISTICS_STARTDATE = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["STATISTICS_STARTDATE"]);
            }
            if (drBAYONETANALYSIS["STATISTICS_ENDDATE"].ToString() != "")
            {
                bayonetanalysisModel.STATISTICS_ENDDATE = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["STATISTICS_ENDDATE"]);
            }
            if (drBAYONETANALYSIS["OPERATE_DATE"].ToString() != "")
            {
                bayonetanalysisModel.OPERATE_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drBAYONETANALYSIS["OPERATE_DATE"]);
            }
            if (drBAYONETANALYSIS["HOLIDAY_TOTALFLOW"].ToString() != "")
            {
                // The two total-flow columns are read as decimal, unlike the other flow counts,
                // which are read as int.
                bayonetanalysisModel.HOLIDAY_TOTALFLOW = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBAYONETANALYSIS["HOLIDAY_TOTALFLOW"]);
            }
            if (drBAYONETANALYSIS["SERVERPART_TOTALFLOW"].ToString() != "")
            {
                bayonetanalysisModel.SERVERPART_TOTALFLOW = HZQR.Common.TypeParseExtenions.TryParseToDecimal(drBAYONETANALYSIS["SERVERPART_TOTALFLOW"]);
            }
            if (drBAYONETANALYSIS["HOLIDAY_INCREASE"].ToString() != "")
            {
                bayonetanalysisModel.HOLIDAY_INCREASE = HZQR.Common.TypeParseExtenions.TryParseToInt(drBAYONETANALYSIS["HOLIDAY_INCREASE"]);
            }
        }

        /// <summary>
        /// 获取收费站节假日流量排序详情
        /// </summary>
        /// <param name="transaction">数据库事课类</param>
        /// <param name="BAYONETANALYSISId">收费站节假日流量排序ID</param>
        /// <returns></returns>
        public static BAYONETANALYSISModel GetBAYONETANALYSISDetail(Transaction transaction, int BAYONETANALYSISId)
        {
            BAYONETANALYSISModel bayonetanalysisModel = new BAYONETANALYSISModel();

            string strWhere = "WHERE BAYONETANALYSIS_ID = " + BAYONETANALYSISId;

            BusinessModelLogging<SuperMap.RealEstate.PlatForm.Dashboard.Model.CATERINGGROSSMARGIN, SuperMap.RealEstate.PlatForm.Dashboard.References.ServiceClient, TableSchema_CATERINGGROSSMARGIN> BAYONETANALYSISBLL = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable dt = BAYONETANALYSISBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETANALYSIS " + strWhere);
            // Only the first row is bound. When no row matches, the caller gets a new, unpopulated
            // model, not null.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], bayonetanalysisModel);
            }
            return bayonetanalysisModel;
        }

        /// <summary>
        /// 新增或保存收费站节假日流量排序
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bayonetanalysisModel"></param>
        /// <returns></returns>
        public static bool SynchroBAYONETANALYSIS(Transaction transaction, BAYONETANALYSISModel bayonetanalysisModel)
        {
            // flag never changes, so reaching the end returns true. A missing row on update
            // returns false early, and failures in the SQL calls are not caught here.
            bool flag = true;

            string sql;
            List<string> ignoreColumn = new List<string>();
            Dictionary<string, string> sequenceColumns = new Dictionary<string, string>();
            string TableName = "PLATFORM_DASHBOARD.T_BAYONETANALYSIS";
            string primaryKeyColumn = "BAYONETANALYSIS_ID";
            string SequenceName = "SEQ_BAYONETANALYSIS";

            BusinessModelLogging<SuperMap.RealEstate.PlatForm.Dashboard.Model.CATERINGGROSSMARGIN, SuperMap.RealEstate.PlatForm.Dashboard.References.ServiceClient, TableSchema_CATERINGGROSSMARGIN> BAYONETANALYSISBLL = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            // SERVERPART_IDS is the list filter used by the list query, not a table column, so it
            // is passed to the SQL generator in ignoreColumn.
            ignoreColumn.Add("SERVERPART_IDS");
            // A non-null ID means update. The row is looked up first, and the method returns false
            // without writing anything when no such row exists.
            if (bayonetanalysisModel.BAYONETANALYSIS_ID != null)
            {
                string filter = " WHERE BAYONETANALYSIS_ID = " + bayonetanalysisModel.BAYONETANALYSIS_ID;
                // Mode 1 builds the update statement, limited by the same filter that was used for
                // the existence check.
                if (BAYONETANALYSISBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BAYONETANALYSIS" + filter).Rows.Count > 0)
                    //修改
                    sql = OperationDataHelper<BAYONETANALYSISModel>.GetTableExcuteSQL(bayonetanalysisModel, 1, TableName, primaryKeyColumn, SequenceName, sequenceColumns, ignoreColumn, filter);
                else
                    return false;
            }
            else
            {
                // NEXTVAL from DUAL takes the next value of the Oracle sequence. It is stored on
                // the model before the insert is built, so the insert is generated from a model
                // that already holds its key, and the caller's object keeps that ID after the
                // call.
                DataTable dt = BAYONETANALYSISBLL.ExecuteDataTable("SELECT " + SequenceName + ".NEXTVAL FROM DUAL");
                bayonetanalysisModel.BAYONETANALYSIS_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(dt.Rows[0][0]);
                //新增
                sql = OperationDataHelper<BAYONETANALYSISModel>.GetTableExcuteSQL(bayonetanalysisModel, 0, TableName, primaryKeyColumn, SequenceName, sequenceColumns, ignoreColumn, "");
            }
            // Both branches end here with one statement run on the caller's transaction; no commit
            // is issued in this method.
            BAYONETANALYSISBLL.ExecuteNonQuery(sql);
            return flag;
        }

        /// <summary>
        /// 删除收费站节假日流量排序
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BAYONETANALYSISId"></param>
        /// <returns></returns>
        public static bool DeleteBAYONETANALYSIS(Transaction transaction, int? BAYONETANALYSISId)
        {
            bool flag = false;
            if (!BAYONETANALYSISId.HasValue)
                return flag;
            return flag;
        }
    }
}
