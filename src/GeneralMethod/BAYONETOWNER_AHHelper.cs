/*
 * Reads vehicle stay records from the T_BAYONETOWNER_AH table and the
 * HIGHWAY_SELLDATA.V_BAYONETOWNER_AH view and turns the rows into BAYONETOWNER_AHModel objects.
 * There are three ways in: a paged search, a lookup of one record by id, and an unpaged list built
 * from separate filter arguments. Each of them narrows rows in SQL first. It then applies an
 * optional keyword RowFilter and a Sort on the DataTable's DefaultView. Finally it calls ToTable
 * so that later steps work on the filtered and sorted copy. The unpaged list fills its models
 * through BindDataRowToBayonetOwner_AH, which copies only the columns the query actually returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GARNETO.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;


namespace AlsaRen.Common.GeneralMethod
{
    public class BAYONETOWNER_AHHelper
    {
        /// <summary>
        /// Paged search. TotalCount is filled through ref with the number of rows that match after
        /// the keyword filter, counted before the page is cut out, so callers can work out how many
        /// pages there are.
        /// </summary>
        public static List<BAYONETOWNER_AHModel> GetBAYONETOWNER_AHList(Transaction transaction, ref int TotalCount, SearchModel<BAYONETOWNER_AHModel> searchModel)
        {
            List<BAYONETOWNER_AHModel> list = new List<BAYONETOWNER_AHModel>();
            string searchSql = "";
            string keySql = "";
            // With no SearchParameter the query has no WHERE clause and reads the whole table
            // before any in-memory filtering.
            if (searchModel.SearchParameter != null)
            {
                searchSql = OperationDataHelper<BAYONETOWNER_AHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // GetWhereSQL can return an empty string when no property is set; WHERE is added
                // only when there is at least one condition.
                if (searchSql != "")
                {
                    searchSql = " WHERE " + searchSql;
                }

            }

            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETOWNER_AH" + searchSql);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] arrSearchKey = searchModel.keyWord.Key.Split(',');
                foreach (string strKey in arrSearchKey)
                {
                    // Builds an OR chain over the listed columns with the same value, e.g. Key
                    // "SERVERPART_NAME,LICENSE_PLATE" and Value "A1" give "SERVERPART_NAME like
                    // '%A1%' or LICENSE_PLATE like '%A1%'".
                    keySql = keySql + (keySql == "" ? "" : " or ") + strKey + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }

            if (keySql != "")
            {
                // The keyword match runs in memory through DataView RowFilter syntax, not in the
                // database, so it only sees rows that passed the SQL WHERE.
                dt.DefaultView.RowFilter = keySql;
            }

            //排序
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the view's filtered and sorted rows into a new table; without it,
            // Rows.Count and paging would still see every fetched row in the original order.
            dt = dt.DefaultView.ToTable();

            // Taken before paging, so it is the full match count and not the size of one page.
            TotalCount = dt.Rows.Count;

            //分页
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow row in dt.Rows)
            {
                BAYONETOWNER_AHModel bayonetowner_ahModel = new BAYONETOWNER_AHModel();

                // Columns are read by name, so every one of them must exist in T_BAYONETOWNER_AH
                // or the indexer throws.
                bayonetowner_ahModel.BAYONETOWNER_ID = row["BAYONETOWNER_ID"].TryParseToInt();
                bayonetowner_ahModel.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt();
                bayonetowner_ahModel.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                bayonetowner_ahModel.SERVERPART_REGION = row["SERVERPART_REGION"].ToString();
                bayonetowner_ahModel.VEHICLE_TYPE = row["VEHICLE_TYPE"].ToString();
                bayonetowner_ahModel.LICENSE_PLATE = row["LICENSE_PLATE"].ToString();
                bayonetowner_ahModel.VEHICLE_COUNT = row["VEHICLE_COUNT"].TryParseToInt();
                bayonetowner_ahModel.STAY_TIMES = row["STAY_TIMES"].TryParseToDouble();
                bayonetowner_ahModel.STATISTICS_DATE = row["STATISTICS_DATE"].TryParseToInt();
                bayonetowner_ahModel.OPERATE_DATE = row["OPERATE_DATE"].TryParseToLong();
                bayonetowner_ahModel.AVGSTAY_TIMES = row["AVGSTAY_TIMES"].TryParseToDouble();
                bayonetowner_ahModel.STAY_TIMESCOUNT = row["STAY_TIMESCOUNT"].TryParseToInt();
                list.Add(bayonetowner_ahModel);
            }

            return list;
        }

        /// <summary>
        /// Returns a new, unfilled model when no row matches, so callers cannot tell a missing
        /// record apart from one whose fields hold default values.
        /// </summary>
        public static BAYONETOWNER_AHModel GetBAYONETOWNER_AHDetail(Transaction transaction, int BAYONETOWNER_AHId)
        {
            BAYONETOWNER_AHModel bayonetowner_ahModel = new BAYONETOWNER_AHModel();

            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETOWNER_AH WHERE BAYONETOWNER_AH_ID = " + BAYONETOWNER_AHId.ToString());
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                bayonetowner_ahModel.BAYONETOWNER_ID = dr["BAYONETOWNER_ID"].TryParseToInt();
                bayonetowner_ahModel.SERVERPART_ID = dr["SERVERPART_ID"].TryParseToInt();
                bayonetowner_ahModel.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
                bayonetowner_ahModel.SERVERPART_REGION = dr["SERVERPART_REGION"].ToString();
                bayonetowner_ahModel.VEHICLE_TYPE = dr["VEHICLE_TYPE"].ToString();
                bayonetowner_ahModel.LICENSE_PLATE = dr["LICENSE_PLATE"].ToString();
                bayonetowner_ahModel.VEHICLE_COUNT = dr["VEHICLE_COUNT"].TryParseToInt();
                bayonetowner_ahModel.STAY_TIMES = dr["STAY_TIMES"].TryParseToDouble();
                bayonetowner_ahModel.STATISTICS_DATE = dr["STATISTICS_DATE"].TryParseToInt();
                bayonetowner_ahModel.OPERATE_DATE = dr["OPERATE_DATE"].TryParseToLong();
                bayonetowner_ahModel.AVGSTAY_TIMES = dr["AVGSTAY_TIMES"].TryParseToDouble();
                bayonetowner_ahModel.STAY_TIMESCOUNT = dr["STAY_TIMESCOUNT"].TryParseToInt();
            }

            return bayonetowner_ahModel;
        }

        /// <summary>
        /// Unpaged list over the view: optional exact filters go into SQL, while keyword and sort
        /// are applied in memory; every matching row is returned and no count is produced.
        /// </summary>
        public static List<BAYONETOWNER_AHModel> GetBayonetOwnerAHList(Transaction transaction, int? serverPartId, string vehicleType, string searchKey, string searchValue, string sortKey, string sortStr, string statisticsStartTime, string statisticsEndTime)
        {
            List<BAYONETOWNER_AHModel> bayonetownerahlist = new List<BAYONETOWNER_AHModel>();
            StringBuilder sbWhere = new StringBuilder();
            long startDate, endDate;
            // The id is an integer, so it is formatted straight into the SQL text.
            if (serverPartId.HasValue)
                sbWhere.Append(string.Format(" AND SERVERPART_ID = {0}", serverPartId));
            if (!string.IsNullOrWhiteSpace(vehicleType))
                sbWhere.Append(" AND VEHICLE_TYPE = '" + vehicleType.Replace("'", "''") + "'");
            // Bounds that do not parse as a long are dropped without notice instead of failing, so
            // "abc" means there is no lower bound.
            if (!string.IsNullOrWhiteSpace(statisticsStartTime) && long.TryParse(statisticsStartTime.Trim(), out startDate))
                sbWhere.Append(" AND STATISTICS_DATE >= " + startDate + " ");
            if (!string.IsNullOrWhiteSpace(statisticsEndTime) && long.TryParse(statisticsEndTime.Trim(), out endDate))
                sbWhere.Append(" AND STATISTICS_DATE <= " + endDate + " ");

            // WHERE 1=1 lets every optional condition begin with " AND " without checking whether
            // it is the first one.
            string sqlStr = string.Format(@"SELECT BAYONETOWNER_ID,SERVERPART_NAME,SERVERPART_REGION,VEHICLE_TYPE,LICENSE_PLATE,VEHICLE_COUNT,
                STAY_TIMES,AVGSTAY_TIMES,STATISTICS_DATE FROM HIGHWAY_SELLDATA.V_BAYONETOWNER_AH WHERE 1=1 {0}", sbWhere);
            DataTable dtbayonetownerah = new ENDACCOUNT(transaction).ExecuteDataTable(sqlStr);

            // Keyword filtering needs both the comma-separated column list and the search text;
            // with either one blank, all fetched rows are kept.
            if (!string.IsNullOrWhiteSpace(searchKey) && !string.IsNullOrWhiteSpace(searchValue))
            {
                string rowFilter = string.Empty;
                string[] arrKey = searchKey.Split(',');
                foreach (var item in arrKey)
                {
                    // The first term gets no "or" because rowFilter is still blank; later terms
                    // are joined with " or ".
                    rowFilter += string.IsNullOrWhiteSpace(rowFilter) ? " " + item + " like '%" + searchValue + "%'" : " or " + item + " like '%" + searchValue + "%'";
                }
                dtbayonetownerah.DefaultView.RowFilter = rowFilter;
            }
            if (!string.IsNullOrWhiteSpace(sortKey) && !string.IsNullOrWhiteSpace(sortStr))
            {
                // The column and the direction are concatenated as given, e.g. "VEHICLE_COUNT" and
                // "DESC".
                dtbayonetownerah.DefaultView.Sort = " " + sortKey + " " + sortStr;
            }
            //排序
            else
            {
                // Without both sort parts, rows come newest id first.
                dtbayonetownerah.DefaultView.Sort = "BAYONETOWNER_ID DESC";
            }

            dtbayonetownerah = dtbayonetownerah.DefaultView.ToTable();
            foreach (DataRow dr in dtbayonetownerah.Rows)
            {
                bayonetownerahlist.Add(BindDataRowToBayonetOwner_AH(dr, dtbayonetownerah.Columns));
            }
            return bayonetownerahlist;
        }

        /// <summary>
        /// Copies only the columns present in the given collection, so it works with partial SELECT
        /// lists such as the one above, which leaves out SERVERPART_ID and OPERATE_DATE.
        /// </summary>
        public static BAYONETOWNER_AHModel BindDataRowToBayonetOwner_AH(DataRow dr, DataColumnCollection columns)
        {
            BAYONETOWNER_AHModel bayonetownerahModel = new BAYONETOWNER_AHModel();
            if (columns.Contains("SERVERPART_NAME"))
                bayonetownerahModel.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
            if (columns.Contains("SERVERPART_REGION"))
                bayonetownerahModel.SERVERPART_REGION = dr["SERVERPART_REGION"].ToString();
            if (columns.Contains("VEHICLE_TYPE"))
                bayonetownerahModel.VEHICLE_TYPE = dr["VEHICLE_TYPE"].ToString();
            if (columns.Contains("LICENSE_PLATE"))
                bayonetownerahModel.LICENSE_PLATE = dr["LICENSE_PLATE"].ToString();
            // Numeric columns are also skipped when they hold DBNull, which leaves the model's own
            // default in place instead of parsing a null.
            if (columns.Contains("VEHICLE_COUNT") && !dr.IsNull("VEHICLE_COUNT"))
                bayonetownerahModel.VEHICLE_COUNT = dr["VEHICLE_COUNT"].TryParseToInt();
            if (columns.Contains("STAY_TIMES") && !dr.IsNull("STAY_TIMES"))
            {
                // The stored value is divided by 60 and rounded to two decimals, e.g. 125 becomes
                // 2.08; AVGSTAY_TIMES is converted the same way.
                bayonetownerahModel.STAY_TIMES = Math.Round(dr["STAY_TIMES"].TryParseToDouble() / 60, 2);//分钟
            }
            if (columns.Contains("AVGSTAY_TIMES") && !dr.IsNull("AVGSTAY_TIMES"))
            {
                bayonetownerahModel.AVGSTAY_TIMES = Math.Round(dr["AVGSTAY_TIMES"].TryParseToDouble() / 60, 2);//分钟
            }
            if (columns.Contains("STATISTICS_DATE") && !dr.IsNull("STATISTICS_DATE"))
            {
                bayonetownerahModel.STATISTICS_DATE = dr["STATISTICS_DATE"].TryParseToInt();
            }
            return bayonetownerahModel;
        }
    }
}
