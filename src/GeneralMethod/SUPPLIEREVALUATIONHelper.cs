/*
 * Reads, writes and summarizes supplier evaluation rows in COOP_MERCHANT.T_SUPPLIEREVALUATION
 * through OWNERUNIT service objects built on the caller's transaction. The list and summary
 * methods build SQL text from a search model, then filter, sort and page the returned DataTable in
 * memory before mapping each row with BindDataRowToModel or BindDataRowToSumModel. Inserts take
 * their key from SEQ_SUPPLIEREVALUATION before the SQL is generated, and updates first confirm
 * that the row exists. SynchroSupplierEvaluationAndDetail derives totals and a level from the
 * detail lines, checks detail IDs on edit, and then writes the main row followed by each detail.
 * GetSafeIdList reduces comma-separated ID strings to numeric tokens before they enter IN clauses.
 */
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    ///  供应商考评 HELPER 公用方法       
    /// </summary>
    public class SUPPLIEREVALUATIONHelper
    {
        /// <summary>
        /// 获取供应商考评列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="TotalCount">数据总量</param>
        /// <param name="searchModel">检索条件</param>
        public static List<SUPPLIEREVALUATIONExtendModel> GetSUPPLIEREVALUATIONList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<SUPPLIEREVALUATIONModel> searchModel,bool isView=false)
        {
            //初始化
            List<SUPPLIEREVALUATIONExtendModel> list = new List<SUPPLIEREVALUATIONExtendModel>();
            // whereStr collects the SQL condition sent to the database, while keywordWhereStr
            // becomes a DataView RowFilter expression applied to the fetched rows afterwards.
            string whereStr = "";
            string keywordWhereStr = "";

            #region 组装查询条件
            // With no SearchParameter the query runs with no WHERE clause, and only the keyword
            // filter and paging reduce the result.
            if (searchModel.SearchParameter != null)
            {
                // The generic builder is told to skip the listed properties because each one needs
                // the t0 alias, an IN list or a date range, and these are appended by hand below.
                whereStr = OperationDataHelper<SUPPLIEREVALUATIONModel>.GetWhereSQL(searchModel.SearchParameter,
                    searchModel.QueryType,
                    ExtFilter: new string[] { "SUPPLIER_ID", "SUPPLIER_IDS", "PROVINCE_CODE", "OWNERUNIT_ID", "EVALUATION_DATE_Start", "EVALUATION_DATE_End" });
                // The builder's result carries no keyword, so WHERE is added here; each later
                // clause tests whether whereStr is still empty to choose WHERE or AND.
                if (whereStr != "")
                {
                    whereStr = " WHERE " + whereStr;
                }

                if (searchModel.SearchParameter.OWNERUNIT_ID.HasValue)
                {
                    whereStr += (string.IsNullOrEmpty(whereStr) ? " WHERE " : " AND ") + " t0.OWNERUNIT_ID=" + searchModel.SearchParameter.OWNERUNIT_ID.ToString();
                }

                if (searchModel.SearchParameter.PROVINCE_CODE.HasValue)
                {
                    whereStr += (string.IsNullOrEmpty(whereStr) ? " WHERE " : " AND ") + " t0.PROVINCE_CODE=" + searchModel.SearchParameter.PROVINCE_CODE.ToString();
                }
                // A non-empty SUPPLIER_IDS takes precedence, and SUPPLIER_ID is used only when the
                // list is empty.
                if (!string.IsNullOrEmpty(searchModel.SearchParameter.SUPPLIER_IDS))
                {
                    whereStr += (string.IsNullOrEmpty(whereStr) ? " WHERE " : " AND ") + " t0.SUPPLIER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SUPPLIER_IDS) + ")";
                }
                else if(searchModel.SearchParameter.SUPPLIER_ID.HasValue)
                {
                    whereStr += (string.IsNullOrEmpty(whereStr) ? " WHERE " : " AND ") + " t0.SUPPLIER_ID=" + searchModel.SearchParameter.SUPPLIER_ID.ToString();
                }

                // Only the text before the first space is used, so a start value with a time part
                // is compared from midnight of that day; the remaining text must be in
                // year/month/day order to match the TO_DATE mask.
                if (TypeParseExtenions.TryParseToString( searchModel.SearchParameter.EVALUATION_DATE_Start) != "")
                {

                    whereStr = whereStr + (whereStr == "" ? " WHERE " : " AND ") +
                   "EVALUATION_DATE >= TO_DATE('" + searchModel.SearchParameter.EVALUATION_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }

                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.EVALUATION_DATE_End) != "")
                {
                    // Adding 1 to the end date and comparing with < makes the whole end day
                    // inclusive: an end of day D keeps rows up to, but not including, midnight at
                    // the start of D+1.
                    whereStr = whereStr + (whereStr == "" ? " WHERE " : " AND ") +
                   "EVALUATION_DATE < TO_DATE('" + searchModel.SearchParameter.EVALUATION_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }

           
            #endregion

            // The LEFT JOIN keeps evaluations whose supplier row is missing, and SUPPLIER_NAME is
            // then null for them.
            string sql = $@"SELECT t0.*,t1.SUPPLIER_NAME FROM COOP_MERCHANT.T_SUPPLIEREVALUATION t0
                                LEFT JOIN COOP_MERCHANT.T_SUPPLIER t1 on t0.SUPPLIER_ID=t1.SUPPLIER_ID {whereStr}";

            //获取数据源
            DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable(sql);
           
            #region 处理关键字查询

            // Key holds comma-separated column names and Value the text to search for; both are
            // needed for a keyword filter.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyWords = searchModel.keyWord.Key.Split(',');
                foreach (string keyColumn in keyWords)
                {
                    // For Key "SUPPLIER_NAME,STAFF_NAME" and Value "abc" this builds
                    // "SUPPLIER_NAME like '%abc%' or STAFF_NAME like '%abc%'", with single quotes
                    // in the value doubled for the filter expression.
                    keywordWhereStr += (keywordWhereStr == "" ? "" : " or ") + keyColumn + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (keywordWhereStr != "")
            {
                // The filter runs on the fetched rows, so every name in Key must be a column of
                // this result set.
                dt.DefaultView.RowFilter = keywordWhereStr;
            }

            #endregion

            #region 排序

            if (string.IsNullOrEmpty(searchModel.SortStr))
            {
                // The default sort is ascending by evaluation date, and the default is written
                // back into the caller's search model.
                searchModel.SortStr = "EVALUATION_DATE";
            }

            dt.DefaultView.Sort = searchModel.SortStr;

            // ToTable copies only the rows that pass RowFilter, in Sort order, so the count and
            // paging below see the filtered and ordered set.
            dt=dt.DefaultView.ToTable();
            #endregion

            // TotalCount is taken before paging, so it reports matches across all pages, not just
            // the returned page.
            TotalCount = dt.Rows.Count;


            // Only the rows of the requested page are mapped into models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                // Passing true to BindDataRowToModel also fills SUPPLIER_NAME from the joined
                // supplier column.
                SUPPLIEREVALUATIONExtendModel supplierevaluationModel = new SUPPLIEREVALUATIONExtendModel();
                //绑定考评数据
                BindDataRowToModel(dr, supplierevaluationModel, true);

                list.Add(supplierevaluationModel);
            }
            return list;
        }

        /// <summary>
        /// 绑定数据基本信息
        /// </summary>
        /// <param name="drSUPPLIEREVALUATION">DataRow</param>
        /// <param name="supplierevaluationModel">供应商考评实体</param>
        public static void BindDataRowToModel(DataRow drSUPPLIEREVALUATION, SUPPLIEREVALUATIONExtendModel supplierevaluationModel,bool isView=false)
        {
            // Each nullable column is copied only when its text is non-empty, so a DBNull value
            // leaves the model property at its default; the argument 0 is the fallback passed to
            // the parser.
            if (drSUPPLIEREVALUATION["SUPPLIEREVALUATION_ID"].ToString() != "")
            {
                supplierevaluationModel.SUPPLIEREVALUATION_ID = drSUPPLIEREVALUATION["SUPPLIEREVALUATION_ID"].TryParseToInt(0);
            }
            if (drSUPPLIEREVALUATION["OWNERUNIT_ID"].ToString() != "")
            {
                supplierevaluationModel.OWNERUNIT_ID = drSUPPLIEREVALUATION["OWNERUNIT_ID"].TryParseToInt(0);
            }
            // String columns are copied without a check, because DBNull.ToString() yields an empty
            // string.
            supplierevaluationModel.OWNERUNIT_NAME = drSUPPLIEREVALUATION["OWNERUNIT_NAME"].ToString();
            if (drSUPPLIEREVALUATION["PROVINCE_CODE"].ToString() != "")
            {
                supplierevaluationModel.PROVINCE_CODE = drSUPPLIEREVALUATION["PROVINCE_CODE"].TryParseToInt(0);
            }
            if (drSUPPLIEREVALUATION["SUPPLIER_ID"].ToString() != "")
            {
                supplierevaluationModel.SUPPLIER_ID = drSUPPLIEREVALUATION["SUPPLIER_ID"].TryParseToInt(0);
            }
            if (drSUPPLIEREVALUATION["EVALUATION_DATE"].ToString() != "")
            {
                supplierevaluationModel.EVALUATION_DATE = drSUPPLIEREVALUATION["EVALUATION_DATE"].TryParseToDateTime();
            }
            if (drSUPPLIEREVALUATION["EVALUATION_SCORE"].ToString() != "")
            {
                supplierevaluationModel.EVALUATION_SCORE = drSUPPLIEREVALUATION["EVALUATION_SCORE"].TryParseToDouble(0);
            }
            if (drSUPPLIEREVALUATION["EVALUATION_DEGREE"].ToString() != "")
            {
                supplierevaluationModel.EVALUATION_DEGREE = drSUPPLIEREVALUATION["EVALUATION_DEGREE"].TryParseToInt(0);
            }
          supplierevaluationModel.STATISTICS_TYPE = drSUPPLIEREVALUATION["STATISTICS_TYPE"].ToString();
            if (drSUPPLIEREVALUATION["SUPPLIEREVALUATION_STATE"].ToString() != "")
            {
                supplierevaluationModel.SUPPLIEREVALUATION_STATE = drSUPPLIEREVALUATION["SUPPLIEREVALUATION_STATE"].TryParseToInt(0);
            }
            if (drSUPPLIEREVALUATION["STAFF_ID"].ToString() != "")
            {
                supplierevaluationModel.STAFF_ID = drSUPPLIEREVALUATION["STAFF_ID"].TryParseToInt(0);
            }
            supplierevaluationModel.STAFF_NAME = drSUPPLIEREVALUATION["STAFF_NAME"].ToString();
            if (drSUPPLIEREVALUATION["OPERATE_DATE"].ToString() != "")
            {
                supplierevaluationModel.OPERATE_DATE = drSUPPLIEREVALUATION["OPERATE_DATE"].TryParseToDateTime();
            }
            supplierevaluationModel.SUPPLIEREVALUATION_DESC = drSUPPLIEREVALUATION["SUPPLIEREVALUATION_DESC"].ToString();
            // SUPPLIER_NAME exists only in the joined list query, so it is read only when isView
            // is set; the detail query selects T_SUPPLIEREVALUATION alone and binds with the
            // default false.
            if (isView)
            {
                if(drSUPPLIEREVALUATION["SUPPLIER_NAME"].ToString() != "")
                    supplierevaluationModel.SUPPLIER_NAME = drSUPPLIEREVALUATION["SUPPLIER_NAME"].ToString();
            }
        }

        /// <summary>
        /// 获取供应商考评详情
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="SUPPLIEREVALUATIONId">供应商考评ID</param>
        public static SUPPLIEREVALUATIONExtendModel GetSUPPLIEREVALUATIONDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SUPPLIEREVALUATIONId)
        {
            //初始化
            SUPPLIEREVALUATIONExtendModel supplierevaluationModel = new SUPPLIEREVALUATIONExtendModel();
            // The ID is an int, so the concatenated condition holds only digits and an optional
            // minus sign.
            string strWhere = "WHERE SUPPLIEREVALUATION_ID = " + SUPPLIEREVALUATIONId;
            //获取数据源
            DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_SUPPLIEREVALUATION " + strWhere);
            // When no row matches, a model with default property values is returned instead of
            // null, so callers should check its ID.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], supplierevaluationModel);
            }
            return supplierevaluationModel;
        }

        /// <summary>
        /// 更新供应商考评信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="supplierevaluationModel"></param>
        /// <returns></returns>
        public static bool SynchroSUPPLIEREVALUATION(SuperMap.RealEstate.ServiceModel.Transaction transaction, SUPPLIEREVALUATIONModel supplierevaluationModel)
        {
            // operResult is never set to false; the only false return is the branch for an ID that
            // does not exist.
            bool operResult = true;
            string tableSqlStr;
            List<string> searchColumns = new List<string>();
            Dictionary<string, string> columnNameMaps = new Dictionary<string, string>();

            string tableName = "COOP_MERCHANT.T_SUPPLIEREVALUATION";
            string idName = "SUPPLIEREVALUATION_ID";
            string seqName = "SEQ_SUPPLIEREVALUATION";

            OWNERUNIT service = new OWNERUNIT(transaction);

            // These filter-only properties of the search model, used by the list query, are passed
            // to the SQL builder as its searchColumns argument.
            searchColumns.Add("SUPPLIER_IDS");
            searchColumns.Add("EVALUATION_DATE_Start");
            searchColumns.Add("EVALUATION_DATE_End");
            // A model that carries an ID is treated as an update; one without an ID is an insert.
            if (supplierevaluationModel.SUPPLIEREVALUATION_ID.HasValue)
            {
                string checkWhere = " WHERE SUPPLIEREVALUATION_ID = " + supplierevaluationModel.SUPPLIEREVALUATION_ID;
                //判断数据是否存在
                if (service.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_SUPPLIEREVALUATION" + checkWhere).Rows.Count > 0)
                {
                    // Mode 1 with checkWhere asks the builder for a statement aimed at the
                    // existing row selected by that condition.
                    tableSqlStr = OperationDataHelper<SUPPLIEREVALUATIONModel>.GetTableExcuteSQL(supplierevaluationModel,
                        1,
                        tableName,
                        idName,
                        seqName,
                        columnNameMaps,
                        searchColumns,
                        checkWhere);
                }
                else
                {
                    // An ID that matches no row is rejected rather than inserted, so callers
                    // cannot choose the key of a new row.
                    return false;
                }
            }
            else
            {
                // NEXTVAL is read before the insert SQL is built so that the statement carries the
                // key, and writing it into the model hands the new ID back to the caller through
                // the same object.
                DataTable idDt = service.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");

                supplierevaluationModel.SUPPLIEREVALUATION_ID = idDt.Rows[0][0].TryParseToInt(0);

                tableSqlStr = OperationDataHelper<SUPPLIEREVALUATIONModel>.GetTableExcuteSQL(supplierevaluationModel,
                        0,
                        tableName,
                        idName,
                        seqName,
                        columnNameMaps,
                        searchColumns,
                        "");
            }

            // The affected-row count is not examined, so reaching this line returns true.
            service.ExecuteNonQuery(tableSqlStr);

            return operResult;
        }

        /// <summary>
        /// 删除供应商考评信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SUPPLIEREVALUATIONId"></param>
        /// <returns></returns>
        public static bool DeleteSUPPLIEREVALUATION(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? SUPPLIEREVALUATIONId)
        {
            bool operResult = false;
            //判断数据是否存在
            if (SUPPLIEREVALUATIONId.HasValue && new OWNERUNIT(transaction).ExecuteNonQuery("UPDATE COOP_MERCHANT.T_SUPPLIEREVALUATION SET SUPPLIEREVALUATION_STATE = 0 WHERE SUPPLIEREVALUATION_ID = " + SUPPLIEREVALUATIONId) > 0)
            {
                operResult = true;
            }
            return operResult;
        }

        #region 供应商考评统计

        /// <summary>
        /// 获取供应商考评统计列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="TotalCount">数据总量</param>
        /// <param name="searchModel">检索条件</param>
        public static List<SUPPLIEREVALUATIONSumModel> GetSUPPLIEREVALUATIONSumList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<SUPPLIEREVALUATIONSearchModel> searchModel)
        {
            //初始化
            List<SUPPLIEREVALUATIONSumModel> list = new List<SUPPLIEREVALUATIONSumModel>();
            string whereStr = "";
            string scoreWhereStr = "";
            // Without a supplier list or a statistics type the method returns an empty list at
            // once and leaves TotalCount unchanged.
            if (searchModel == null || searchModel.SearchParameter == null ||
                (string.IsNullOrEmpty(searchModel.SearchParameter.SUPPLIER_IDS)
                    && string.IsNullOrEmpty(searchModel.SearchParameter.STATISTICS_TYPE)))
            {
                return list;
            }
            // These fragments start with AND because the query template already contains a WHERE
            // clause.
            if (!string.IsNullOrEmpty(searchModel.SearchParameter.SUPPLIER_IDS))
            {
                whereStr += " AND A.SUPPLIER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SUPPLIER_IDS) + ")";
            }
            if (searchModel.SearchParameter.PROVINCE_CODE.HasValue)
            {
                whereStr += " AND A.PROVINCE_CODE=" + searchModel.SearchParameter.PROVINCE_CODE.ToString();
            }
            if (searchModel.SearchParameter.OWNERUNIT_ID.HasValue)
            {
                whereStr += " AND A.OWNERUNIT_ID=" + searchModel.SearchParameter.OWNERUNIT_ID.ToString();
            }
            if (!string.IsNullOrEmpty(searchModel.SearchParameter.STATISTICS_TYPE))
            {
                // The statistics type goes into the JOIN condition at placeholder {1}, so it
                // narrows which evaluation rows join each supplier.
                scoreWhereStr += " AND B.STATISTICS_TYPE = '" + searchModel.SearchParameter.STATISTICS_TYPE.Replace("'", "''") + "'";
            }

            // Unmatched LEFT JOIN rows have a null state and fail B.SUPPLIEREVALUATION_STATE=1, so
            // only suppliers with at least one active, matching evaluation appear, one row per
            // supplier and statistics type. SUPPLIER_PID falls back to SUPPLIER_ID when empty.
            // AVG_SCORE is the score sum divided by the count, rounded to four places: scores 80,
            // 90 and 95 give 265/3 = 88.3333, and the CASE branch returns 0 instead of dividing by
            // a zero count.
            string sql = string.Format(@"SELECT A.OWNERUNIT_ID,A.SUPPLIER_ID,A.PROVINCE_CODE,NVL(A.SUPPLIER_PID,A.SUPPLIER_ID) AS SUPPLIER_PID,A.OWNERUNIT_NAME,A.SUPPLIER_NATURE,
                        A.MERCHANTTYPE_ID,A.MERCHANTTYPE_NAME,A.SUPPLIER_NAME,A.TAXPAYER_IDENTIFYCODE,B.STATISTICS_TYPE,COUNT(B.SUPPLIEREVALUATION_ID) AS EVALUATION_COUNT,
                        SUM(B.TOTAL_SCORE) AS TOTAL_SCORE,SUM(B.EVALUATION_SCORE) AS EVALUATION_SCORE,MAX(B.EVALUATION_SCORE) AS MAX_SCORE,MIN(B.EVALUATION_SCORE) AS MIN_SCORE,
                        CASE COUNT(B.SUPPLIEREVALUATION_ID) WHEN 0 THEN 0 ELSE ROUND(SUM(B.EVALUATION_SCORE)/COUNT(B.SUPPLIEREVALUATION_ID),4) END AS AVG_SCORE
                FROM COOP_MERCHANT.T_SUPPLIER A
                     LEFT JOIN COOP_MERCHANT.T_SUPPLIEREVALUATION B 
                     ON A.OWNERUNIT_ID = B.OWNERUNIT_ID AND A.SUPPLIER_ID = B.SUPPLIER_ID {1}
                WHERE B.SUPPLIEREVALUATION_STATE=1 {0}
                      GROUP BY A.OWNERUNIT_ID,A.SUPPLIER_ID,A.PROVINCE_CODE,A.SUPPLIER_PID,A.OWNERUNIT_NAME,
                      A.SUPPLIER_NATURE,A.MERCHANTTYPE_ID,A.MERCHANTTYPE_NAME,A.SUPPLIER_NAME,A.TAXPAYER_IDENTIFYCODE,B.STATISTICS_TYPE", whereStr, scoreWhereStr);
            //获取数据源
            DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable(sql);
            // SortStr is used as given; unlike the plain list method, no default sort column is
            // supplied here.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // The total is counted after sorting but before paging, so it covers every grouped
            // row.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                SUPPLIEREVALUATIONSumModel supplierevaluationModel = new SUPPLIEREVALUATIONSumModel();
                //绑定考评统计数据
                BindDataRowToSumModel(dr, supplierevaluationModel);

                list.Add(supplierevaluationModel);
            }
            return list;
        }

        /// <summary>
        /// 绑定数据基本信息
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <param name="model">供应商考评统计实体</param>
        public static void BindDataRowToSumModel(DataRow dr, SUPPLIEREVALUATIONSumModel model)
        {
            // Nullable columns are copied only when non-empty, so a DBNull value leaves the model
            // property at its default.
            if (dr["OWNERUNIT_ID"].ToString() != "")
            {
                model.OWNERUNIT_ID = dr["OWNERUNIT_ID"].TryParseToInt(0);
            }
            model.OWNERUNIT_NAME = dr["OWNERUNIT_NAME"].ToString();
            // SUPPLIER_NATURE is parsed even when empty, and the fallback argument 0 is passed for
            // that case.
            model.SUPPLIER_NATURE = dr["SUPPLIER_NATURE"].TryParseToInt(0);
            if (dr["PROVINCE_CODE"].ToString() != "")
            {
                model.PROVINCE_CODE = dr["PROVINCE_CODE"].TryParseToInt(0);
            }
            if (dr["SUPPLIER_ID"].ToString() != "")
            {
                model.SUPPLIER_ID = dr["SUPPLIER_ID"].TryParseToInt(0);
            }
            if (dr["SUPPLIER_NAME"].ToString() != "")
            {
                model.SUPPLIER_NAME = dr["SUPPLIER_NAME"].ToString();
            }
            if (dr["TAXPAYER_IDENTIFYCODE"].ToString() != "")
            {
                model.TAXPAYER_IDENTIFYCODE = dr["TAXPAYER_IDENTIFYCODE"].ToString();
            }
            if (dr["MERCHANTTYPE_ID"].ToString() != "")
            {
                model.MERCHANTTYPE_ID = dr["MERCHANTTYPE_ID"].TryParseToInt(0);
            }
            if (dr["MERCHANTTYPE_NAME"].ToString() != "")
            {
                model.MERCHANTTYPE_NAME = dr["MERCHANTTYPE_NAME"].ToString();
            }
            if (dr["EVALUATION_COUNT"].ToString() != "")
            {
                model.EVALUATION_COUNT = dr["EVALUATION_COUNT"].TryParseToInt(0);
            }
            if (dr["TOTAL_SCORE"].ToString() != "")
            {
                model.TOTAL_SCORE = dr["TOTAL_SCORE"].TryParseToDouble(0);
            }
            if (dr["EVALUATION_SCORE"].ToString() != "")
            {
                model.EVALUATION_SCORE = dr["EVALUATION_SCORE"].TryParseToDouble(0);
            }
            if (dr["MAX_SCORE"].ToString() != "")
            {
                model.MAX_SCORE = dr["MAX_SCORE"].TryParseToDouble(0);
            }
            if (dr["MIN_SCORE"].ToString() != "")
            {
                model.MIN_SCORE = dr["MIN_SCORE"].TryParseToDouble(0);
            }
            if (dr["AVG_SCORE"].ToString() != "")
            {
                model.AVG_SCORE = dr["AVG_SCORE"].TryParseToDouble(0);
            }
            // A null statistics type becomes an empty string through DBNull.ToString().
            model.STATISTICS_TYPE = dr["STATISTICS_TYPE"].ToString();
        }
        #endregion

        #region 考评记录及明细更新

        /// <summary>
        /// 更新供应商考评及考评明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static JsonResult<int> SynchroSupplierEvaluationAndDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, SUPPLIEREVALUATIONOperateModel model)
        {
            // The result starts unsuccessful, so each early return below only needs to set
            // Message.
            JsonResult<int> jsonResult = new JsonResult<int>()
            {
                Success = false
            };
            // A missing model, a null detail list and an empty detail list are all rejected before
            // any database work.
            if (model == null || model.DetailList == null || model.DetailList.Count == 0)
            {
                jsonResult.Message = "考评信息与考评明细列表不能为空";
                return jsonResult;
            }

            int totalCount = 0;
            string tableSqlStr;
            List<string> searchColumns = new List<string>();
            Dictionary<string, string> columnNameMaps = new Dictionary<string, string>();

            string tableName = "COOP_MERCHANT.T_SUPPLIEREVALUATION";
            string idName = "SUPPLIEREVALUATION_ID";
            string seqName = "SEQ_SUPPLIEREVALUATION";

            OWNERUNIT service = new OWNERUNIT(transaction);

            searchColumns.Add("SUPPLIER_IDS");
            searchColumns.Add("EVALUATION_DATE_Start");
            searchColumns.Add("EVALUATION_DATE_End");
            // The detail collection is named with the filter-only properties given to the SQL
            // builder for the main row, and the details are written separately at the end.
            searchColumns.Add("DetailList");

            #region 计算总分/考评分/考评等级

            //计算总分/考评分
            double TOTAL_SCORE = 100;
            double EVALUATION_SCORE = 0;

            var detailList = model.DetailList;
            // The initial 100 is overwritten here: the total is the sum of the detail standard
            // scores, with null counted as 0. Details with standard scores 40 and 60 scored 35 and
            // 50 give TOTAL_SCORE 100 and EVALUATION_SCORE 85.
            TOTAL_SCORE = detailList.Sum(p => p.STANDARD_SCORE.GetValueOrDefault());
            EVALUATION_SCORE = detailList.Sum(p => p.EVALUATION_SCORE.GetValueOrDefault());
            // Both sums are stored on the model before validation, so the caller's model is
            // changed even when the request is later rejected.
            model.TOTAL_SCORE = TOTAL_SCORE;
            model.EVALUATION_SCORE = EVALUATION_SCORE;

            //查询绩评等级
            var evaluationLevels = EVALUATIONLEVELHelper.GetEVALUATIONLEVELList(
                transaction,
                ref totalCount,
                new SearchModel<EVALUATIONLEVELModel>
                {
                    SearchParameter = new EVALUATIONLEVELModel
                    {
                        PROVINCE_CODE = model.PROVINCE_CODE,
                        OWNERUNIT_ID = model.OWNERUNIT_ID,
                        EVALUATIONLEVEL_TYPE = 1000,
                        EVALUATIONLEVEL_STATE = 1
                    },
                    PageIndex = 1,
                    PageSize = 999999
                });

            // Only active levels of type 1000 for the model's province and owner unit are
            // considered, fetched in one large page.
            if (evaluationLevels!=null && evaluationLevels.Count>0)
            {
                // The first level whose range holds the score wins, with the start exclusive, the
                // end inclusive, a missing start read as 0 and a missing end as 10000. For levels
                // 0–60, 60–80 and 80–100, a score of 80 falls in 60–80.
                var levelItem = evaluationLevels.FirstOrDefault(p => p.SCORE_START.GetValueOrDefault() < EVALUATION_SCORE && (p.SCORE_END ?? 10000) >= EVALUATION_SCORE);
                if (levelItem != null)
                {
                    // When no level matches, EVALUATION_DEGREE keeps whatever value the model
                    // already had.
                    model.EVALUATION_DEGREE = levelItem.EVALUATIONLEVEL_VALUE;
                }
            }

            #endregion

            if (model.SUPPLIEREVALUATION_ID.HasValue)
            {
                // On edit every detail must carry its own ID, because the ID set is compared with
                // the stored details below.
                if (detailList.Count(p=>p.SUPPLIEREVALUATIONINFO_ID==null)>0)
                {
                    jsonResult.Message = "编辑操作，考评明细列表Id不能为空";
                    return jsonResult;
                }
                    
                string checkWhere = " WHERE SUPPLIEREVALUATION_ID = " + model.SUPPLIEREVALUATION_ID;
                //判断数据是否存在
                if (service.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_SUPPLIEREVALUATION" + checkWhere).Rows.Count > 0)
                {
                    tableSqlStr = OperationDataHelper<SUPPLIEREVALUATIONModel>.GetTableExcuteSQL(model,
                        1,
                        tableName,
                        idName,
                        seqName,
                        columnNameMaps,
                        searchColumns,
                        checkWhere);
                }
                else
                {
                    jsonResult.Message = "考评主记录ID无效!";
                    return jsonResult;
                }

                //明细处理
                //判断修改的明细是否正确
                var dt = SUPPLIEREVALUATIONINFOHelper.GetSUPPLIEREVALUATIONINFOList(transaction,
                    ref totalCount,
                    new SearchModel<SUPPLIEREVALUATIONINFOViewModel>
                    {
                        SearchParameter = new SUPPLIEREVALUATIONINFOViewModel
                        {
                            SUPPLIEREVALUATION_ID = model.SUPPLIEREVALUATION_ID
                        },
                        PageIndex = 1,
                        PageSize = 9999999
                    });

                // Duplicate submitted IDs collapse here, so the submission {11, 11, 12} counts as
                // two IDs.
                List<int?> detailIdList = detailList.Select(p => p.SUPPLIEREVALUATIONINFO_ID).Distinct().ToList();

                // The number of distinct submitted IDs must equal the number of stored details for
                // this evaluation.
                if (dt.Count!=detailIdList.Count)
                {
                    jsonResult.Message = "修改考评明细记录数量有差异";
                    return jsonResult;
                }

                // Every stored detail ID must also appear among the submitted IDs: stored {11, 12}
                // with submitted {11, 13} passes the count check but fails here.
                if (dt.Count(p => detailIdList.Contains(p.SUPPLIEREVALUATIONINFO_ID)) != dt.Count)
                {
                    jsonResult.Message = "明细正确Id记录数量有差异";
                    return jsonResult;
                }

                // The existing ID is returned as Data; the new-record branch returns the sequence
                // value instead.
                jsonResult.Data = model.SUPPLIEREVALUATION_ID.Value;
            }
            else
            {
                // A new key is drawn from the sequence before the insert SQL is built, as in
                // SynchroSUPPLIEREVALUATION.
                DataTable idDt = service.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");

                var id = idDt.Rows[0][0].TryParseToInt(0);
                model.SUPPLIEREVALUATION_ID = id;

                tableSqlStr = OperationDataHelper<SUPPLIEREVALUATIONModel>.GetTableExcuteSQL(model,
                        0,
                        tableName,
                        idName,
                        seqName,
                        columnNameMaps,
                        searchColumns,
                        "");

                jsonResult.Data = id;

                // Each detail receives the new parent ID before the details are written, so they
                // point at the inserted main row.
                detailList.ForEach(p => p.SUPPLIEREVALUATION_ID = id);
            }

            // 主记录更新
            if (service.ExecuteNonQuery(tableSqlStr) == 1)
            {
                //明细更新
                foreach (var dm in detailList)
                {
                    //更新明细
                    SUPPLIEREVALUATIONINFOHelper.SynchroSUPPLIEREVALUATIONINFO(transaction, dm);
                }
            }

            // Success is set once validation has passed, whatever count the main statement
            // returned; the details are written only when that statement affected exactly one row.
            jsonResult.Success = true;
            return jsonResult;
        }
        #endregion

        /// <summary>
        /// 过滤ID列表，只保留数字ID
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            // Each token is trimmed and kept only if it parses as a long, so " 3, x,5 " becomes
            // "3,5"; callers pass only non-empty strings here.
            string result = string.Join(",", ids.Split(',')
                .Select(s => s.Trim())
                .Where(s => { long value; return long.TryParse(s, out value); }));
            // When no token survives, "NULL" is returned, so the clause becomes IN (NULL), which
            // matches no row.
            return result == "" ? "NULL" : result;
        }
    }
}
