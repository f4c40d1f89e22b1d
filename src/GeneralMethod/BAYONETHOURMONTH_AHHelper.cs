/*
 * Reads rows of T_BAYONETHOURMONTH_AH through a BAYONET data object bound to the caller's
 * transaction and maps each row onto a BAYONETHOURMONTH_AHModel. The list method narrows rows in
 * two stages. A WHERE clause built from the search parameter runs in the database. A keyword
 * filter and the sort then run in memory on the DataTable's default view, before the total is
 * counted and one page is cut out. The detail method fetches one id and maps the first row found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public class BAYONETHOURMONTH_AHHelper
    {
        /// <summary>
        /// 查询BAYONETHOURMONTH_AH模型列表
        /// </summary>
        /// <param name="TotalCount">返回记录总数</param>
        /// <param name="searchModel">查询参数</param>
        /// <returns>BAYONETHOURMONTH_AH模型列表</returns>
        public static List<BAYONETHOURMONTH_AHModel> GetBAYONETHOURMONTH_AHList(Transaction transaction, ref int TotalCount, SearchModel<AlsaRen.Common.Model.BAYONETHOURMONTH_AHModel> searchModel)
        {
            List<BAYONETHOURMONTH_AHModel> jsonModelData = new List<BAYONETHOURMONTH_AHModel>();

            // Where stays empty when there is no search parameter or the helper returns no clause,
            // and the query then reads the whole table.
            string Where = "";
            string keyWordWhere = "";
            // 查询条件
            if (searchModel.SearchParameter != null)
            {
                Where = OperationDataHelper<AlsaRen.Common.Model.BAYONETHOURMONTH_AHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (Where != "")
                {
                    // The prefix is added only for a non-empty clause, since a bare " WHERE " with
                    // nothing after it would not be valid SQL.
                    Where = " WHERE " + Where;
                }
            }

            //执行SQL获取数据
            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETHOURMONTH_AH" + Where, null, 0, 0);

            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key lists column names separated by commas, and each becomes a LIKE test on the
                // same Value, joined with OR. Key "SERVERPART_NAME,VEHICLE_TYPE" with Value "A"
                // gives "SERVERPART_NAME like '%A%' or VEHICLE_TYPE like '%A%'".
                foreach (string keyStr in searchModel.keyWord.Key.Split(new char[] { ',' }))
                {
                    keyWordWhere += ((keyWordWhere == "" ? "" : " or ") + keyStr + " like '%" + searchModel.keyWord.Value + "%'");
                }
            }
            if (keyWordWhere != "")
            {
                // RowFilter uses DataView expression syntax, so every name in Key must be a column
                // of the returned table, or setting the filter throws.
                dt.DefaultView.RowFilter = keyWordWhere;
            }

            //排序
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows the view lets through, in the view's sort order, so the
            // count and paging below work on filtered, sorted rows.
            dt = dt.DefaultView.ToTable();

            //封装模型
            TotalCount = dt.Rows.Count;
            // TotalCount is taken before paging, so it reports every matching row and not just the
            // page returned.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow row in dt.Rows)
            {
                BAYONETHOURMONTH_AHModel model = new BAYONETHOURMONTH_AHModel();
                // Numeric columns are parsed with 0 passed as the fallback, and text columns are
                // read with ToString.
                model.BAYONETHOURMONTH_ID = row["BAYONETHOURMONTH_ID"].TryParseToInt(0);
                model.DATA_TYPE = row["DATA_TYPE"].TryParseToShort(0);
                model.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt(0);
                model.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                model.SERVERPART_REGION = row["SERVERPART_REGION"].ToString();
                model.INOUT_TYPE = row["INOUT_TYPE"].TryParseToShort(0);
                model.VEHICLE_TYPE = row["VEHICLE_TYPE"].ToString();
                model.VEHICLE_COUNT = row["VEHICLE_COUNT"].TryParseToInt(0);
                model.STAY_TIMES = row["STAY_TIMES"].TryParseToDouble(0);
                model.STATISTICS_MONTH = row["STATISTICS_MONTH"].TryParseToInt(0);
                model.STATISTICS_HOUR = row["STATISTICS_HOUR"].TryParseToShort(0);
                model.STATISTICS_DAYS = row["STATISTICS_DAYS"].TryParseToShort(0);
                model.OPERATE_DATE = row["OPERATE_DATE"].TryParseToLong(0);
                jsonModelData.Add(model);
            }

            return jsonModelData;
        }

        /// <summary>
        /// 获取BAYONETHOURMONTH_AH模型详情
        /// </summary>
        /// <param name="transaction">交易</param>
        /// <param name="BAYONETHOURMONTH_AHId">BAYONETHOURMONTH_AHId</param>
        /// <returns>BAYONETHOURMONTH_AH模型</returns>
        public static BAYONETHOURMONTH_AHModel GetBAYONETHOURMONTH_AHDetail(Transaction transaction, int BAYONETHOURMONTH_AHId)
        {
            BAYONETHOURMONTH_AHModel jsonModelData = new BAYONETHOURMONTH_AHModel();
            // The id is formatted from an int, so the statement always compares
            // BAYONETHOURMONTH_ID against a plain number.
            DataTable dt = new BAYONET(transaction).ExecuteDataTable("SELECT * FROM T_BAYONETHOURMONTH_AH WHERE BAYONETHOURMONTH_ID = " + BAYONETHOURMONTH_AHId.ToString(), null, 0, 0);
            // When no row matches, the method still returns the new model with default property
            // values rather than null.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                jsonModelData.BAYONETHOURMONTH_ID = row["BAYONETHOURMONTH_ID"].TryParseToInt(0);
                jsonModelData.DATA_TYPE = row["DATA_TYPE"].TryParseToShort(0);
                jsonModelData.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt(0);
                jsonModelData.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                jsonModelData.SERVERPART_REGION = row["SERVERPART_REGION"].ToString();
                jsonModelData.INOUT_TYPE = row["INOUT_TYPE"].TryParseToShort(0);
                jsonModelData.VEHICLE_TYPE = row["VEHICLE_TYPE"].ToString();
                jsonModelData.VEHICLE_COUNT = row["VEHICLE_COUNT"].TryParseToInt(0);
                jsonModelData.STAY_TIMES = row["STAY_TIMES"].TryParseToDouble(0);
                jsonModelData.STATISTICS_MONTH = row["STATISTICS_MONTH"].TryParseToInt(0);
                jsonModelData.STATISTICS_HOUR = row["STATISTICS_HOUR"].TryParseToShort(0);
                jsonModelData.STATISTICS_DAYS = row["STATISTICS_DAYS"].TryParseToShort(0);
                jsonModelData.OPERATE_DATE = row["OPERATE_DATE"].TryParseToLong(0);
            }

            return jsonModelData;
        }

    }
}
