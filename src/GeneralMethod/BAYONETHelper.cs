/*
 * Reads and writes vehicle pass records in HIGHWAY_SELLDATA.T_BAYONET and builds hourly chart
 * series from HIGHWAY_SELLDATA.T_BAYONETHOURMONTH_AH, all through a caller-supplied Transaction.
 * Searching builds a SQL WHERE clause from the search model, then filters by keyword, sorts and
 * pages the DataTable in memory, and maps each row with BindDataRowToModel, which GetBAYONETDetail
 * also uses. Writes take two routes: SynchroBAYONET builds SQL text through OperationDataHelper
 * and takes new IDs from SEQ_BAYONET, while AddBayonet and DeleteBAYONET go through a
 * Business.BAYONET object filled by SynchroModelToObject. GetTimeIntervalModelList turns grouped
 * hourly averages into 24-slot series, one per DATA_TYPE or one per SERVERPART.
 */
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    using Business = SuperMap.RealEstate.HighWay.SellData.Business;

    /// <summary>
    /// 卡口数据处理类
    /// </summary>
    public class BAYONETHelper
    {
        /// <summary>
        /// 根据过车记录检索条件获取过车记录列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<Model.BAYONETModel> GetBAYONETList(Transaction transaction, ref int TotalCount, Model.SearchModel<Model.BAYONETModel> searchModel)
        {
            List<Model.BAYONETModel> pBAYONETList = new List<Model.BAYONETModel>();
            var strWhere = "";
            var strKey = "";

            if (searchModel.SearchParameter != null)
            {
                // The six listed search fields are kept out of the generic clause because the
                // steps below turn them into SQL themselves.
                strWhere = OperationDataHelper<Model.BAYONETModel>.GetWhereSQL(
                    searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] { "INOUT_TYPES", "INOUT_TIME_Start", "INOUT_TIME_End", "VEHICLE_TYPES", "STATISTICS_DATE_Start", "STATISTICS_DATE_End" });
                // WHERE is prefixed here, so each later condition checks whether the clause is
                // still empty to choose between WHERE and AND.
                if (strWhere != "") strWhere = " WHERE " + strWhere;

                // Everything except digits and commas is removed, so an input of "1, 2" becomes
                // INOUT_TYPE IN (1,2).
                if (searchModel.SearchParameter.INOUT_TYPES.TryParseToString() != "")
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "INOUT_TYPE IN (" +
                        Regex.Replace(searchModel.SearchParameter.INOUT_TYPES, @"[^\d,]", "") + ")";
                // Quotes are doubled first and each comma then becomes a quote-separated boundary,
                // so "A,B" becomes VEHICLE_TYPE IN ('A','B').
                if (searchModel.SearchParameter.VEHICLE_TYPES.TryParseToString() != "")
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "VEHICLE_TYPE IN ('" +
                        searchModel.SearchParameter.VEHICLE_TYPES.Replace("'", "''").Replace(",", "','") + "')";

                // The start date is compared as a yyyyMMdd number; DateTime.Parse throws if the
                // text is not a date.
                if (searchModel.SearchParameter.STATISTICS_DATE_Start.TryParseToString() != "")
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + " STATISTICS_DATE >= " +
                         DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMMdd");
                if (searchModel.SearchParameter.STATISTICS_DATE_End.TryParseToString() != "")
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + " STATISTICS_DATE <= " +
                     DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
            }

            // All rows that match the SQL conditions are loaded, and keyword filtering, sorting
            // and paging then happen on this DataTable.
            DataTable table = new Business.ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONET" + strWhere, null);
            // Key holds comma-separated column names that are OR-ed together, so Key
            // "LICENSE_PLATE,SERVERPART_NAME" with Value "A1" gives "LICENSE_PLATE like '%A1%' or
            // SERVERPART_NAME like '%A1%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in (searchModel.keyWord.Key).Split(','))
                    strKey += (strKey == "" ? "" : " or ") + item + " like '%" +
                        (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
            }
            if (strKey != "") table.DefaultView.RowFilter = strKey;
            table.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows that pass the filter, in sorted order, so the paging
            // below sees the final order.
            table = table.DefaultView.ToTable();

            // TotalCount is the count after keyword filtering but before paging, for use by the
            // pager.
            TotalCount = table.Rows.Count;
            table = CommonHelper.GetDataTableWithPageSize(table, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drBAYONET in table.Rows)
            {
                Model.BAYONETModel drBAYONETEntity = new Model.BAYONETModel();
                BindDataRowToModel(drBAYONET, drBAYONETEntity);
                pBAYONETList.Add(drBAYONETEntity);
            }
            return pBAYONETList;
        }

        /// <summary>
        /// 绑定数据行到过车记录实体
        /// </summary>
        /// <param name="drBAYONET">过车记录数据行</param>
        /// <param name="bayonetModel">过车记录实体</param>
        public static void BindDataRowToModel(DataRow drBAYONET, Model.BAYONETModel bayonetModel)
        {
            // DBNull converts to an empty string, so numeric fields are only assigned when the
            // column has a value and otherwise keep the model's defaults.
            if (drBAYONET["BAYONET_ID"].ToString() != "")
                bayonetModel.BAYONET_ID = drBAYONET["BAYONET_ID"].TryParseToInt();
            if (drBAYONET["SERVERPART_ID"].ToString() != "")
                bayonetModel.SERVERPART_ID = drBAYONET["SERVERPART_ID"].TryParseToInt();
            bayonetModel.SERVERPART_NAME = drBAYONET["SERVERPART_NAME"].ToString();
            bayonetModel.SERVERPART_REGION = drBAYONET["SERVERPART_REGION"].ToString();
            if (drBAYONET["INOUT_TYPE"].ToString() != "")
                bayonetModel.INOUT_TYPE = drBAYONET["INOUT_TYPE"].TryParseToShort();
            // INOUT_TIME and STATISTICS_DATE are copied as raw text rather than parsed into dates.
            if (!string.IsNullOrWhiteSpace(drBAYONET["INOUT_TIME"].ToString()))
                bayonetModel.INOUT_TIME = drBAYONET["INOUT_TIME"].ToString();
            bayonetModel.VEHICLE_TYPE = drBAYONET["VEHICLE_TYPE"].ToString();
            bayonetModel.LICENSE_PLATE = drBAYONET["LICENSE_PLATE"].ToString();
            if (drBAYONET["VEHICLE_SPEED"].ToString() != "")
                bayonetModel.VEHICLE_SPEED = drBAYONET["VEHICLE_SPEED"].TryParseToDouble();
            if (drBAYONET["STAY_TIMES"].ToString() != "")
                bayonetModel.STAY_TIMES = drBAYONET["STAY_TIMES"].TryParseToInt();
            if (!string.IsNullOrWhiteSpace(drBAYONET["STATISTICS_DATE"].ToString()))
                bayonetModel.STATISTICS_DATE = drBAYONET["STATISTICS_DATE"].ToString();
            if (drBAYONET["OPERATE_DATE"].ToString() != "")
                bayonetModel.OPERATE_DATE = drBAYONET["OPERATE_DATE"].TryParseToLong();
            if (drBAYONET["BAYONET_STATUS"].ToString() != "")
                bayonetModel.BAYONET_STATUS = drBAYONET["BAYONET_STATUS"].TryParseToShort();
            bayonetModel.BAYONET_DESC = drBAYONET["BAYONET_DESC"].ToString();
        }

        /// <summary>
        /// 获取过车记录信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BAYONETId"></param>
        /// <returns></returns>
        public static Model.BAYONETModel GetBAYONETDetail(Transaction transaction, int BAYONETId)
        {
            AlsaRen.Common.Model.BAYONETModel pBAYONET = new AlsaRen.Common.Model.BAYONETModel();
            // When no row matches, the method returns a new model with no fields set rather than
            // null.
            var strWhere = "WHERE BAYONET_ID = " + BAYONETId;
            var dtBAYONET = new Business.ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONET " + strWhere, null);
            if (dtBAYONET.Rows.Count > 0)
            {
                BindDataRowToModel(dtBAYONET.Rows[0], pBAYONET);
            }

            return pBAYONET;
        }

        /// <summary>
        /// 同步过车记录信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bayonetModel"></param>
        /// <returns></returns>
        public static bool SynchroBAYONET(Transaction transaction, Model.BAYONETModel bayonetModel)
        {
            bool ret = true;
            string strSql;
            List<string> Parameters = new List<string>();
            Dictionary<string, string> timeList = new Dictionary<string, string>();
            string TableName = "HIGHWAY_SELLDATA.T_BAYONET";
            string IDColumnName = "BAYONET_ID";
            string OracleSequenceName = "SEQ_BAYONET";

            var busEndAccount = new Business.ENDACCOUNT(transaction);
            // These are the same six search-only names that GetBAYONETList excludes when it builds
            // its WHERE clause.
            Parameters.Add("INOUT_TYPES");
            Parameters.Add("INOUT_TIME_Start");
            Parameters.Add("INOUT_TIME_End");
            Parameters.Add("VEHICLE_TYPES");
            Parameters.Add("STATISTICS_DATE_Start");
            Parameters.Add("STATISTICS_DATE_End");
            // Date strings are reformatted to yyyyMMddHHmmss for the generated SQL, and the
            // literal NULL is passed when a date is blank.
            if (!string.IsNullOrWhiteSpace(bayonetModel.INOUT_TIME))
                timeList.Add("INOUT_TIME", DateTime.Parse(bayonetModel.INOUT_TIME).ToString("yyyyMMddHHmmss"));
            else
                timeList.Add("INOUT_TIME", "NULL");
            if (!string.IsNullOrWhiteSpace(bayonetModel.STATISTICS_DATE))
                timeList.Add("STATISTICS_DATE", DateTime.Parse(bayonetModel.STATISTICS_DATE).ToString("yyyyMMddHHmmss"));
            else
                timeList.Add("STATISTICS_DATE", "NULL");
            // With an ID the row must already exist; otherwise the method returns false without
            // writing anything.
            if (bayonetModel.BAYONET_ID != null)
            {
                string strWhere = " WHERE BAYONET_ID = " + bayonetModel.BAYONET_ID.ToString();
                DataTable dt = busEndAccount.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONET" + strWhere, null);

                if (dt.Rows.Count > 0)
                {
                    // Mode 1 is passed with the existing-row WHERE clause here, and mode 0 with no
                    // clause is passed for a new row below.
                    strSql = OperationDataHelper<Model.BAYONETModel>.GetTableExcuteSQL(
                        bayonetModel, 1, TableName, IDColumnName, OracleSequenceName, timeList, Parameters, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new ID comes from the Oracle sequence and is written back into the model so
                // the caller can see it.
                DataTable dtID = busEndAccount.ExecuteDataTable("SELECT " + OracleSequenceName + ".NEXTVAL FROM DUAL");
                bayonetModel.BAYONET_ID = dtID.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<Model.BAYONETModel>.GetTableExcuteSQL(
                    bayonetModel, 0, TableName, IDColumnName, OracleSequenceName, timeList, Parameters, "");
            }
            // The method returns true once the statement has run; the only false result is the
            // missing-row case above.
            busEndAccount.ExecuteNonQuery(strSql);
            return ret;
        }

        /// <summary>
        /// 删除过车记录信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BAYONETId"></param>
        /// <returns></returns>
        public static bool DeleteBAYONET(Transaction transaction, int? BAYONETId)
        {
            bool ret = false;
            // Deletion is soft: the row is kept and BAYONET_STATUS is set to 0. The result is
            // false for a null ID or when no row is selected, and otherwise it is the result of
            // Update.
            if (BAYONETId != null)
            {
                Business.BAYONET busBAYONET = new Business.BAYONET(transaction);
                busBAYONET.BAYONET_ID = BAYONETId;
                if (busBAYONET.Select())
                {
                    busBAYONET.BAYONET_STATUS = 0;
                    ret = busBAYONET.Update();
                }
            }

            return ret;
        }

        /// <summary>
        /// 同步信息对象
        /// </summary>
        /// <param name="_BAYONET">Bayonet.</param>
        /// <param name="bayonetModel">Bayonet model.</param>
        public static void SynchroModelToObject(Business.BAYONET _BAYONET, AlsaRen.Common.Model.BAYONETModel bayonetModel)
        {
            // BAYONET_ID is not copied here, so the caller must set it on the business object when
            // updating.
            _BAYONET.SERVERPART_ID = bayonetModel.SERVERPART_ID;
            _BAYONET.SERVERPART_NAME = bayonetModel.SERVERPART_NAME;
            _BAYONET.SERVERPART_REGION = bayonetModel.SERVERPART_REGION;
            _BAYONET.INOUT_TYPE = bayonetModel.INOUT_TYPE;
            // INOUT_TIME is stored as a long, so the model text is expected to be a digit string
            // such as a yyyyMMddHHmmss value.
            _BAYONET.INOUT_TIME = bayonetModel.INOUT_TIME.TryParseToLong();
            _BAYONET.VEHICLE_TYPE = bayonetModel.VEHICLE_TYPE;
            _BAYONET.LICENSE_PLATE = bayonetModel.LICENSE_PLATE;
            _BAYONET.VEHICLE_SPEED = bayonetModel.VEHICLE_SPEED;
            _BAYONET.STAY_TIMES = bayonetModel.STAY_TIMES;
            if (bayonetModel.STATISTICS_DATE != null)
                _BAYONET.STATISTICS_DATE = bayonetModel.STATISTICS_DATE.TryParseToLong();
            else
            {
                // Without STATISTICS_DATE, it is taken from the first eight characters (the
                // yyyyMMdd part) of INOUT_TIME; this needs at least eight digits there, or
                // Substring or int.Parse throws.
                if (_BAYONET.INOUT_TIME != null) _BAYONET.STATISTICS_DATE = int.Parse(bayonetModel.INOUT_TIME.ToString().Substring(0, 8));
            }

            _BAYONET.OPERATE_DATE = bayonetModel.OPERATE_DATE;
            _BAYONET.BAYONET_STATUS = bayonetModel.BAYONET_STATUS;
            _BAYONET.BAYONET_DESC = bayonetModel.BAYONET_DESC;
        }

        public static void AddBayonet(Transaction transaction, List<AlsaRen.Common.Model.BAYONETModel> BayonetList)
        {
            // A new business object is created for each record so that values from one record do
            // not carry over to the next.
            foreach (var bayonet in BayonetList)
            {
                var bayonetBusiness = new Business.BAYONET(transaction);
                if (bayonet.BAYONET_ID != null)
                {
                    bayonetBusiness.BAYONET_ID = bayonet.BAYONET_ID;
                    // A record whose ID has no matching row is skipped, and the result of Update
                    // is not checked.
                    if (bayonetBusiness.Select())
                    {
                        SynchroModelToObject(bayonetBusiness, bayonet);
                        bayonetBusiness.Update();
                    }
                }
                else
                {
                    SynchroModelToObject(bayonetBusiness, bayonet);
                    bayonetBusiness.Insert();
                    // After Insert, the ID held by the business object is copied back into the
                    // list item, so callers get the new IDs in their list.
                    bayonet.BAYONET_ID = bayonetBusiness.BAYONET_ID;
                }
            }
        }

        /// <summary>
        /// 获取时段数据统计
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="statisticsType">统计方式(0->工作日/周末/节日，1->区间)</param>
        /// <param name="serverPartIds">区间IDS</param>
        /// <param name="statisticsMonth">统计月份</param>
        /// <param name="vehicleType">车辆类型</param>
        /// <param name="DataType">数据类型</param>
        /// <returns></returns>
        public static List<AlsaRen.Common.Model.TimeIntervalModel> GetTimeIntervalModelList(Transaction transaction, string statisticsType, string serverPartIds, string statisticsMonth, string vehicleType, string DataType)
        {
            var dataList = new List<AlsaRen.Common.Model.TimeIntervalModel>();
            var sql = string.Empty;
            // Each condition starts with AND because it is appended after the fixed condition in
            // each query below.
            var whereStr = new StringBuilder();

            // Only digits are kept, so a month such as "yyyy-MM" is compared as a yyyyMM number.
            if (!string.IsNullOrWhiteSpace(statisticsMonth))
                whereStr.Append(" AND STATISTICS_MONTH = " + Regex.Replace(statisticsMonth, @"\D", ""));

            if (!string.IsNullOrWhiteSpace(vehicleType))
                whereStr.Append(" AND VEHICLE_TYPE = '" + vehicleType.Replace("'", "''") + "' ");

            if (!string.IsNullOrWhiteSpace(DataType))
                whereStr.Append(" AND DATA_TYPE = '" + DataType.Replace("'", "''") + "' ");

            // Only digits and commas are kept, so "3, 7" becomes SERVERPART_ID IN (3,7).
            if (!string.IsNullOrWhiteSpace(serverPartIds))
                whereStr.Append(" AND SERVERPART_ID IN (" + Regex.Replace(serverPartIds, @"[^\d,]", "") + ")");

            var data = new DataTable();
            // Trim is called on statisticsType directly, so a null value throws; any value other
            // than "0" or "1" returns an empty list.
            switch (statisticsType.Trim())
            {
                case "0": //工作日--周末--节日
                    {
                        // The sum of counts for each hour is divided by the month's largest
                        // STATISTICS_DAYS to give a daily average, so a sum of 300 over 20 days
                        // gives 15.00. Only INOUT_TYPE 1 rows are counted.
                        sql = string.Format(@"SELECT ROUND(SUM(VEHICLE_COUNT) / MAX(STATISTICS_DAYS),2) AS VEHICLE_COUNT,STATISTICS_HOUR,DATA_TYPE 
                        FROM HIGHWAY_SELLDATA.T_BAYONETHOURMONTH_AH A WHERE INOUT_TYPE = 1 {0}
                        GROUP BY STATISTICS_HOUR,DATA_TYPE", whereStr);


                        data = new Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);
                        // Distinct DATA_TYPE values sorted ascending; each one becomes a single
                        // series.
                        var dataTypeList = data.DefaultView.ToTable(true, "DATA_TYPE").Select("", "DATA_TYPE");
                        for (int i = 0; i < dataTypeList.Length; i++)
                        {
                            var row = dataTypeList[i];
                            var line = new AlsaRen.Common.Model.TimeIntervalModel();
                            line.Data = new double[24];
                            // DATA_TYPE 0 is labelled 工作日 and 1 is labelled 周末; any other value is
                            // labelled 节日.
                            line.Name = row["DATA_TYPE"].ToString() == "0" ? "工作日" : row["DATA_TYPE"].ToString() == "1" ? "周末" : "节日";


                            foreach (var rowDetail in data.Select("DATA_TYPE = " + row["DATA_TYPE"]?.ToString(), "STATISTICS_HOUR"))
                            {
                                // STATISTICS_HOUR is used as an index into the 24-slot array, so
                                // values must be 0 to 23 or an exception is thrown. Hours with no
                                // row stay 0.
                                int Statistics_Hour = TypeParseExtenions.TryParseToInt(rowDetail["STATISTICS_HOUR"]);
                                line.Data[Statistics_Hour] = TypeParseExtenions.TryParseToDouble(rowDetail["VEHICLE_COUNT"]).Round(2);
                            }
                            dataList.Add(line);
                        }
                    }
                    break;
                case "1": //区间
                    {
                        // DATA_TYPE 2, which case 0 would label 节日, is excluded, and unlike case 0
                        // this query does not filter on INOUT_TYPE.
                        sql = string.Format(@"SELECT ROUND(SUM(VEHICLE_COUNT) / MAX(STATISTICS_DAYS),2) AS VEHICLE_COUNT,
                        STATISTICS_HOUR,SERVERPART_ID,SERVERPART_NAME 
                        FROM HIGHWAY_SELLDATA.T_BAYONETHOURMONTH_AH A WHERE DATA_TYPE <> 2 {0} 
                        GROUP BY STATISTICS_HOUR,SERVERPART_ID,SERVERPART_NAME", whereStr);


                        data = new Business.ENDACCOUNT(transaction).ExecuteDataTable(sql);

                        // This regroups the rows on the same three keys the SQL already grouped
                        // by, summing VEHICLE_COUNT for each group; Sum over nullable decimals
                        // skips nulls and never returns null.
                        var groupSum = from t in data.AsEnumerable()
                                       group t by new { Serverpart_ID = t.Field<decimal?>("SERVERPART_ID"), Serverpart_Name = t.Field<string>("SERVERPART_NAME"), Statistics_Hour = t.Field<decimal?>("STATISTICS_HOUR") } into p
                                       select new
                                       {
                                           Serverpart_ID = p.Key.Serverpart_ID,
                                           Serverpart_Name = p.Key.Serverpart_Name,
                                           Statistics_Hour = p.Key.Statistics_Hour,
                                           Total_Count = p.Sum(n => n.Field<decimal?>("VEHICLE_COUNT"))
                                       };

                        //路段
                        var ServerpartList = data.DefaultView.ToTable(true, "SERVERPART_ID", "SERVERPART_NAME").Select("", "SERVERPART_NAME");
                        for (int i = 0; i < ServerpartList.Length; i++)
                        {
                            var ServerpartObject = ServerpartList[i];
                            AlsaRen.Common.Model.TimeIntervalModel Line = new AlsaRen.Common.Model.TimeIntervalModel();
                            // DataRow column lookup falls back to a case-insensitive match, so
                            // "Serverpart_Name" reads the SERVERPART_NAME column.
                            Line.Name = ServerpartObject["Serverpart_Name"].ToString();
                            Line.Data = new double[24];
                            foreach (var rowDetail in
                                groupSum.Where(o => o.Serverpart_ID == TypeParseExtenions.TryParseToInt(ServerpartObject["Serverpart_ID"])))
                            {
                                // Each hour slot gets the summed average for that SERVERPART;
                                // slots with no data stay 0.
                                Line.Data[(int)rowDetail.Statistics_Hour] = (double)(decimal)rowDetail.Total_Count;
                            }
                            dataList.Add(Line);
                        }
                    }
                    break;
            }


            return dataList;
        }
    }
}
