/*
 * Reads, maps, saves and soft-deletes rows of PLATFORM_DASHBOARD.T_ASSETSPROFITS, running every
 * statement through a CATERINGGROSSMARGIN object built on the caller's Transaction. The list query
 * builds its WHERE clause in SQL, then applies keyword filtering, sorting and paging in memory on
 * the returned DataTable. Both the list and detail queries turn each row into a model through
 * BindDataRowToModel. Saving chooses update or insert by whether the model already carries an ID,
 * and takes a new ID from a sequence before an insert. Deleting only sets the state column to 0
 * and keeps the row.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// 获取营业额和损耗额记录列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <param name="isIncludeAll"></param>
        /// <returns></returns>
        public static List<ASSETSPROFITSExtendModel> GetASSETSPROFITSList(Transaction transaction, ref int TotalCount, SearchModel<ASSETSPROFITSExtendModel> searchModel, bool isIncludeAll = false)
        {
            // Gets one model per row of the requested page, and stays empty when nothing matches.
            List<ASSETSPROFITSExtendModel> ASSETSPROFITSExtendModelList = new List<ASSETSPROFITSExtendModel>();
            //查询条件
            string searchStr = "";
            // The keyword condition is applied later to the in-memory DataView, not in the SQL
            // sent to the database.
            string keyWordSearch = "";
            if (searchModel.SearchParameter != null)
            {
                // These eight property names are handed to GetWhereSQL as its last argument; the
                // ID lists and date bounds among them are then turned into conditions by hand
                // below.
                searchStr = OperationDataHelper<ASSETSPROFITSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SPREGIONTYPE_IDS", "SERVERPART_IDS", "PROPERTYASSETS_IDS", "HOLIDAY_TYPE_IDS", "Start_DATE", "End_DATE", "SERVERPART_NAME", "AVG_PROFIT" });
                // Each later condition starts with " WHERE " or " AND ", depending on whether
                // anything has been added yet, so the clause stays valid for any mix of set
                // parameters.
                if (searchStr != "")
                    searchStr = " WHERE " + searchStr;
                //单独处理区域
                if (searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString() != "")
                    searchStr += (searchStr == "" ? " WHERE " : " AND ") + "SPREGIONTYPE_ID IN (" + GetIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString()) + ")";
                // A comma-separated ID string becomes an IN list through GetIdList; for example
                // "3,5" gives SERVERPART_ID IN (3,5).
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                    searchStr += (searchStr == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                if (searchModel.SearchParameter.PROPERTYASSETS_IDS.TryParseToString() != "")
                    searchStr += (searchStr == "" ? " WHERE " : " AND ") + "PROPERTYASSETS_ID IN (" + GetIdList(searchModel.SearchParameter.PROPERTYASSETS_IDS.TryParseToString()) + ")";
                // HOLIDAY_TYPE_IDS filters the HOLIDAY_TYPE column, which has no _ID suffix.
                if (searchModel.SearchParameter.HOLIDAY_TYPE_IDS.TryParseToString() != "")
                    searchStr += (searchStr == "" ? " WHERE " : " AND ") + "HOLIDAY_TYPE IN (" + GetIdList(searchModel.SearchParameter.HOLIDAY_TYPE_IDS.TryParseToString()) + ")";
                // The bounds are inclusive and are appended unquoted, so STATISTICS_DATE is
                // compared as a number; BindDataRowToModel also reads that column as an int.
                if (searchModel.SearchParameter.Start_DATE != null)
                    searchStr += (searchStr == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= " + searchModel.SearchParameter.Start_DATE.Value;
                if (searchModel.SearchParameter.End_DATE != null)
                    searchStr += (searchStr == "" ? " WHERE " : " AND ") + "STATISTICS_DATE <= " + searchModel.SearchParameter.End_DATE.Value;
            }
            // Every row matching the SQL conditions is loaded, because sorting and paging happen
            // in memory afterwards.
            DataTable dataTable = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT *  FROM PLATFORM_DASHBOARD.T_ASSETSPROFITS" + searchStr, null);
            //关键词查询语句
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names, and each one gets its own LIKE test
                // against the single Value.
                string[] key = searchModel.keyWord.Key.Split(new char[] { ',' });
                // Single quotes are doubled so the value stays inside the quoted RowFilter
                // literal; for example a'b becomes a''b. A null Value becomes an empty pattern.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string s in key)
                {
                    // For example, Key "A,B" with Value "x" gives "A like '%x%' or B like '%x%'".
                    keyWordSearch += (keyWordSearch == "" ? "" : " or ") + s + " like '%" + keyValue + "%'";
                }
            }
            if (keyWordSearch != "")//有关键字查询
            {
                // RowFilter uses DataView expression syntax, so every name in Key must be a column
                // of the loaded table, or setting the filter fails.
                dataTable.DefaultView.RowFilter = keyWordSearch;//搜索后的集合
            }
            // SortStr is a DataView sort expression applied together with any filter.
            dataTable.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered, sorted view, so the count and the paging below
            // see only matching rows in sorted order.
            dataTable = dataTable.DefaultView.ToTable();
            // TotalCount is taken before paging, so it is the number of all matches and not the
            // size of the page.
            TotalCount = dataTable.Rows.Count;
            // CommonHelper cuts out the requested page by PageSize and PageIndex.
            dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dataTable.Rows)
            {
                ASSETSPROFITSExtendModel assetsprofitsModel = new ASSETSPROFITSExtendModel();
                // Passing false skips the three view-only columns that BindDataRowToModel
                // otherwise reads.
                BindDataRowToModel(dr, assetsprofitsModel, isViewModel: false);
                ASSETSPROFITSExtendModelList.Add(assetsprofitsModel);
            }
            return ASSETSPROFITSExtendModelList;
        }
        /// <summary>
        /// 将逗号分隔的ID串整理为只含数字的列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetIdList(string ids)
        {
            // Gets an SQL IN list that holds only integers, whatever text the caller sent.
            List<string> idList = new List<string>();
            foreach (string id in (ids ?? "").Split(','))
            {
                int value;
                // Entries that do not parse as int are dropped, and the ones that do are rewritten
                // from the parsed value, so "a,007, 9" yields "7,9".
                if (int.TryParse(id, out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // When nothing parses, "NULL" is returned, so the query becomes IN (NULL), which
            // matches no row, instead of an empty IN list that the database would reject.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
        /// <summary>
        /// 绑定数据行到营业额和损耗额记录对象
        /// </summary>
        /// <param name="drASSETSPROFITS"></param>
        /// <param name="assetsprofitsModel"></param>
        /// <param name="isViewModel">是否视图model</param>
        public static void BindDataRowToModel(DataRow drASSETSPROFITS, ASSETSPROFITSExtendModel assetsprofitsModel, bool isViewModel = false)
        {
            // Each numeric column is set only when its cell text is non-empty. A DBNull cell has
            // empty text, so it leaves the model property at its default.
            if (drASSETSPROFITS["ASSETSPROFITS_ID"].ToString() != "")
            {
                assetsprofitsModel.ASSETSPROFITS_ID = drASSETSPROFITS["ASSETSPROFITS_ID"].TryParseToInt();
            }
            if (drASSETSPROFITS["STATISTICS_DATE"].ToString() != "")
            {
                assetsprofitsModel.STATISTICS_DATE = drASSETSPROFITS["STATISTICS_DATE"].TryParseToInt();
            }
            if (drASSETSPROFITS["SPREGIONTYPE_ID"].ToString() != "")
            {
                assetsprofitsModel.SPREGIONTYPE_ID = drASSETSPROFITS["SPREGIONTYPE_ID"].TryParseToInt();
            }
            // Text columns are copied directly, so a DBNull cell becomes an empty string.
            assetsprofitsModel.SPREGIONTYPE_NAME = drASSETSPROFITS["SPREGIONTYPE_NAME"].ToString();
            if (drASSETSPROFITS["SERVERPART_ID"].ToString() != "")
            {
                assetsprofitsModel.SERVERPART_ID = drASSETSPROFITS["SERVERPART_ID"].TryParseToInt();
            }
            assetsprofitsModel.SERVERPART_CODE = drASSETSPROFITS["SERVERPART_CODE"].ToString();
            if (drASSETSPROFITS["PROPERTYASSETS_ID"].ToString() != "")
            {
                assetsprofitsModel.PROPERTYASSETS_ID = drASSETSPROFITS["PROPERTYASSETS_ID"].TryParseToInt();
            }
            if (drASSETSPROFITS["PROPERTYASSETS_REGION"].ToString() != "")
            {
                assetsprofitsModel.PROPERTYASSETS_REGION = drASSETSPROFITS["PROPERTYASSETS_REGION"].TryParseToShort();
            }
            if (drASSETSPROFITS["PROPERTYASSETS_AREA"].ToString() != "")
            {
                assetsprofitsModel.PROPERTYASSETS_AREA = Convert.ToDouble(drASSETSPROFITS["PROPERTYASSETS_AREA"].TryParseToDouble());
            }
            assetsprofitsModel.SERVERPARTSHOP_ID = drASSETSPROFITS["SERVERPARTSHOP_ID"].ToString();
            assetsprofitsModel.BUSINESS_TRADE = drASSETSPROFITS["BUSINESS_TRADE"].ToString();
            // BUSINESS_TRADE holding several comma-separated values is cut down to the first one;
            // for example "12,15" becomes "12", while a single value is kept as it is.
            if (!string.IsNullOrEmpty(assetsprofitsModel.BUSINESS_TRADE))
            {
                string[] bt = assetsprofitsModel.BUSINESS_TRADE.Split(',');
                assetsprofitsModel.BUSINESS_TRADE = bt.Length > 1 ? bt[0] : assetsprofitsModel.BUSINESS_TRADE;
            }
            if (drASSETSPROFITS["MONTHDAYS"].ToString() != "")
            {
                assetsprofitsModel.MONTHDAYS = drASSETSPROFITS["MONTHDAYS"].TryParseToShort();
            }
            if (drASSETSPROFITS["ASSETSPROFITS_DAY"].ToString() != "")
            {
                assetsprofitsModel.ASSETSPROFITS_DAY = drASSETSPROFITS["ASSETSPROFITS_DAY"].TryParseToShort();
            }
            if (drASSETSPROFITS["ASSETSPROFITS_CLOSEDAY"].ToString() != "")
            {
                assetsprofitsModel.ASSETSPROFITS_CLOSEDAY = drASSETSPROFITS["ASSETSPROFITS_CLOSEDAY"].TryParseToShort();
            }
            if (drASSETSPROFITS["SERVERPART_FLOWDAYS"].ToString() != "")
            {
                assetsprofitsModel.SERVERPART_FLOWDAYS = drASSETSPROFITS["SERVERPART_FLOWDAYS"].TryParseToInt();
            }
            if (drASSETSPROFITS["SERVERPART_FLOW"].ToString() != "")
            {
                assetsprofitsModel.SERVERPART_FLOW = drASSETSPROFITS["SERVERPART_FLOW"].TryParseToInt();
            }
            if (drASSETSPROFITS["REVENUE_AMOUNT"].ToString() != "")
            {
                assetsprofitsModel.REVENUE_AMOUNT = Convert.ToDouble(drASSETSPROFITS["REVENUE_AMOUNT"].TryParseToDouble());
            }
            if (drASSETSPROFITS["WEEKDAY_AMOUNT"].ToString() != "")
            {
                assetsprofitsModel.WEEKDAY_AMOUNT = Convert.ToDouble(drASSETSPROFITS["WEEKDAY_AMOUNT"].TryParseToDouble());
            }
            if (drASSETSPROFITS["WEEKEND_DAYS"].ToString() != "")
            {
                assetsprofitsModel.WEEKEND_DAYS = drASSETSPROFITS["WEEKEND_DAYS"].TryParseToInt();
            }
            if (drASSETSPROFITS["WEEKEND_AMOUNT"].ToString() != "")
            {
                assetsprofitsModel.WEEKEND_AMOUNT = Convert.ToDouble(drASSETSPROFITS["WEEKEND_AMOUNT"].TryParseToDouble());
            }
            if (drASSETSPROFITS["HOLIDAY_TYPE"].ToString() != "")
            {
                assetsprofitsModel.HOLIDAY_TYPE = drASSETSPROFITS["HOLIDAY_TYPE"].TryParseToShort();
            }
            if (drASSETSPROFITS["ASSETSPROFITS_STATE"].ToString() != "")
            {
                assetsprofitsModel.ASSETSPROFITS_STATE = drASSETSPROFITS["ASSETSPROFITS_STATE"].TryParseToShort();
            }
            if (drASSETSPROFITS["LOSS_AMOUNT"].ToString() != "")
            {
                assetsprofitsModel.LOSS_AMOUNT = Convert.ToDouble(drASSETSPROFITS["LOSS_AMOUNT"].TryParseToDouble());
            }
            if (drASSETSPROFITS["WEEKDAY_AVG"].ToString() != "")
            {
                assetsprofitsModel.WEEKDAY_AVG = Convert.ToDouble(drASSETSPROFITS["WEEKDAY_AVG"].TryParseToShort());
            }
            if (drASSETSPROFITS["WEEKEND_AVG"].ToString() != "")
            {
                assetsprofitsModel.WEEKEND_AVG = Convert.ToDouble(drASSETSPROFITS["WEEKEND_AVG"].TryParseToShort());
            }
            // Unlike the other text columns, DETAIL_DATA is assigned only when non-empty, so an
            // empty cell keeps the model's default value.
            if (drASSETSPROFITS["DETAIL_DATA"].ToString() != "")
            {
                assetsprofitsModel.DETAIL_DATA = drASSETSPROFITS["DETAIL_DATA"].ToString();
            }
            assetsprofitsModel.ASSETSPROFITS_DESC = drASSETSPROFITS["ASSETSPROFITS_DESC"].ToString();
            if (drASSETSPROFITS["STAFF_ID"].ToString() != "")
            {
                assetsprofitsModel.STAFF_ID = drASSETSPROFITS["STAFF_ID"].TryParseToInt();
            }
            assetsprofitsModel.STAFF_NAME = drASSETSPROFITS["STAFF_NAME"].ToString();
            if (drASSETSPROFITS["OPRATE_DATE"].ToString() != "")
            {
                assetsprofitsModel.OPRATE_DATE = drASSETSPROFITS["OPRATE_DATE"].TryParseToDateTime();
            }
            // The next three columns are read only for view rows. The DataRow indexer throws for a
            // column the row's table lacks, so true must only be passed for rows that carry these
            // columns.
            if (isViewModel)
            {
                if (drASSETSPROFITS["PROPERTYASSETS_CODE"].ToString() != "")
                {
                    assetsprofitsModel.PROPERTYASSETS_CODE = drASSETSPROFITS["PROPERTYASSETS_CODE"].ToString();
                }
                if (drASSETSPROFITS["SHOPSHORTNAME"].ToString() != "")
                {
                    // The SHOPSHORTNAME column fills SERVERPARTSHOP_NAME.
                    assetsprofitsModel.SERVERPARTSHOP_NAME = drASSETSPROFITS["SHOPSHORTNAME"].ToString();
                }
                if (drASSETSPROFITS["BUSINESS_TRADENAME"].ToString() != "")
                {
                    assetsprofitsModel.BUSINESS_TRADENAME = drASSETSPROFITS["BUSINESS_TRADENAME"].ToString();
                }
            }
        }
        /// <summary>   
        /// 获取营业额和损耗额记录信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ASSETSPROFITSId"></param>
        /// <returns></returns>
        public static ASSETSPROFITSExtendModel GetASSETSPROFITSDetail(Transaction transaction, int ASSETSPROFITSId)
        {
            // This new model is returned even when no row is found, so a caller gets an empty
            // model rather than null and must check its ID.
            ASSETSPROFITSExtendModel ASSETSPROFITSExtendModel = new ASSETSPROFITSExtendModel();

            string strWhereSql = "WHERE ASSETSPROFITS_ID = " + ASSETSPROFITSId.ToString();

            DataTable dataTable = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_ASSETSPROFITS " + strWhereSql, null);
            // Only the first returned row is bound.
            if (dataTable.Rows.Count > 0)
            {
                BindDataRowToModel(dataTable.Rows[0], ASSETSPROFITSExtendModel, false);
            }
            return ASSETSPROFITSExtendModel;

        }
        /// <summary>
        /// 保存营业额和损耗额记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="assetsprofitsModel"></param>
        /// <returns></returns>
        public static bool SynchroASSETSPROFITS(Transaction transaction, ASSETSPROFITSModel assetsprofitsModel)
        {
            // flage is never changed, so a call that gets through returns true; the only false
            // return is the update branch finding no row.
            bool flage = true;

            string excuteSQL;

            #region 参数准备及主表数据SQL执行部分
            // columns, together with the empty excludeColumn, is passed to GetTableExcuteSQL along
            // with the table, key column and sequence names. It holds the same eight property
            // names the list query hands to GetWhereSQL.
            List<string> columns = new List<string>();
            Dictionary<string, string> excludeColumn = new Dictionary<string, string>();
            string talbeName = "PLATFORM_DASHBOARD.T_ASSETSPROFITS";
            string idColume = "ASSETSPROFITS_ID";//主键ID
            string seq = "SEQ_ASSETSPROFITS";//主键序列
            CATERINGGROSSMARGIN CATERINGGROSSMARGIN = new CATERINGGROSSMARGIN(transaction);
            columns.Add("SPREGIONTYPE_IDS");
            columns.Add("PROPERTYASSETS_IDS");
            columns.Add("SERVERPART_IDS");
            columns.Add("HOLIDAY_TYPE_IDS");
            columns.Add("Start_DATE");
            columns.Add("End_DATE");
            columns.Add("SERVERPART_NAME");
            columns.Add("AVG_PROFIT");
            #endregion
            // A non-null ID means update, and the row must already exist; otherwise false is
            // returned and nothing is written.
            if (assetsprofitsModel.ASSETSPROFITS_ID != null)
            {
                string strWhereSql = " WHERE ASSETSPROFITS_ID = " + assetsprofitsModel.ASSETSPROFITS_ID.ToString();
                if (CATERINGGROSSMARGIN.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_ASSETSPROFITS" + strWhereSql).Rows.Count > 0)
                {
                    // Mode 1 with the WHERE clause builds the update statement, while the insert
                    // branch below uses mode 0 and an empty WHERE.
                    excuteSQL = OperationDataHelper<ASSETSPROFITSModel>.GetTableExcuteSQL(assetsprofitsModel, 1, talbeName, idColume, seq, excludeColumn, columns, strWhereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new key is drawn from the Oracle sequence through DUAL before the insert is
                // built. It is written back into the model, so the caller can read the new row's
                // ID afterwards.
                DataTable dt1 = CATERINGGROSSMARGIN.ExecuteDataTable("SELECT " + seq + ".NEXTVAL FROM DUAL");
                assetsprofitsModel.ASSETSPROFITS_ID = Convert.ToInt32(dt1.Rows[0][0].TryParseToInt());
                excuteSQL = OperationDataHelper<ASSETSPROFITSModel>.GetTableExcuteSQL(assetsprofitsModel, 0, talbeName, idColume, seq, excludeColumn, columns, "");
            }
            // The update or insert runs on the same object, and so on the caller's transaction.
            CATERINGGROSSMARGIN.ExecuteNonQuery(excuteSQL);
            return flage;
        }
        /// <summary>
        /// 删除营业额和损耗额记录记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ASSETSPROFITSId"></param>
        /// <returns></returns>
        public static bool DeleteASSETSPROFITS(Transaction transaction, int? ASSETSPROFITSId)
        {
            // Stays false for a null ID, or when no row has that ID.
            bool flag = false;
            if (ASSETSPROFITSId != null)
            {
                // This is a soft delete: the row is kept and its state is set to 0.
                // GetASSETSPROFITSList adds no state condition of its own, so such rows still come
                // back unless the search parameter filters on ASSETSPROFITS_STATE.
                string sql = "UPDATE PLATFORM_DASHBOARD.T_ASSETSPROFITS SET ASSETSPROFITS_STATE = " + 0 + " WHERE ASSETSPROFITS_ID = " + ASSETSPROFITSId;
                // A positive affected-row count means a row with that ID existed and was marked.
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(sql) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
