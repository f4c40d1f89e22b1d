/*
 * Loads business project rows from CONTRACT_STORAGE.T_BUSINESSPROJECT and turns them into
 * BUSINESSPROJECTModel lists. The main list method builds an SQL WHERE clause from the search
 * parameters, runs the query, and then works in memory on the DataTable: it adds per-project
 * period counts from the royalty table, applies keyword filtering and sorting, fills summary
 * counters, pages the rows and joins server part data. Each row becomes a model through
 * BindDataRowToModel. A lighter list method runs the same query and keyword, sort and paging steps
 * with only the server part filter and no extra fields.
 */
using SuperMap.RealEstate.Contract.Storage.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common.Common;
using System.Data;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// BUSINESSPROJECT 相关方法
    /// </summary>
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// 获取BUSINESSPROJECT列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BUSINESSPROJECTModel> GetBUSINESSPROJECTList(Transaction transaction, SearchModel<BUSINESSPROJECTModel> searchModel)
        {
            // The total count and summary list are throwaway locals here, so callers of this
            // overload get only the page of models.
            int totalCount = 0;
            List<CommonModel> sumaryList = new List<CommonModel>();
            return GetBUSINESSPROJECTList(transaction, ref totalCount, searchModel, ref sumaryList);
        }
        /// <summary>
        /// 获取BUSINESSPROJECT列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <param name="TotalCount">数据库中数据总条数</param>
        /// <returns></returns>
        public static List<BUSINESSPROJECTModel> GetBUSINESSPROJECTList(Transaction transaction, ref int TotalCount, SearchModel<BUSINESSPROJECTModel> searchModel, ref List<CommonModel> summaryList)
        {
            // Builds the full project list. Filtering happens in two stages: SQL conditions from
            // SearchParameter, then an in-memory keyword RowFilter. TotalCount and summaryList are
            // filled only when the query returns rows; otherwise both keep whatever the caller
            // passed in.
            List<BUSINESSPROJECTModel> businessprojectModelList = new List<BUSINESSPROJECTModel>();
            bool isShare = false;
            string whereSQL = "";
            string whereKeyWordSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // Only an explicit true turns sharing on; null or false leave isShare false.
                isShare = searchModel.SearchParameter.ShowShare == true;
                // Several names in this array (the date ranges, shop id, server part ids, due
                // dates and the state and type searches) get hand-built clauses below; the
                // generated text, if any, is the base the later clauses are joined to with AND.
                whereSQL = OperationDataHelper<BUSINESSPROJECTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "PROJECT_STARTDATE", "PROJECT_ENDDATE" ,"SERVERPARTSHOP_ID", "SERVERPART_IDS", "CLOSED_DATE_Start", "CLOSED_DATE_End","EXPIREDAYS", "ShowShare","ProjectStateSearch", "ProjectTypeSearch", "DueDate_Start", "DueDate_End" , "Period_Count" , "Period_AvgAmount" ,"Project_ICO" ,"LogList", "SwitchLogList" });
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_ID))
                {
                    // Wrapping the stored list in commas makes the LIKE match whole elements only.
                    // For example, ',3,15,7,' LIKE '%,15,%' matches, but a search for 5 does not
                    // match 15 or 51.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "',' || SERVERPARTSHOP_ID || ',' LIKE '%," + searchModel.SearchParameter.SERVERPARTSHOP_ID.Replace("'", "''") + ",%'";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    // Keeps only the elements that parse as long after trimming, so "12,x,34"
                    // becomes "12,34" before it goes into the IN list.
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',').Where(o => long.TryParse(o.Trim(), out _)));
                    // The alias A given to the main table in the final SELECT is what this
                    // correlated EXISTS refers to; it links a project to server parts through the
                    // registered compact tables.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT B,CONTRACT_STORAGE.T_RTBUSINESSPROJECT C WHERE A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND B.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND B.SERVERPART_ID IN (" + serverpartIds + "))";
                }
                // Keeps projects that start on or before the given start value; together with the
                // next line this selects projects whose period covers the requested range. The
                // date text comes from ToString and must fit the TO_DATE mask.
                if (searchModel.SearchParameter.PROJECT_STARTDATE != null) whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROJECT_STARTDATE <= TO_DATE('" + searchModel.SearchParameter.PROJECT_STARTDATE.ToString().Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
                if (searchModel.SearchParameter.PROJECT_ENDDATE != null) whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROJECT_ENDDATE >= TO_DATE('" + searchModel.SearchParameter.PROJECT_ENDDATE.ToString().Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
                // CLOSED_DATE is compared as a number, with the input parsed and written as
                // yyyyMMdd, so a day becomes an eight-digit value such as the 5th of January
                // giving ...0105. DateTime.Parse throws on text it cannot read.
                if (searchModel.SearchParameter.CLOSED_DATE_Start != null) whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "CLOSED_DATE >= " + DateTime.Parse(searchModel.SearchParameter.CLOSED_DATE_Start).ToString("yyyyMMdd");
                if (searchModel.SearchParameter.CLOSED_DATE_End != null) whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "CLOSED_DATE <= " + DateTime.Parse(searchModel.SearchParameter.CLOSED_DATE_End).ToString("yyyyMMdd");
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.DueDate_Start))
                {
                    // Sets the lower bound of the due-date range from DueDate_Start.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROJECT_ENDDATE >= TO_DATE('" + searchModel.SearchParameter.DueDate_Start.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.DueDate_End))
                {
                    // When only DueDate_End is given, today's date becomes the lower bound, so the
                    // range runs from today to the end value and already-expired projects drop
                    // out.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROJECT_ENDDATE >= TO_DATE('" + DateTime.Now.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS')";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.DueDate_End))
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROJECT_ENDDATE <= TO_DATE('" + searchModel.SearchParameter.DueDate_End.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.EXPIREDAYS))
                {
                    var expireday = searchModel.SearchParameter.EXPIREDAYS;
                }
                // Each comma-separated state code adds its own clause joined with AND; codes other
                // than "0" and "1" are ignored.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.ProjectStateSearch))
                {
                    foreach (var o in searchModel.SearchParameter.ProjectStateSearch.Split(','))
                    {
                        switch (o)
                        {
                            case "0":
                                // State "0" keeps projects whose end date is before today.
                                whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROJECT_ENDDATE < TO_DATE('" + DateTime.Now.Date.ToString() + "','YYYY/MM/DD HH24:MI:SS')";
                                break;
                            case "1":
                                // State "1" keeps projects where at least one shop id in the
                                // project's comma list belongs to a shop with BUSINESS_STATE 1000
                                // or 1010, using the same whole-element comma match as above.
                                whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B WHERE B.BUSINESS_STATE IN (1000,1010) AND ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || B.SERVERPARTSHOP_ID || ',%')";
                                break;
                        }
                    }
                }
                // Type "1" keeps projects that have shop ids and "2" keeps those without; the
                // codes combine with AND, not OR, so passing "1,2" returns no rows.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.ProjectTypeSearch))
                {
                    foreach (var o in searchModel.SearchParameter.ProjectTypeSearch.Split(','))
                    {
                        switch (o)
                        {
                            case "1":
                                whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IS NOT NULL";
                                break;
                            case "2":
                                whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IS NULL";
                                break;
                        }
                    }
                }

            }
            var _businessprojectBLL = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
            // The alias A on the table is required by the EXISTS clauses built above.
            DataTable dtBUSINESSPROJECT = _businessprojectBLL.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT A" + whereSQL);
            //添加扩展字段
            dtBUSINESSPROJECT.Columns.Add("ROYALTY_PRICE", typeof(Decimal));
            // These extra columns are not in the table; they are added so later Select, Compute
            // and model-binding steps can refer to them. Only Period_Count and Period_AvgAmount
            // are written in this method.
            dtBUSINESSPROJECT.Columns.Add("EXPIREDAYS", typeof(int));
            dtBUSINESSPROJECT.Columns.Add("Period_Count", typeof(Decimal));
            dtBUSINESSPROJECT.Columns.Add("Period_AvgAmount", typeof(Decimal));
            // Enrichment, filtering, summaries and paging all sit inside this branch, so an empty
            // query result returns an empty list without touching TotalCount.
            if (dtBUSINESSPROJECT.Rows.Count>0)
            {
                List<string> StrList = CommonHelper.JoinListFromDataTable(dtBUSINESSPROJECT, "BUSINESSPROJECT_ID", "");
                var royaltyBLL = new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction);
                // Loads royalty rows for all fetched project ids in one query, then counts them
                // per project in memory.
                var dtShopRoyalty = royaltyBLL.FillDataTable("WHERE " + HZQR.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", StrList));
                foreach (DataRow dr in dtBUSINESSPROJECT.Rows)
                {
                    // Period_Count is the number of royalty rows for the project, 0 when none
                    // exist.
                    dr["Period_Count"] = dtShopRoyalty.Select("BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"]?.ToString()).Length;
                    // The zero check prevents dividing by zero; projects with no royalty rows keep
                    // Period_AvgAmount as DBNull.
                    if(TypeParseExtenions.TryParseToDecimal(dr["Period_Count"], 0) != 0)
                    {
                        // Average per period is GUARANTEE_PRICE divided by the count, rounded to 2
                        // places. For example, 12000 over 12 rows gives 1000.00, and 1000 over 3
                        // gives 333.33.
                        dr["Period_AvgAmount"] = Math.Round(TypeParseExtenions.TryParseToDecimal(dr["GUARANTEE_PRICE"], 0) / TypeParseExtenions.TryParseToDecimal(dr["Period_Count"], 0), 2);
                    }
                }
                //距下月1日的天数
                var oneMonthExpiredDays = Convert.ToDateTime(DateTime.Now.AddMonths(1).ToString("yyyy-MM-01"));
                // Days from today to the first of next month. On the 20th of a 30-day month this
                // is 11; the value is the cut-off for summary label 3000.
                int days = (oneMonthExpiredDays - DateTime.Now.Date).Days;

                if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
                {
                    foreach (var o in searchModel.keyWord.Key.Split(','))
                    {
                        // Key holds comma-separated column names and Value the search text; each
                        // becomes a LIKE term joined with OR. Key "A,B" with Value "x" gives "A
                        // like '%x%' or B like '%x%'".
                        whereKeyWordSQL += (whereKeyWordSQL == "" ? "" : " or ") + o + " like '%" + searchModel.keyWord.Value + "%'";
                    }
                }
                if (whereKeyWordSQL != "")
                {
                    // The keyword filter is applied in memory through the DataView, after the SQL
                    // query, so it uses DataTable expression syntax, not Oracle syntax.
                    dtBUSINESSPROJECT.DefaultView.RowFilter = whereKeyWordSQL;
                }
                dtBUSINESSPROJECT.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "OPERATE_DATE desc" : searchModel.SortStr;
                // ToTable copies only the rows that pass RowFilter, in the order set by Sort
                // (OPERATE_DATE descending by default), so the steps after this see the filtered
                // and sorted set.
                dtBUSINESSPROJECT = dtBUSINESSPROJECT.DefaultView.ToTable();
                // TotalCount is taken before paging, so it reports all matching rows rather than
                // the page size.
                TotalCount = dtBUSINESSPROJECT.Rows.Count;
                if(dtBUSINESSPROJECT.Rows.Count>0)
                {
                    // Summary entries are appended to the caller's list, so reusing the same list
                    // across calls accumulates entries. Each label holds a count over the whole
                    // filtered set: 1000 counts settlement modes 3000 or 4000, 2000 and 3000 count
                    // EXPIREDAYS thresholds, and 4000 sums ROYALTY_PRICE.
                    summaryList.Add(new CommonModel() { label = "1000", value = dtBUSINESSPROJECT.Select("SETTLEMENT_MODES in (3000,4000)").Length.ToString() });
                    summaryList.Add(new CommonModel() { label = "2000", value = dtBUSINESSPROJECT.Select("EXPIREDAYS > 10000000").Length.ToString() });
                    summaryList.Add(new CommonModel() { label = "3000", value = dtBUSINESSPROJECT.Select("EXPIREDAYS < " + days).Length.ToString() });
                    summaryList.Add(new CommonModel() { label = "4000", value = dtBUSINESSPROJECT.Compute("sum(ROYALTY_PRICE)", "").ToString() });
                }

                // Paging happens last, after the totals and summaries have been computed over the
                // full set.
                dtBUSINESSPROJECT = CommonHelper.GetDataTableWithPageSize(dtBUSINESSPROJECT, searchModel.PageSize, searchModel.PageIndex);

                string str_BUSINESSPROJECT_ID = CommonHelper.JoinStrFromDataTable(dtBUSINESSPROJECT, "BUSINESSPROJECT_ID", ",", "");
                string str_Compact_NAME = "";
                string str_ServerpartName = "";
                int? businessprojectpart_type = null;
                // Server part data is fetched only for the ids on the current page. The name
                // filters are empty and the type is null, and these are passed as they are.
                DataTable dtProjectServerpart = GetProjectServerpart(transaction, str_BUSINESSPROJECT_ID, str_Compact_NAME, str_ServerpartName, businessprojectpart_type);
                foreach (DataRow dr in dtBUSINESSPROJECT.Rows)
                {
                    var businessprojectModel = new BUSINESSPROJECTModel();
                    BindDataRowToModel(dr, businessprojectModel);

                    // Only the first matching server part row is used; its columns are read by
                    // position through the PROJECT_SERVERPART enum, so the column order of that
                    // table must match the enum.
                    if (dtProjectServerpart.Select("BUSINESSPROJECT_ID = " + businessprojectModel.BUSINESSPROJECT_ID).Length > 0)
                    {
                        var drSelected = dtProjectServerpart.Select("BUSINESSPROJECT_ID = " + businessprojectModel.BUSINESSPROJECT_ID)[0];
                        businessprojectModel.SERVERPART_IDS = drSelected[(int)CommonEnums.PROJECT_SERVERPART.SERVERPART_IDS].ToString();
                        businessprojectModel.SERVERPART_NAME = drSelected[(int)CommonEnums.PROJECT_SERVERPART.SERVERPART_NAME].ToString();
                        businessprojectModel.SPREGIONTYPE_IDS = drSelected[(int)CommonEnums.PROJECT_SERVERPART.SPREGIONTYPE_IDS].ToString();
                        businessprojectModel.SPREGIONTYPE_NAME = drSelected[(int)CommonEnums.PROJECT_SERVERPART.SPREGIONTYPE_NAME].ToString();
                    }
                    // An empty string here means DBNull, so the model's period fields stay unset
                    // for projects with no royalty rows.
                    if(dr["Period_Count"].ToString() != "")
                    {
                        businessprojectModel.Period_Count = TypeParseExtenions.TryParseToDecimal(dr["Period_Count"],0);
                    }
                    if (dr["Period_AvgAmount"].ToString() != "")
                    {
                        businessprojectModel.Period_AvgAmount = TypeParseExtenions.TryParseToDecimal(dr["Period_AvgAmount"], 0);
                    }
                    businessprojectModelList.Add(businessprojectModel);
                }
            }
            return businessprojectModelList;
        }

        /// <summary>
        /// 绑定一行数据到一个BUSINESSPROJECT实体
        /// </summary>
        /// <param name="drBUSINESSPROJECT">一行数据</param>
        /// <param name="businessprojectModel">定义实体</param>
        public static void BindDataRowToModel(DataRow drBUSINESSPROJECT, BUSINESSPROJECTModel businessprojectModel)
        {
            // Each listed column must exist in the row's table, or the DataRow indexer throws.
            // Nullable fields are set only when the cell is not DBNull (which gives ""), so
            // missing values stay null on the model instead of becoming 0.
            if (drBUSINESSPROJECT["BUSINESSPROJECT_ID"].ToString() != "")
            {
                businessprojectModel.BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["BUSINESSPROJECT_ID"], 0);
            }
            // String fields are copied directly, and DBNull becomes an empty string.
            businessprojectModel.BUSINESSPROJECT_NAME = drBUSINESSPROJECT["BUSINESSPROJECT_NAME"].ToString();
            businessprojectModel.SERVERPARTSHOP_ID = drBUSINESSPROJECT["SERVERPARTSHOP_ID"].ToString();
            businessprojectModel.SERVERPARTSHOP_NAME = drBUSINESSPROJECT["SERVERPARTSHOP_NAME"].ToString();
            if (drBUSINESSPROJECT["PROJECT_STARTDATE"].ToString() != "")
            {
                businessprojectModel.PROJECT_STARTDATE = TypeParseExtenions.TryParseToDateTime(drBUSINESSPROJECT["PROJECT_STARTDATE"]);
            }
            if (drBUSINESSPROJECT["PROJECT_ENDDATE"].ToString() != "")
            {
                businessprojectModel.PROJECT_ENDDATE = TypeParseExtenions.TryParseToDateTime(drBUSINESSPROJECT["PROJECT_ENDDATE"]);
            }
            if (drBUSINESSPROJECT["PROJECT_DAYS"].ToString() != "")
            {
                businessprojectModel.PROJECT_DAYS = TypeParseExtenions.TryParseToLong(drBUSINESSPROJECT["PROJECT_DAYS"], 0L);
            }
            if (drBUSINESSPROJECT["GUARANTEE_RATE"].ToString() != "")
            {
                businessprojectModel.GUARANTEE_RATE = TypeParseExtenions.TryParseToDouble(drBUSINESSPROJECT["GUARANTEE_RATE"], 0d);
            }
            if (drBUSINESSPROJECT["GUARANTEE_PRICE"].ToString() != "")
            {
                businessprojectModel.GUARANTEE_PRICE = TypeParseExtenions.TryParseToDouble(drBUSINESSPROJECT["GUARANTEE_PRICE"], 0d);
            }
            if (drBUSINESSPROJECT["OVERGUARANTEE_RATE"].ToString() != "")
            {
                businessprojectModel.OVERGUARANTEE_RATE = TypeParseExtenions.TryParseToDouble(drBUSINESSPROJECT["OVERGUARANTEE_RATE"], 0d);
            }
            if (drBUSINESSPROJECT["REGISTERCOMPACT_ID"].ToString() != "")
            {
                businessprojectModel.REGISTERCOMPACT_ID = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["REGISTERCOMPACT_ID"], 0);
            }
            businessprojectModel.COMPACT_NAME = drBUSINESSPROJECT["COMPACT_NAME"].ToString();
            if (drBUSINESSPROJECT["MULTIPROJECT_STATE"].ToString() != "")
            {
                businessprojectModel.MULTIPROJECT_STATE = TypeParseExtenions.TryParseToShort(drBUSINESSPROJECT["MULTIPROJECT_STATE"], 0);
            }
            if (drBUSINESSPROJECT["MERCHANTS_ID"].ToString() != "")
            {
                businessprojectModel.MERCHANTS_ID = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["MERCHANTS_ID"], 0);
            }
            businessprojectModel.MERCHANTS_NAME = drBUSINESSPROJECT["MERCHANTS_NAME"].ToString();
            if (drBUSINESSPROJECT["BUSINESS_TYPE"].ToString() != "")
            {
                businessprojectModel.BUSINESS_TYPE = TypeParseExtenions.TryParseToShort(drBUSINESSPROJECT["BUSINESS_TYPE"], 0);
            }
            if (drBUSINESSPROJECT["SETTLEMENT_MODES"].ToString() != "")
            {
                businessprojectModel.SETTLEMENT_MODES = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["SETTLEMENT_MODES"], 0);
            }
            if (drBUSINESSPROJECT["SETTLEMENT_CYCLE"].ToString() != "")
            {
                businessprojectModel.SETTLEMENT_CYCLE = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["SETTLEMENT_CYCLE"], 0);
            }
            if (drBUSINESSPROJECT["STAFF_ID"].ToString() != "")
            {
                businessprojectModel.STAFF_ID = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["STAFF_ID"], 0);
            }
            businessprojectModel.STAFF_NAME = drBUSINESSPROJECT["STAFF_NAME"].ToString();
            if (drBUSINESSPROJECT["OPERATE_DATE"].ToString() != "")
            {
                businessprojectModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drBUSINESSPROJECT["OPERATE_DATE"]);
            }
            if (drBUSINESSPROJECT["PROJECT_VALID"].ToString() != "")
            {
                businessprojectModel.PROJECT_VALID = TypeParseExtenions.TryParseToShort(drBUSINESSPROJECT["PROJECT_VALID"], 0);
            }
            businessprojectModel.BUSINESSPROJECT_DESC = drBUSINESSPROJECT["BUSINESSPROJECT_DESC"].ToString();
            if (drBUSINESSPROJECT["COMPACT_TYPE"].ToString() != "")
            {
                businessprojectModel.COMPACT_TYPE = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["COMPACT_TYPE"], 0);
            }
            if (drBUSINESSPROJECT["CLOSED_DATE"].ToString() != "")
            {
                // CLOSED_DATE and SWITCH_DATE go through TranslateDateTime on their text, unlike
                // the other dates, which use TryParseToDateTime.
                businessprojectModel.CLOSED_DATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSPROJECT["CLOSED_DATE"].ToString());
            }
            if (drBUSINESSPROJECT["SWITCH_DATE"].ToString() != "")
            {
                businessprojectModel.SWITCH_DATE = HZQR.Common.Common.Common.TranslateDateTime(drBUSINESSPROJECT["SWITCH_DATE"].ToString());
            }
            if (drBUSINESSPROJECT["SWITCH_MODES"].ToString() != "")
            {
                businessprojectModel.SWITCH_MODES = TypeParseExtenions.TryParseToInt(drBUSINESSPROJECT["SWITCH_MODES"], 0);
            }
        }


        /// <summary>
        /// 获取BUSINESSPROJECT列表，不含扩展字段
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BUSINESSPROJECTModel> GetBusinessPROJECTList(Transaction transaction, SearchModel<BUSINESSPROJECTModel> searchModel)
        {
            // Same query, keyword filter, default sort and paging as the full list, but only
            // SERVERPART_IDS gets special handling. No extra columns, royalty counts, summaries,
            // total count or server part names are added, and the steps run even when the query
            // returns no rows.
            List<BUSINESSPROJECTModel> businessprojectModelList = new List<BUSINESSPROJECTModel>();

            string whereSQL = "";
            string whereKeyWordSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // Only SERVERPART_IDS is named in the array; the other search fields are left to
                // GetWhereSQL.
                whereSQL = OperationDataHelper<BUSINESSPROJECTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS" });
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    // Only numeric elements are kept for the IN list, as in the full list method.
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',').Where(o => long.TryParse(o.Trim(), out _)));
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT B,CONTRACT_STORAGE.T_RTBUSINESSPROJECT C WHERE A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND B.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND B.SERVERPART_ID IN (" + serverpartIds + "))";
                }

            }
            var _businessprojectBLL = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
            DataTable dtBUSINESSPROJECT = _businessprojectBLL.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT A" + whereSQL);


            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var o in searchModel.keyWord.Key.Split(','))
                {
                    // Builds the same OR chain of LIKE terms from the comma-separated column names
                    // in Key.
                    whereKeyWordSQL += (whereKeyWordSQL == "" ? "" : " or ") + o + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (whereKeyWordSQL != "")
            {
                dtBUSINESSPROJECT.DefaultView.RowFilter = whereKeyWordSQL;
            }
            dtBUSINESSPROJECT.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "OPERATE_DATE desc" : searchModel.SortStr;
            // The filtered and sorted copy replaces the table before paging, so the page is cut
            // from the keyword-matched rows.
            dtBUSINESSPROJECT = dtBUSINESSPROJECT.DefaultView.ToTable();
            dtBUSINESSPROJECT = CommonHelper.GetDataTableWithPageSize(dtBUSINESSPROJECT, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dtBUSINESSPROJECT.Rows)
            {
                var businessprojectModel = new BUSINESSPROJECTModel();
                // Only the stored columns are bound; the server part and period properties stay at
                // their defaults.
                BindDataRowToModel(dr, businessprojectModel);
                businessprojectModelList.Add(businessprojectModel);
            }
            return businessprojectModelList;
        }


    }
}
