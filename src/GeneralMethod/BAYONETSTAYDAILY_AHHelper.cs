/*
 * Reads the daily checkpoint tables T_BAYONETDAILY_AH and T_BAYONETSTAYDAILY_AH into their models
 * and, for the daily table, adds or updates rows. The list methods share one pattern: build a
 * WHERE clause, fetch through a business object bound to the given Transaction, apply a keyword
 * RowFilter and Sort in memory, record the total, and then cut out one page. The daily list also
 * turns comma-separated id, type and date-range search fields into IN and range clauses itself.
 * BindDataRowToModel copies only non-empty daily columns and is shared by the daily list and
 * detail lookups. SynchroBAYONETDAILY_AH updates when the model carries an id and otherwise takes
 * a new id from an Oracle sequence before it inserts.
 */
using GARNETO.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    public class BAYONETSTAYDAILY_AHHelper
    {
        #region 安徽
        /// <summary>
        /// 获取卡口日统计数据（安徽）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BAYONETDAILY_AHModel> GetBAYONETDAILY_AHList(Transaction transaction, ref int TotalCount, SearchModel<BAYONETDAILY_AHModel> searchModel)
        {
            // Paged daily search; TotalCount receives the full match count, counted before paging.
            List<BAYONETDAILY_AHModel> list = new List<BAYONETDAILY_AHModel>();

            string searchSql = "";
            string keySql = "";
            //检索字段
            if (searchModel.SearchParameter != null)
            {
                // These five search-only properties are left out of the generic WHERE builder
                // because their comma lists and date ranges are turned into SQL by hand below.
                searchSql = OperationDataHelper<BAYONETDAILY_AHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS", "INOUT_TYPES", "VEHICLE_TYPES", "STATISTICS_DATE_Start", "STATISTICS_DATE_End" });
                if (searchSql != "")
                {
                    searchSql = " WHERE " + searchSql;
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Each added clause begins with WHERE if nothing came before it and with AND
                    // otherwise. The ids are cleaned by GetNumberList, so "3, x ,12" becomes
                    // "SERVERPART_ID IN (3,12)".
                    searchSql = searchSql + (searchSql == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.INOUT_TYPES.TryParseToString() != "")
                {
                    searchSql = searchSql + (searchSql == "" ? " WHERE " : " AND ") + "INOUT_TYPE IN (" + GetNumberList(searchModel.SearchParameter.INOUT_TYPES) + ")";
                }
                if (searchModel.SearchParameter.VEHICLE_TYPES.TryParseToString() != "")
                {
                    // Quotes are doubled first, and then each comma becomes a quote-comma-quote
                    // break, so "A,B" turns into VEHICLE_TYPE IN ('A','B').
                    searchSql = searchSql + (searchSql == "" ? " WHERE " : " AND ") + "VEHICLE_TYPE IN ('" + searchModel.SearchParameter.VEHICLE_TYPES.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_Start.TryParseToString() != "")
                {
                    // DateTime.Parse throws FormatException on text it cannot read. A readable
                    // date is written as an eight-digit yyyyMMdd number and compared with
                    // STATISTICS_DATE numerically.
                    searchSql = searchSql + (searchSql == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_End.TryParseToString() != "")
                {
                    searchSql = searchSql + (searchSql == "" ? " WHERE " : " AND ") + "STATISTICS_DATE <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
                }
            }

            DataTable dt = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH" + searchSql);

            //字段索引关键字
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] arrSearchKey = searchModel.keyWord.Key.Split(',');
                foreach (string strKey in arrSearchKey)
                {
                    // Same OR chain of like terms over the listed columns as in the other list
                    // methods, applied below as an in-memory RowFilter.
                    keySql = keySql + (keySql == "" ? "" : " or ") + strKey + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }

            if (keySql != "")
            {
                dt.DefaultView.RowFilter = keySql;
            }

            //排序
            dt.DefaultView.Sort = searchModel.SortStr;

            // Materializes the filtered and sorted view so that the count and the paging both work
            // on the narrowed rows.
            dt = dt.DefaultView.ToTable();

            // Counted before paging, so this is the total across all pages.
            TotalCount = dt.Rows.Count;

            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow row in dt.Rows)
            {
                BAYONETDAILY_AHModel bayonetdaily_ahModel = new BAYONETDAILY_AHModel();
                BindDataRowToModel(row, bayonetdaily_ahModel);
                list.Add(bayonetdaily_ahModel);
            }

            return list;
        }

        /// <summary>
        /// Keeps only the entries that trim to a value parseable as a long, e.g. " 5,a,7 " gives
        /// "5,7"; when none qualify it returns "NULL", so the IN clause stays valid SQL and matches
        /// no rows.
        /// </summary>
        private static string GetNumberList(string values)
        {
            string numberList = string.Join(",", values.Split(',').Select(item => item.Trim()).Where(item =>
            {
                long number;
                return long.TryParse(item, out number);
            }));
            return numberList == "" ? "NULL" : numberList;
        }

        /// <summary>
        /// Fills the model passed in instead of returning a new one. Columns whose text is empty,
        /// including DBNull, whose ToString is "", leave the model's existing values untouched.
        /// </summary>
        public static void BindDataRowToModel(DataRow drBAYONETDAILY_AH, BAYONETDAILY_AHModel bayonetdaily_ahModel)
        {
            if (drBAYONETDAILY_AH["BAYONETDAILY_ID"].ToString() != "")
            {
                bayonetdaily_ahModel.BAYONETDAILY_ID = drBAYONETDAILY_AH["BAYONETDAILY_ID"].TryParseToInt();
            }
            if (drBAYONETDAILY_AH["SERVERPART_ID"].ToString() != "")
            {
                bayonetdaily_ahModel.SERVERPART_ID = drBAYONETDAILY_AH["SERVERPART_ID"].TryParseToInt();
            }
            bayonetdaily_ahModel.SERVERPART_NAME = drBAYONETDAILY_AH["SERVERPART_NAME"].ToString();
            bayonetdaily_ahModel.SERVERPART_REGION = drBAYONETDAILY_AH["SERVERPART_REGION"].ToString();
            if (drBAYONETDAILY_AH["INOUT_TYPE"].ToString() != "")
            {
                bayonetdaily_ahModel.INOUT_TYPE = drBAYONETDAILY_AH["INOUT_TYPE"].TryParseToShort();
            }
            bayonetdaily_ahModel.VEHICLE_TYPE = drBAYONETDAILY_AH["VEHICLE_TYPE"].ToString();
            if (drBAYONETDAILY_AH["VEHICLE_COUNT"].ToString() != "")
            {
                bayonetdaily_ahModel.VEHICLE_COUNT = drBAYONETDAILY_AH["VEHICLE_COUNT"].TryParseToInt();
            }
            // The dates are kept as raw text here rather than parsed, unlike the integer dates in
            // the stay-daily mapping below.
            if (!string.IsNullOrWhiteSpace(drBAYONETDAILY_AH["STATISTICS_DATE"].ToString()))
            {
                bayonetdaily_ahModel.STATISTICS_DATE = drBAYONETDAILY_AH["STATISTICS_DATE"].ToString();
            }
            if (!string.IsNullOrWhiteSpace(drBAYONETDAILY_AH["OPERATE_DATE"].ToString()))
            {
                bayonetdaily_ahModel.OPERATE_DATE = drBAYONETDAILY_AH["OPERATE_DATE"].ToString();
            }
        }

        /// <summary>
        /// 获取卡口日统计明细（安徽）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BAYONETDAILY_AHId"></param>
        /// <returns></returns>
        public static BAYONETDAILY_AHModel GetBAYONETDAILY_AHDetail(Transaction transaction, int BAYONETDAILY_AHId)
        {
            // Looks up one row by BAYONETDAILY_AH_ID; when there is no match it returns an
            // unfilled model.
            BAYONETDAILY_AHModel bayonetdaily_ahModel = new BAYONETDAILY_AHModel();
            string searchSql = "WHERE BAYONETDAILY_AH_ID = " + BAYONETDAILY_AHId.ToString();

            DataTable dt = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH " + searchSql);
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                BindDataRowToModel(row, bayonetdaily_ahModel);
            }

            return bayonetdaily_ahModel;
        }

        /// <summary>
        /// 新增或修改卡口日统计数据（安徽）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bayonetdaily_ahModel"></param>
        /// <returns></returns>
        public static bool SynchroBAYONETDAILY_AH(Transaction transaction, BAYONETDAILY_AHModel bayonetdaily_ahModel)
        {
            // Returns false only when an update targets an id that does not exist; otherwise it
            // runs the built statement and returns true, and any exception thrown by the database
            // call passes up to the caller.
            bool result = true;
            string tablename, idfiled, seqname, sql;
            //操作的字段
            List<string> dellist = new List<string>();
            // Carries the two date columns as preformatted text, or as the literal NULL, for
            // GetTableExcuteSQL.
            Dictionary<string, string> oprlist = new Dictionary<string, string>();

            tablename = "HIGHWAY_SELLDATA.T_BAYONETDAILY_AH";
            idfiled = "BAYONETDAILY_AH_ID";
            seqname = "SEQ_BAYONETDAILY_AH";

            ENDACCOUNT bll = new ENDACCOUNT(transaction);

            // The same five search-only property names that the list query keeps out of
            // GetWhereSQL.
            dellist.Add("SERVERPART_IDS");
            dellist.Add("INOUT_TYPES");
            dellist.Add("VEHICLE_TYPES");
            dellist.Add("STATISTICS_DATE_Start");
            dellist.Add("STATISTICS_DATE_End");

            if (!string.IsNullOrWhiteSpace(bayonetdaily_ahModel.STATISTICS_DATE))
            {
                // Parsed text is rewritten as a 14-digit yyyyMMddHHmmss string; text that
                // DateTime.Parse cannot read throws before anything is written.
                oprlist.Add("STATISTICS_DATE", DateTime.Parse(bayonetdaily_ahModel.STATISTICS_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                // A blank date becomes the unquoted word NULL, not an empty string.
                oprlist.Add("STATISTICS_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(bayonetdaily_ahModel.OPERATE_DATE))
            {
                oprlist.Add("OPERATE_DATE", DateTime.Parse(bayonetdaily_ahModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                oprlist.Add("OPERATE_DATE", "NULL");
            }
            
            // A non-null id means update, but only after confirming that the row exists.
            if (bayonetdaily_ahModel.BAYONETDAILY_ID != null)//修改
            {
                string searchSql = " WHERE BAYONETDAILY_AH_ID = " + bayonetdaily_ahModel.BAYONETDAILY_ID.ToString();

                DataTable dt = bll.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH" + searchSql);
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 together with searchSql builds an update limited to the same
                    // BAYONETDAILY_AH_ID that was just checked.
                    sql = OperationDataHelper<BAYONETDAILY_AHModel>.GetTableExcuteSQL(bayonetdaily_ahModel, 1, tablename, idfiled, seqname, oprlist, dellist, searchSql);
                }
                else
                {
                    return false;
                }
            }
            else//新增
            {
                // Takes the next value of the Oracle sequence through DUAL so that the id is known
                // before the insert is built.
                DataTable dtSql = bll.ExecuteDataTable("SELECT " + seqname + ".NEXTVAL FROM DUAL");

                // The new id is written back into the caller's model, so after the call the caller
                // can read the id of the inserted row.
                bayonetdaily_ahModel.BAYONETDAILY_ID = dtSql.Rows[0][0].TryParseToInt();

                // Mode 0 builds an insert and gets no WHERE clause.
                sql = OperationDataHelper<BAYONETDAILY_AHModel>.GetTableExcuteSQL(bayonetdaily_ahModel, 0, tablename, idfiled, seqname, oprlist, dellist);
            }

            bll.ExecuteNonQuery(sql);

            return result;
        }

        public static bool DeleteBAYONETDAILY_AH(Transaction transaction, int? BAYONETDAILY_AHId)
        {
            bool delResult = false;
            if (BAYONETDAILY_AHId != null)
            {
            }
            return delResult;
        }
        #endregion

        /// <summary>
        /// 获取卡口停留日统计数据（安徽）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BAYONETSTAYDAILY_AHModel> GetBAYONETSTAYDAILY_AHList(Transaction transaction, ref int TotalCount, SearchModel<BAYONETSTAYDAILY_AHModel> searchModel)
        {
            // Paged stay-daily search, following the same filter, sort, count and page order as
            // the daily list.
            List<BAYONETSTAYDAILY_AHModel> list = new List<BAYONETSTAYDAILY_AHModel>();

            string searchSql = "";
            string keySql = "";
            //检索字段
            if (searchModel.SearchParameter != null)
            {
                searchSql = OperationDataHelper<BAYONETSTAYDAILY_AHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (searchSql != "")
                {
                    searchSql = " WHERE " + searchSql;
                }
            }

            // Read through BAYONET with no schema prefix, unlike the daily table, which is read
            // through ENDACCOUNT as HIGHWAY_SELLDATA.T_BAYONETDAILY_AH.
            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETSTAYDAILY_AH" + searchSql);

            //字段索引关键字
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] arrSearchKey = searchModel.keyWord.Key.Split(',');
                foreach (string strKey in arrSearchKey)
                {
                    keySql = keySql + (keySql == "" ? "" : " or ") + strKey + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }

            if (keySql != "")
            {
                // Keyword matching happens in memory on the rows the SQL already returned.
                dt.DefaultView.RowFilter = keySql;
            }

            //排序
            dt.DefaultView.Sort = searchModel.SortStr;

            dt = dt.DefaultView.ToTable();

            // Set before paging, so it reflects every matching row.
            TotalCount = dt.Rows.Count;

            //分页
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow row in dt.Rows)
            {
                BAYONETSTAYDAILY_AHModel bayonetstaydaily_ahModel = new BAYONETSTAYDAILY_AHModel();
                // Unlike BindDataRowToModel, there is no empty check here: every column goes
                // through the TryParse helpers, and STATISTICS_DATE is parsed as an integer.
                bayonetstaydaily_ahModel.BAYONETSTAYDAILY_ID = row["BAYONETSTAYDAILY_ID"].TryParseToInt();
                bayonetstaydaily_ahModel.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt();
                bayonetstaydaily_ahModel.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                bayonetstaydaily_ahModel.SERVERPART_REGION = row["SERVERPART_REGION"].ToString();
                bayonetstaydaily_ahModel.INOUT_TYPE = row["INOUT_TYPE"].TryParseToShort();
                bayonetstaydaily_ahModel.VEHICLE_TYPE = row["VEHICLE_TYPE"].ToString();
                bayonetstaydaily_ahModel.STAY_TIMES = row["STAY_TIMES"].TryParseToDouble();
                bayonetstaydaily_ahModel.STATISTICS_DATE = row["STATISTICS_DATE"].TryParseToInt();
                bayonetstaydaily_ahModel.OPERATE_DATE = row["OPERATE_DATE"].TryParseToLong();
                list.Add(bayonetstaydaily_ahModel);
            }

            return list;
        }

        /// <summary>
        /// Looks up one stay row by BAYONETSTAYDAILY_AH_ID and returns an unfilled model when none
        /// is found.
        /// </summary>
        public static BAYONETSTAYDAILY_AHModel GetBAYONETSTAYDAILY_AHDetail(Transaction transaction, int BAYONETSTAYDAILY_AHId)
        {
            BAYONETSTAYDAILY_AHModel bayonetstaydaily_ahModel = new BAYONETSTAYDAILY_AHModel();

            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETSTAYDAILY_AH WHERE BAYONETSTAYDAILY_AH_ID = " + BAYONETSTAYDAILY_AHId.ToString());
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                bayonetstaydaily_ahModel.BAYONETSTAYDAILY_ID = dr["BAYONETSTAYDAILY_ID"].TryParseToInt();
                bayonetstaydaily_ahModel.SERVERPART_ID = dr["SERVERPART_ID"].TryParseToInt();
                bayonetstaydaily_ahModel.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
                bayonetstaydaily_ahModel.SERVERPART_REGION = dr["SERVERPART_REGION"].ToString();
                bayonetstaydaily_ahModel.INOUT_TYPE = dr["INOUT_TYPE"].TryParseToShort();
                bayonetstaydaily_ahModel.VEHICLE_TYPE = dr["VEHICLE_TYPE"].ToString();
                bayonetstaydaily_ahModel.STAY_TIMES = dr["STAY_TIMES"].TryParseToDouble();
                bayonetstaydaily_ahModel.STATISTICS_DATE = dr["STATISTICS_DATE"].TryParseToInt();
                bayonetstaydaily_ahModel.OPERATE_DATE = dr["OPERATE_DATE"].TryParseToLong();
            }

            return bayonetstaydaily_ahModel;
        }
    }
}
