/*
 * Builds the shop expense list from either the current or the history schema. It assembles a SQL
 * WHERE clause from the search parameters and fetches the rows, then filters by keyword, sorts,
 * totals by type and pages them in memory on a DataTable. Each row on the page is mapped by
 * BindDataRowToModel. For current data, rows are flagged against history amounts and attached
 * images, and monthly revenue is looked up when asked. For history data, the current record from
 * GetSHOPEXPENSEDetail goes in front, followed by state-0 current records with the same shop, type
 * and month.
 */
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class SHOPEXPENSEHelper
    {
        /// <summary>
        /// 商户管理费列表(不查历史时用)
        /// </summary>
        /// <param name="transaction">数据服务</param>
        /// <param name="searchModel">商户管理费查询参数</param>
        /// <returns>SHOPEXPENSE集合</returns>
        public static List<SHOPEXPENSEModel> GetSHOPEXPENSEList(Transaction transaction, SearchModel<SHOPEXPENSEModel> searchModel)
        {
            // Reads current data only: the count and summary are collected into locals that are
            // thrown away, and HisData is passed as false.
            int TotalCount = 0;
            List<SHOPEXPENSEModel> summaryList = new List<SHOPEXPENSEModel>();
            return GetSHOPEXPENSEList(transaction, ref TotalCount, searchModel, ref summaryList,false);
        }

        /// <summary>
        /// 商户管理费列表
        /// </summary>
        /// <param name="transaction">数据服务</param>
        ///  <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">商户管理费查询参数</param>
        /// <param name="summaryList">汇总数据</param>
        /// <returns>SHOPEXPENSE集合</returns>
        public static List<SHOPEXPENSEModel> GetSHOPEXPENSEList(Transaction transaction, ref int TotalCount, SearchModel<SHOPEXPENSEModel> searchModel, ref List<SHOPEXPENSEModel> summaryList,bool HisData)
        {
            List<SHOPEXPENSEModel> list = new List<SHOPEXPENSEModel>();
            
            // Stays false when there are no search parameters, so the per-row revenue query only
            // runs when a parameter object asks for it.
            bool? ShowRevenue = false;
            string strWhere = "";
            string strWhereKey = "";
            if (searchModel.SearchParameter != null)
            {
                string SERVERPARTSHOPstrWhere = "";
                // Each name in the array either gets its own clause further down or, like
                // ShowRevenue and RevenueAmount, is not used as a filter in this method.
                strWhere = OperationDataHelper<SHOPEXPENSEModel>.GetWhereSQL(
                    searchModel.SearchParameter, searchModel.QueryType,"",new string[] { "SERVERPART_IDS",  "SPREGIONTYPE_IDS",
                    "SERVERPARTSHOP_IDS","STATISTICS_MONTH_Start","STATISTICS_MONTH_End", "SHOPEXPENSE_TYPE", 
                    "SERVERPARTSHOP_NAME","BUSINESS_UNIT","PREPAID_AMOUNT","PREPAIDLAST_AMOUNT","notExist","ShowRevenue","RevenueAmount"});
        
                if (strWhere != "")
                {
                    // Later clauses test strWhere against "" to pick " WHERE " or " AND ", so the
                    // prefix must be added here, before any of them are appended.
                    strWhere = " WHERE " + strWhere ;
                }
          
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // ToSafeIdList keeps only digits and commas before the text is placed inside
                    // IN (...).
                    strWhere += (strWhere == "" ? " WHERE " : " AND ")+
                        "SERVERPART_ID IN (" + ToSafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString() != "")
                {
                    // The subquery refers to alias A, which the main query at the end gives to
                    // T_SHOPEXPENSE; renaming that alias would break this and the shop-name clause
                    // below.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") +
                            "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE"+
                            " B.SPREGIONTYPE_ID IN (" + ToSafeIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS) + ") AND A.SERVERPART_ID = B.SERVERPART_ID)";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") +
                        "SERVERPARTSHOP_ID IN (" + ToSafeIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + ")";
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
                {
                    // DateTime.Parse throws on text it cannot read; a parsed value is reduced to
                    // six-digit year-month and compared with the first six characters of
                    // STATISTICS_MONTH.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") +                       
                        "SUBSTR(STATISTICS_MONTH,1,6) >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") +
                        "SUBSTR(STATISTICS_MONTH,1,6) <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
                }
                if (searchModel.SearchParameter.SHOPEXPENSE_TYPE.TryParseToString() != "")
                {
                    // The raw type value starts as the IN list; GetSubFieldEnum receives it by
                    // ref, so the list that reaches the SQL is whatever that call leaves in
                    // values.
                    string values = searchModel.SearchParameter.SHOPEXPENSE_TYPE.ToString();
                    FieldEnum fieldEnum = DictionaryHelper.GetFieldEnum("SHOPEXPENSE_TYPE", values, transaction);
                    SuperMap.RealEstate.HighWay.Storage.Business.CommonHelper.GetSubFieldEnum(transaction, fieldEnum.FieldExplain_ID.ToString(), 1, ref values, fieldEnum.KeyID);
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") +
                        "SHOPEXPENSE_TYPE IN (" + values + ")";
                }

               // Excludes the given expense types; the text goes through ToSafeIdList, unlike the
               // SHOPEXPENSE_TYPE list above.
               if (searchModel.SearchParameter.notExist.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") +
                        "SHOPEXPENSE_TYPE NOT IN (" + ToSafeIdList(searchModel.SearchParameter.notExist) + ")";
                }
                // Shop name and business unit both match columns of T_SERVERPARTSHOP, so they are
                // gathered first and put into one EXISTS subquery that only looks at shops with
                // ISVALID = 1.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_NAME))
                {
                    SERVERPARTSHOPstrWhere += " AND SHOPSHORTNAME = '" + searchModel.SearchParameter.SERVERPARTSHOP_NAME.Replace("'", "''") + "'";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.BUSINESS_UNIT))
                {
                    SERVERPARTSHOPstrWhere += " AND BUSINESS_UNIT = '" + searchModel.SearchParameter.BUSINESS_UNIT.Replace("'", "''") + "'";
                }
                if (SERVERPARTSHOPstrWhere != "")
                {
                    SERVERPARTSHOPstrWhere = "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B WHERE ISVALID = 1" + SERVERPARTSHOPstrWhere +
                        " AND A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID)";
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + SERVERPARTSHOPstrWhere;
                }

                // Read only when search parameters exist; a null value behaves like false at the
                // per-row check.
                ShowRevenue = searchModel.SearchParameter.ShowRevenue;
            }
            // HisData picks the schema. Paging has not happened yet, so this fetches every
            // matching row.
            string sql = "SELECT * FROM "+(HisData?"HIGHWAY_HISTORY": "HIGHWAY_STORAGE")+".T_SHOPEXPENSE A" + strWhere;

            DataTable allDataTable = new HIGHWAYPROINST(transaction).ExecuteDataTable(sql);
            //关键字
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated key is used as a column name and matched with LIKE against
                // the same value. For example, Key "A,B" and Value "x" give A like '%x%' or B like
                // '%x%'.
                foreach (string key in searchModel.keyWord.Key.Split(new char[] { ',' }))
                {
                    strWhereKey += (strWhereKey == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }


            if (strWhereKey != "")
            {
                allDataTable.DefaultView.RowFilter = strWhereKey;
            }
            // ToTable materializes the row filter and the sort, so the count below covers keyword
            // matches across all pages, not just the requested page.
            allDataTable.DefaultView.Sort = searchModel.SortStr;
            allDataTable = allDataTable.DefaultView.ToTable();
            TotalCount = allDataTable.Rows.Count;

            //汇总
            DataRow[] dtTotal = allDataTable.DefaultView.ToTable(true, new string[] { "SHOPEXPENSE_TYPE" }).Select("", "SHOPEXPENSE_TYPE");
            foreach (DataRow dr in dtTotal)
            {
                SHOPEXPENSEModel sHOPEXPENSE = new SHOPEXPENSEModel
                {
                    SHOPEXPENSE_TYPE = dr[0].TryParseToInt(),
                    SHOPEXPENSE_AMOUNT = allDataTable.Compute("sum(SHOPEXPENSE_AMOUNT)", "SHOPEXPENSE_TYPE = " + dr[0]).TryParseToDouble().Round(2)
                };
                summaryList.Add(sHOPEXPENSE);
            }
            
            // From here on allDataTable holds only the requested page, so the later lookups and
            // the history branch see just these rows.
            allDataTable = CommonHelper.GetDataTableWithPageSize(allDataTable, searchModel.PageSize, searchModel.PageIndex);
            SHOPEXPENSEModel shopexpenseModel;        
            if (allDataTable.Rows.Count > 0)
            {
                DataTable dt1 =null;//异动指标
                DataTable dt2 = null;//图片信息指标
                // History rows skip the change and image checks, so their ChangeFlag and ImageFlag
                // stay at the model defaults.
                if (!HisData)
                {
                    List<string> ids = CommonHelper.JoinListFromDataTable(allDataTable, "SHOPEXPENSE_ID", "");
                    // Only rows with COLNUM = 1 from the history view are compared. The amount
                    // found there is checked against each current row below.
                    string sql1 = "SELECT * FROM HIGHWAY_HISTORY.V_SHOPEXPENSE WHERE COLNUM = 1 AND " + HZQR.Common.Common.Common.GetInString("SHOPEXPENSE_ID", ids);//扣费标准以历史为准（修改标记）
                    dt1 = new SHOPEXPENSE(transaction).ExecuteDataTable(sql1);

                    // strWhere is reused here as the filter for image rows attached to these
                    // expense ids.
                    strWhere = "WHERE TABLE_NAME = 'T_SHOPEXPENSE' AND " + HZQR.Common.Common.Common.GetInString("TABLE_ID", ids);
                    dt2 = new IMAGE(transaction).FillDataTable(strWhere);
                }

                foreach (DataRow dr in allDataTable.Rows)
                {
                    shopexpenseModel = new SHOPEXPENSEModel();
                    BindDataRowToModel(dr, shopexpenseModel);
                    if (HisData)
                    {
                        //转换成电子合同之前的状态
                        if (shopexpenseModel.SHOPEXPENSE_STATE == 1)
                        {
                            shopexpenseModel.SHOPEXPENSE_STATE = 2;
                        }
                    }

                    // Runs one query per row on the page. It sums positive monthly revenue for the
                    // same service area and shop trade as this shop, in the row's
                    // STATISTICS_MONTH.
                    if (ShowRevenue.HasValue && ShowRevenue.Value)
                    {
                        string SQL = string.Format(@"SELECT 
                                SUM(A.REVENUE_AMOUNT) as REVENUE_AMOUNT
                            FROM
                                PLATFORM_DASHBOARD.T_REVENUEMONTHLY A
                            WHERE
                                EXISTS(SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B
                                WHERE A.SERVERPART_ID = B.SERVERPART_ID AND
                                    A.SHOPTRADE = B.SHOPTRADE AND
                                    B.SERVERPARTSHOP_ID = {0} ) AND
                                A.STATISTICS_MONTH = {1} AND A.REVENUE_AMOUNT > 0", dr["SERVERPARTSHOP_ID"], dr["STATISTICS_MONTH"]);

                        DataTable dtRevenue = new HIGHWAYPROINST(transaction).
                            ExecuteDataTable(SQL);
                        if (dtRevenue.Rows.Count > 0)
                        {
                            shopexpenseModel.RevenueAmount = dtRevenue.Rows[0][0].TryParseToDecimal();
                        }
                    }

                    if (dt1 != null)
                    {
                        // The flag is raised only when a history row exists and its amount
                        // differs; a missing history row leaves ChangeFlag unchanged.
                        if (dt1.Select("SHOPEXPENSE_ID = " + shopexpenseModel.SHOPEXPENSE_ID).Length > 0)
                        {
                            //扣费标准
                            if (dt1.Select("SHOPEXPENSE_ID = " + shopexpenseModel.SHOPEXPENSE_ID)[0]["SHOPEXPENSE_AMOUNT"].
                                TryParseToDecimal() != dr["SHOPEXPENSE_AMOUNT"].TryParseToDecimal())
                            {
                                shopexpenseModel.ChangeFlag = true;
                            }
                        }
                    }

                    if (dt2 != null)
                    {
                        // Any image row whose TABLE_ID equals this expense id marks the record as
                        // having images.
                        if (dt2.Select("TABLE_ID = " + shopexpenseModel.SHOPEXPENSE_ID).Length > 0)
                        {
                            shopexpenseModel.ImageFlag = true;
                        }
                    }

                    list.Add(shopexpenseModel);
                }
            }

            if (HisData)
            {
                SHOPEXPENSEModel model;
                // An empty page can still produce a result when the caller passed a
                // SHOPEXPENSE_ID; without one the empty list is returned and TotalCount is not
                // increased.
                if (list.Count == 0)
                {
                    if (searchModel == null || searchModel.SearchParameter == null || !searchModel.SearchParameter.SHOPEXPENSE_ID.HasValue)
                    {
                        return list;
                    }
                    model = GetSHOPEXPENSEDetail(transaction, searchModel.SearchParameter.SHOPEXPENSE_ID.Value);
                    list.Add(model);
                }
                else
                {
                    // The id comes from the first row of the current page, not of the whole
                    // result.
                    int SHOPEXPENSE_ID = allDataTable.Rows[0]["SHOPEXPENSE_ID"].TryParseToInt();

                    model = GetSHOPEXPENSEDetail(transaction, SHOPEXPENSE_ID);
                    // The current record from HIGHWAY_STORAGE is put before the history rows.
                    list.Insert(0, model);
                }

                // Counts the record added in front so the total matches what the list now contains
                // beyond the page rows.
                TotalCount++;
                // The sql variable is reused as a clause fragment; each part begins with " AND "
                // because it is appended after SHOPEXPENSE_STATE = 0.
                sql = " AND SERVERPARTSHOP_ID = " + model.SERVERPARTSHOP_ID + " AND SHOPEXPENSE_TYPE = " + model.SHOPEXPENSE_TYPE +
                      " AND SUBSTR(STATISTICS_MONTH,1,6) = " + DateTime.Parse(model.STATISTICS_MONTH).ToString("yyyyMM");

                // These state-0 records share the inserted record's shop, type and month. They are
                // added after the history rows, newest OPERATE_DATE first, and are not counted in
                // TotalCount.
                foreach (DataRow dr in new SHOPEXPENSE(transaction).
                    ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SHOPEXPENSE WHERE SHOPEXPENSE_STATE = 0" +
                    sql).Select("", "OPERATE_DATE desc"))
                {
                    SHOPEXPENSEModel shopexpenseModel1 = new SHOPEXPENSEModel();
                    BindDataRowToModel(dr, shopexpenseModel1);
                    list.Add(shopexpenseModel1);
                }
            }

            return list;
        }

        private static string ToSafeIdList(string ids)
        {
            // Drops every character except digits and commas. For example, "12, 34;x" becomes
            // "12,34", and null or empty input gives "".
            return new string((ids ?? "").Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }

        /// <summary>
        /// 将SHOPEXPENSE表的DataRow类型数据转换成SHOPEXPENSE实体类
        /// </summary>
        /// <param name="drSHOPEXPENSE">SHOPEXPENSE表的DataRow类型数据</param>
        /// <param name="shopexpenseModel">SHOPEXPENSE实体类</param>
        public static void BindDataRowToModel(DataRow drSHOPEXPENSE, SHOPEXPENSEModel shopexpenseModel)
        {
            // Empty columns are skipped, so the matching model property keeps its prior value.
            // Every column named here must exist in the row, or the DataRow indexer throws.
            if (drSHOPEXPENSE["SHOPEXPENSE_ID"].ToString() != "")
            {
                shopexpenseModel.SHOPEXPENSE_ID = drSHOPEXPENSE["SHOPEXPENSE_ID"].TryParseToInt();
            }
            if (drSHOPEXPENSE["SHOPEXPENSE_TYPE"].ToString() != "")
            {
                shopexpenseModel.SHOPEXPENSE_TYPE = drSHOPEXPENSE["SHOPEXPENSE_TYPE"].TryParseToInt();
            }
            if (!string.IsNullOrWhiteSpace(drSHOPEXPENSE["STATISTICS_MONTH"].ToString()))
            {
                // The raw month text is converted by TranslateDateTime; whitespace-only values are
                // skipped, unlike the other columns, which only skip "".
                shopexpenseModel.STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(drSHOPEXPENSE["STATISTICS_MONTH"].ToString());
            }
            if (drSHOPEXPENSE["PROVINCE_CODE"].ToString() != "")
            {
                shopexpenseModel.PROVINCE_CODE = drSHOPEXPENSE["PROVINCE_CODE"].TryParseToInt();
            }
            if (drSHOPEXPENSE["SERVERPART_ID"].ToString() != "")
            {
                shopexpenseModel.SERVERPART_ID = drSHOPEXPENSE["SERVERPART_ID"].TryParseToInt();
            }
            // Text columns are copied without a check; a DBNull value becomes "".
            shopexpenseModel.SERVERPART_NAME = drSHOPEXPENSE["SERVERPART_NAME"].ToString();
            if (drSHOPEXPENSE["SERVERPARTSHOP_ID"].ToString() != "")
            {
                shopexpenseModel.SERVERPARTSHOP_ID = drSHOPEXPENSE["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            shopexpenseModel.SERVERPARTSHOP_NAME = drSHOPEXPENSE["SERVERPARTSHOP_NAME"].ToString();
            if (drSHOPEXPENSE["SHOPEXPENSE_AMOUNT"].ToString() != "")
            {
                shopexpenseModel.SHOPEXPENSE_AMOUNT = drSHOPEXPENSE["SHOPEXPENSE_AMOUNT"].TryParseToDouble();
            }
            if (drSHOPEXPENSE["PAY_STATUS"].ToString() != "")
            {
                shopexpenseModel.PAY_STATUS = drSHOPEXPENSE["PAY_STATUS"].TryParseToShort();
            }
            if (drSHOPEXPENSE["MERCHANTS_ID"].ToString() != "")
            {
                shopexpenseModel.MERCHANTS_ID = drSHOPEXPENSE["MERCHANTS_ID"].TryParseToInt();
            }
            shopexpenseModel.BUSINESS_UNIT = drSHOPEXPENSE["BUSINESS_UNIT"].ToString();
            if (drSHOPEXPENSE["STAFF_ID"].ToString() != "")
            {
                shopexpenseModel.STAFF_ID = drSHOPEXPENSE["STAFF_ID"].TryParseToInt();
            }
            shopexpenseModel.STAFF_NAME = drSHOPEXPENSE["STAFF_NAME"].ToString();
            if (drSHOPEXPENSE["OPERATE_DATE"].ToString() != "")
            {
                shopexpenseModel.OPERATE_DATE = drSHOPEXPENSE["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drSHOPEXPENSE["SHOPEXPENSE_STATE"].ToString() != "")
            {
                shopexpenseModel.SHOPEXPENSE_STATE = drSHOPEXPENSE["SHOPEXPENSE_STATE"].TryParseToShort();
            }
            shopexpenseModel.SHOPEXPENSE_DESC = drSHOPEXPENSE["SHOPEXPENSE_DESC"].ToString();
        }

        /// <summary>
        /// Always reads HIGHWAY_STORAGE, whatever schema the caller listed from. It returns an
        /// empty model rather than null when no row has this id.
        /// </summary>
        public static SHOPEXPENSEModel GetSHOPEXPENSEDetail(Transaction transaction, int SHOPEXPENSEId)
        {
            SHOPEXPENSEModel model = new SHOPEXPENSEModel();
            string strWhere = "WHERE SHOPEXPENSE_ID = " + SHOPEXPENSEId;
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SHOPEXPENSE " + strWhere);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }      
    }
}
