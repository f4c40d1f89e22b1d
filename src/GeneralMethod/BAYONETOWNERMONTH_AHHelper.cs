/*
 * Reads owner-level monthly vehicle statistics and maps them onto BAYONETOWNERMONTH_AHModel
 * objects. The first two methods work on table T_BAYONETOWNERMONTH_AH. The list method applies a
 * database WHERE clause, then filters, sorts and pages in memory on the DataTable view, and the
 * detail method looks rows up by id. GetBayonetOwnerMonthAHList instead reads the view
 * V_BAYONETOWNERMONTH_AH through an ENDACCOUNT object. It builds its WHERE from optional typed
 * filters and a month range, filters and sorts in memory without paging, and maps rows through
 * BindDataRowToBAYONETOWNERMONTH_AH.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;
using System.Web;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public class BAYONETOWNERMONTH_AHHelper
    {
        /// <summary>
        /// 查询BAYONETOWNERMONTH_AH模型列表
        /// </summary>
        /// <param name="TotalCount">返回记录总数</param>
        /// <param name="searchModel">查询参数</param>
        /// <returns>BAYONETOWNERMONTH_AH模型列表</returns>
        public static List<BAYONETOWNERMONTH_AHModel> GetBAYONETOWNERMONTH_AHList(Transaction transaction, ref int TotalCount, SearchModel<AlsaRen.Common.Model.BAYONETOWNERMONTH_AHModel> searchModel)
        {
            List<BAYONETOWNERMONTH_AHModel> jsonModelData = new List<BAYONETOWNERMONTH_AHModel>();

            string Where = "";
            string keyWordWhere = "";
            // 查询条件
            if (searchModel.SearchParameter != null)
            {
                Where = OperationDataHelper<AlsaRen.Common.Model.BAYONETOWNERMONTH_AHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (Where != "")
                {
                    // The WHERE prefix is added only when the helper produced a clause, so an
                    // empty search reads the whole table.
                    Where = " WHERE " + Where;
                }
            }

            //执行SQL获取数据
            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETOWNERMONTH_AH" + Where, null, 0, 0);

            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string keyStr in searchModel.keyWord.Key.Split(new char[] { ',' }))
                {
                    // Each comma-separated column in Key gets its own LIKE test on Value, and the
                    // tests are joined with OR, so a row passes if any listed column contains the
                    // value.
                    keyWordWhere += ((keyWordWhere == "" ? "" : " or ") + keyStr + " like '%" + searchModel.keyWord.Value + "%'");
                }
            }
            if (keyWordWhere != "")
            {
                dt.DefaultView.RowFilter = keyWordWhere;
            }

            //排序
            dt.DefaultView.Sort = searchModel.SortStr;
            // The filtered, sorted copy replaces dt, so the count and the page below only see rows
            // that passed the keyword filter.
            dt = dt.DefaultView.ToTable();

            //封装模型
            TotalCount = dt.Rows.Count;
            // TotalCount was already set from the full filtered table, so it stays larger than the
            // page whenever more rows match than fit on one page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow row in dt.Rows)
            {
                BAYONETOWNERMONTH_AHModel model = new BAYONETOWNERMONTH_AHModel();
                // Numeric fields are parsed with 0 passed as the fallback, while the text fields
                // use ToString.
                model.BAYONETOWNERMONTH_ID = row["BAYONETOWNERMONTH_ID"].TryParseToInt(0);
                model.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt(0);
                model.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                model.SERVERPART_REGION = row["SERVERPART_REGION"].ToString();
                model.VEHICLE_TYPE = row["VEHICLE_TYPE"].ToString();
                model.LICENSE_PLATE = row["LICENSE_PLATE"].ToString();
                model.VEHICLE_COUNT = row["VEHICLE_COUNT"].TryParseToInt(0);
                model.AVGVEHICLE_COUNT = row["AVGVEHICLE_COUNT"].TryParseToInt(0);
                model.STAY_TIMES = row["STAY_TIMES"].TryParseToDouble(0);
                model.STAY_TIMESCOUNT = row["STAY_TIMESCOUNT"].TryParseToInt(0);
                model.AVGSTAY_TIMES = row["AVGSTAY_TIMES"].TryParseToDouble(0);
                model.STATISTICS_MONTH = row["STATISTICS_MONTH"].TryParseToInt(0);
                model.OPERATE_DATE = row["OPERATE_DATE"].TryParseToLong(0);
                model.RANK_NUM = row["RANK_NUM"].TryParseToShort(0);
                jsonModelData.Add(model);
            }

            return jsonModelData;
        }

        /// <summary>
        /// 获取BAYONETOWNERMONTH_AH模型详情
        /// </summary>
        /// <param name="transaction">交易</param>
        /// <param name="BAYONETOWNERMONTH_AHId">BAYONETOWNERMONTH_AHId</param>
        /// <returns>BAYONETOWNERMONTH_AH模型</returns>
        public static BAYONETOWNERMONTH_AHModel GetBAYONETOWNERMONTH_AHDetail(Transaction transaction, int BAYONETOWNERMONTH_AHId)
        {
            BAYONETOWNERMONTH_AHModel jsonModelData = new BAYONETOWNERMONTH_AHModel();
            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETOWNERMONTH_AH WHERE BAYONETOWNERMONTH_ID = " + BAYONETOWNERMONTH_AHId.ToString(), null, 0, 0);
            // With no matching id the caller receives an unfilled model rather than null.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                jsonModelData.BAYONETOWNERMONTH_ID = row["BAYONETOWNERMONTH_ID"].TryParseToInt(0);
                jsonModelData.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt(0);
                jsonModelData.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                jsonModelData.SERVERPART_REGION = row["SERVERPART_REGION"].ToString();
                jsonModelData.VEHICLE_TYPE = row["VEHICLE_TYPE"].ToString();
                jsonModelData.LICENSE_PLATE = row["LICENSE_PLATE"].ToString();
                jsonModelData.VEHICLE_COUNT = row["VEHICLE_COUNT"].TryParseToInt(0);
                jsonModelData.AVGVEHICLE_COUNT = row["AVGVEHICLE_COUNT"].TryParseToInt(0);
                jsonModelData.STAY_TIMES = row["STAY_TIMES"].TryParseToDouble(0);
                jsonModelData.STAY_TIMESCOUNT = row["STAY_TIMESCOUNT"].TryParseToInt(0);
                jsonModelData.AVGSTAY_TIMES = row["AVGSTAY_TIMES"].TryParseToDouble(0);
                jsonModelData.STATISTICS_MONTH = row["STATISTICS_MONTH"].TryParseToInt(0);
                jsonModelData.OPERATE_DATE = row["OPERATE_DATE"].TryParseToLong(0);
                jsonModelData.RANK_NUM = row["RANK_NUM"].TryParseToShort(0);
            }

            return jsonModelData;
        }

        /// <param name="statisticsStartMonth">202103</param>
        /// <param name="statisticsEndMonth">202104</param>
        public static List<BAYONETOWNERMONTH_AHModel> GetBayonetOwnerMonthAHList(Transaction transaction, int? serverPartId, string vehicleType, string searchKey, string searchValue, string sortKey, string sortStr, string statisticsStartMonth, string statisticsEndMonth)
        {
            List<BAYONETOWNERMONTH_AHModel> modelData = new List<BAYONETOWNERMONTH_AHModel>();

            // Every clause starts with " AND ", which works because the SQL begins "WHERE 1=1", so
            // any subset of filters, including none, still gives valid SQL.
            StringBuilder whereStr = new StringBuilder();//条件
            if (serverPartId.HasValue)
            {
                // serverPartId is nullable, so only a supplied value adds a filter, written into
                // the SQL as its number.
                whereStr.Append($" AND SERVERPART_ID = {serverPartId}");
            }
            if (!string.IsNullOrWhiteSpace(vehicleType))
            {
                // Single quotes in vehicleType are doubled so that the value stays one SQL string
                // literal.
                whereStr.Append($" AND VEHICLE_TYPE = '{vehicleType.Replace("'", "''")}'");
            }
            // A month bound is used only if it parses as an integer after trimming, and both
            // bounds are inclusive. "202103" and "202104" keep rows for both months, while text
            // such as "2021-03" fails to parse and adds no bound.
            if (!string.IsNullOrWhiteSpace(statisticsStartMonth) && int.TryParse(statisticsStartMonth.Trim(), out int startMonth))
            {
                whereStr.Append($" AND STATISTICS_MONTH >= {startMonth} ");
            }
            if (!string.IsNullOrWhiteSpace(statisticsEndMonth) && int.TryParse(statisticsEndMonth.Trim(), out int endMonth))
            {
                whereStr.Append($" AND STATISTICS_MONTH <= {endMonth} ");
            }

            // Only these ten columns are selected, so the id, OPERATE_DATE and RANK_NUM properties
            // of the returned models keep their default values.
            string sql = $@"SELECT SERVERPART_NAME,SERVERPART_REGION,VEHICLE_TYPE,LICENSE_PLATE,VEHICLE_COUNT,AVGVEHICLE_COUNT,
                STAY_TIMES,STAY_TIMESCOUNT,AVGSTAY_TIMES,STATISTICS_MONTH FROM HIGHWAY_SELLDATA.V_BAYONETOWNERMONTH_AH WHERE 1=1 {whereStr}";

            // The view is read by its schema-qualified name through an ENDACCOUNT object that
            // shares the caller's transaction.
            DataTable dtData = new ENDACCOUNT(transaction).ExecuteDataTable(sql, null, 0, 0);

            // The keyword filter needs both a column list and a value; if either is blank, all
            // rows from the query are kept.
            if (!string.IsNullOrWhiteSpace(searchKey) && !string.IsNullOrWhiteSpace(searchValue))
            {
                string filter = string.Empty;
                foreach (string item in searchKey.Split(","))
                {
                    // The first term has no connector and later terms are prefixed with " or ".
                    // searchKey "SERVERPART_NAME,LICENSE_PLATE" with value "X" gives "
                    // SERVERPART_NAME like '%X%' or LICENSE_PLATE like '%X%'".
                    filter += ((string.IsNullOrWhiteSpace(filter)) ? (" " + item + " like '%" + searchValue + "%'") : (" or " + item + " like '%" + searchValue + "%'"));
                }
                dtData.DefaultView.RowFilter = filter;
            }

            if (!string.IsNullOrWhiteSpace(sortKey) && !string.IsNullOrWhiteSpace(sortStr))
            {
                // The sort runs only when both a column and a direction are given. sortKey
                // "VEHICLE_COUNT" with sortStr "desc" yields " VEHICLE_COUNT desc".
                dtData.DefaultView.Sort = " " + sortKey + " " + sortStr;
            }
            // This method does no paging and sets no total, so every row that passes the filter is
            // returned.
            dtData = dtData.DefaultView.ToTable();
            foreach (DataRow row in dtData.Rows)
            {
                // The table's column collection is passed along so the binder can skip any column
                // the query did not select.
                modelData.Add(BindDataRowToBAYONETOWNERMONTH_AH(row, dtData.Columns));
            }

            return modelData;
        }
        /// <summary>
        /// Builds one model from a row and sets each property only when its column exists, so the
        /// binder fits queries that select any subset of these columns. Numeric properties are also
        /// skipped when the value is DBNull, which leaves them at the model's default. Both
        /// stay-time values are divided by 60 and rounded to two decimal places.
        /// </summary>
        public static BAYONETOWNERMONTH_AHModel BindDataRowToBAYONETOWNERMONTH_AH(DataRow dr, DataColumnCollection columns)
        {
            BAYONETOWNERMONTH_AHModel model = new BAYONETOWNERMONTH_AHModel();
            // Text columns are checked only for presence, so a DBNull value becomes an empty
            // string through ToString.
            if (columns.Contains("SERVERPART_NAME"))
            {
                model.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
            }
            if (columns.Contains("SERVERPART_REGION"))
            {
                model.SERVERPART_REGION = dr["SERVERPART_REGION"].ToString();
            }
            if (columns.Contains("VEHICLE_TYPE"))
            {
                model.VEHICLE_TYPE = dr["VEHICLE_TYPE"].ToString();
            }
            if (columns.Contains("LICENSE_PLATE"))
            {
                model.LICENSE_PLATE = dr["LICENSE_PLATE"].ToString();
            }

            // Checking IsNull first means a database null leaves the count at its default instead
            // of going through the parse.
            if (columns.Contains("VEHICLE_COUNT") && !dr.IsNull("VEHICLE_COUNT"))
            {
                model.VEHICLE_COUNT = dr["VEHICLE_COUNT"].TryParseToInt(0);
            }
            if (columns.Contains("AVGVEHICLE_COUNT") && !dr.IsNull("AVGVEHICLE_COUNT"))
            {
                model.AVGVEHICLE_COUNT = dr["AVGVEHICLE_COUNT"].TryParseToInt(0);
            }
            if (columns.Contains("STAY_TIMESCOUNT") && !dr.IsNull("STAY_TIMESCOUNT"))
            {
                model.STAY_TIMESCOUNT = dr["STAY_TIMESCOUNT"].TryParseToInt(0);
            }
            if (columns.Contains("STATISTICS_MONTH") && !dr.IsNull("STATISTICS_MONTH"))
            {
                model.STATISTICS_MONTH = dr["STATISTICS_MONTH"].TryParseToInt(0);
            }

            if (columns.Contains("STAY_TIMES") && !dr.IsNull("STAY_TIMES"))
            {
                // The stored value is divided by 60 and rounded to two decimals. 150 gives 2.5 and
                // 100 gives 1.67.
                model.STAY_TIMES = Math.Round(dr["STAY_TIMES"].TryParseToDouble(0) / 60, 2);
            }
            if (columns.Contains("AVGSTAY_TIMES") && !dr.IsNull("AVGSTAY_TIMES"))
            {
                // The average stay is converted the same way as STAY_TIMES, so both values reach
                // the caller in the same unit.
                model.AVGSTAY_TIMES = Math.Round(dr["AVGSTAY_TIMES"].TryParseToDouble(0) / 60, 2);
            }

            return model;
        }
    }
}
