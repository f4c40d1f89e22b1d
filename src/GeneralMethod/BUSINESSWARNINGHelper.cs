/*
 * Reads, writes and reshapes rows of PLATFORM_DASHBOARD.T_BUSINESSWARNING under a caller-supplied
 * Transaction. The list query builds a SQL WHERE from the search parameter plus IN clauses for the
 * three list-valued fields and loads every matching row. It then applies keyword filtering,
 * sorting and paging in memory on the DataTable, and maps each row through BindDataRowToModel,
 * which the detail lookup also uses. Synchronisation updates when an ID is set and the row exists,
 * or else draws a new ID from a sequence and inserts. The monthly analysis turns rows into a month
 * → service area → shop tree, and the private helpers strip or escape caller text before it is
 * concatenated into SQL or DataView filter expressions.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 经营预警管理数据操作类
    /// </summary>
    public class BUSINESSWARNINGHelper
    {
        /// <summary>
        /// 获得BUSINESSWARNING集合
        /// </summary>
        public static List<BUSINESSWARNINGModel> GetBUSINESSWARNINGList(Transaction transaction, ref int TotalCount, SearchModel<BUSINESSWARNINGModel> searchModel)
        {
            List<BUSINESSWARNINGModel> list = new List<BUSINESSWARNINGModel>();
            string strWhere = "";
            string strWhereSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // The same three property names that are turned into IN clauses below are passed
                // to GetWhereSQL together with the search parameter and query type.
                strWhere = OperationDataHelper<BUSINESSWARNINGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "DATATYPES");
                // WHERE is prefixed only when a condition came back, so each later clause can tell
                // whether it must start with WHERE or with AND.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Every character except digits, commas and dots is removed before
                    // concatenation, e.g. SERVERPART_IDS "12, 34" becomes "SERVERPART_ID IN
                    // (12,34)".
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeNumberList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }

                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    // Shop IDs are text, so quotes are doubled first and each comma then becomes a
                    // quote-comma-quote, e.g. "A1,B2" gives "SERVERPARTSHOP_ID IN ('A1','B2')".
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN ('" + GetSafeText(searchModel.SearchParameter.SERVERPARTSHOP_IDS).Replace(",", "','") + "')";
                }

                if (searchModel.SearchParameter.DATATYPES.TryParseToString() != "")
                {
                    // DATATYPES is cleaned like SERVERPART_IDS and compared numerically.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "DATATYPE IN (" + GetSafeNumberList(searchModel.SearchParameter.DATATYPES.TryParseToString()) + ")";
                }
            }
            // The SQL carries only the filter; no paging happens in the database, so every
            // matching row is loaded before the in-memory steps below.
            string strSQL = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSWARNING" + strWhere;

            // The CATERINGGROSSMARGIN business object serves here just to run the raw SQL inside
            // the caller's transaction.
            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN CATERINGGROSSMARGINdaobll = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable dt = CATERINGGROSSMARGINdaobll.ExecuteDataTable(strSQL);

            // keyWord.Key is a comma-separated list of column names and keyWord.Value the search
            // text; each column gets its own LIKE and they are ORed. E.g. Key
            // "SERVERPART_NAME,SERVERPARTSHOP_NAME" with Value "a*b" gives "[SERVERPART_NAME] like
            // '%a[*]b%' or [SERVERPARTSHOP_NAME] like '%a[*]b%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (var item in keys)
                {
                    strWhereSQL += (strWhereSQL == "" ? "" : " or ") + GetFilterColumnName(item) + " like '%" + GetLikeFilterText(searchModel.keyWord.Value) + "%'";
                }
            }
            if (strWhereSQL != "")
            {
                // The filter is evaluated by the DataView in DataView expression syntax, not by
                // the database, which is why the escaping helpers follow DataView rules.
                dt.DefaultView.RowFilter = strWhereSQL;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view, so the count and the paging below
            // both see the keyword-filtered order.
            dt = dt.DefaultView.ToTable();//DefaultView转表
            // TotalCount is taken after keyword filtering and before paging, so it reflects all
            // matches rather than one page.
            TotalCount = dt.Rows.Count;//得到总数
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                BUSINESSWARNINGModel model = new BUSINESSWARNINGModel();
                BindDataRowToModel(dr, model);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// Copies one table row into the model. Each numeric or date column is assigned only when
        /// its text form is non-empty, so a DBNull leaves the model's existing value. The three
        /// text columns are copied directly, where DBNull becomes an empty string. Every named
        /// column must exist in the row's table, because the DataRow indexer throws for an unknown
        /// column name.
        /// </summary>
        public static void BindDataRowToModel(DataRow drBUSINESSWARNING, BUSINESSWARNINGModel businesswarningModel)
        {
            if (drBUSINESSWARNING["BUSINESSWARNING_ID"].ToString() != "")
            {
                businesswarningModel.BUSINESSWARNING_ID = drBUSINESSWARNING["BUSINESSWARNING_ID"].TryParseToInt();
            }
            if (drBUSINESSWARNING["SERVERPART_ID"].ToString() != "")
            {
                businesswarningModel.SERVERPART_ID = drBUSINESSWARNING["SERVERPART_ID"].TryParseToInt();
            }
            businesswarningModel.SERVERPART_NAME = drBUSINESSWARNING["SERVERPART_NAME"].ToString();
            // SERVERPARTSHOP_ID is kept as text here, matching the quoted comparisons used in the
            // queries.
            businesswarningModel.SERVERPARTSHOP_ID = drBUSINESSWARNING["SERVERPARTSHOP_ID"].ToString();
            businesswarningModel.SERVERPARTSHOP_NAME = drBUSINESSWARNING["SERVERPARTSHOP_NAME"].ToString();
            if (drBUSINESSWARNING["STATISTICS_MONTH"].ToString() != "")
            {
                businesswarningModel.STATISTICS_MONTH = drBUSINESSWARNING["STATISTICS_MONTH"].TryParseToInt();
            }
            if (drBUSINESSWARNING["REVENUE_AMOUNT"].ToString() != "")
            {
                businesswarningModel.REVENUE_AMOUNT = drBUSINESSWARNING["REVENUE_AMOUNT"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["REVENUE_AMOUNT_YOY"].ToString() != "")
            {
                businesswarningModel.REVENUE_AMOUNT_YOY = drBUSINESSWARNING["REVENUE_AMOUNT_YOY"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["REVENUE_INCREASE_YOY"].ToString() != "")
            {
                businesswarningModel.REVENUE_INCREASE_YOY = drBUSINESSWARNING["REVENUE_INCREASE_YOY"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["REVENUE_INCRATE_YOY"].ToString() != "")
            {
                businesswarningModel.REVENUE_INCRATE_YOY = drBUSINESSWARNING["REVENUE_INCRATE_YOY"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["REVENUE_AMOUNT_QOQ"].ToString() != "")
            {
                businesswarningModel.REVENUE_AMOUNT_QOQ = drBUSINESSWARNING["REVENUE_AMOUNT_QOQ"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["REVENUE_INCREASE_QOQ"].ToString() != "")
            {
                businesswarningModel.REVENUE_INCREASE_QOQ = drBUSINESSWARNING["REVENUE_INCREASE_QOQ"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["REVENUE_INCRATE_QOQ"].ToString() != "")
            {
                businesswarningModel.REVENUE_INCRATE_QOQ = drBUSINESSWARNING["REVENUE_INCRATE_QOQ"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["VEHICLE_COUNT"].ToString() != "")
            {
                businesswarningModel.VEHICLE_COUNT = drBUSINESSWARNING["VEHICLE_COUNT"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["VEHICLE_COUNT_YOY"].ToString() != "")
            {
                businesswarningModel.VEHICLE_COUNT_YOY = drBUSINESSWARNING["VEHICLE_COUNT_YOY"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["VEHICLE_INCREASE_YOY"].ToString() != "")
            {
                businesswarningModel.VEHICLE_INCREASE_YOY = drBUSINESSWARNING["VEHICLE_INCREASE_YOY"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["VEHICLE_INCRATE_YOY"].ToString() != "")
            {
                businesswarningModel.VEHICLE_INCRATE_YOY = drBUSINESSWARNING["VEHICLE_INCRATE_YOY"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["VEHICLE_COUNT_QOQ"].ToString() != "")
            {
                businesswarningModel.VEHICLE_COUNT_QOQ = drBUSINESSWARNING["VEHICLE_COUNT_QOQ"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["VEHICLE_INCREASE_QOQ"].ToString() != "")
            {
                businesswarningModel.VEHICLE_INCREASE_QOQ = drBUSINESSWARNING["VEHICLE_INCREASE_QOQ"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["VEHICLE_INCRATE_QOQ"].ToString() != "")
            {
                businesswarningModel.VEHICLE_INCRATE_QOQ = drBUSINESSWARNING["VEHICLE_INCRATE_QOQ"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["INCREASE_DIFF"].ToString() != "")
            {
                businesswarningModel.INCREASE_DIFF = drBUSINESSWARNING["INCREASE_DIFF"].TryParseToDouble();
            }
            if (drBUSINESSWARNING["WARING_VUSPD"].ToString() != "")
            {
                // The four WARING_ flags are parsed as integers, while the amount, count and rate
                // columns above are parsed as doubles.
                businesswarningModel.WARING_VUSPD = drBUSINESSWARNING["WARING_VUSPD"].TryParseToInt();
            }
            if (drBUSINESSWARNING["WARING_VUSHD"].ToString() != "")
            {
                businesswarningModel.WARING_VUSHD = drBUSINESSWARNING["WARING_VUSHD"].TryParseToInt();
            }
            if (drBUSINESSWARNING["WARING_VURU"].ToString() != "")
            {
                businesswarningModel.WARING_VURU = drBUSINESSWARNING["WARING_VURU"].TryParseToInt();
            }
            if (drBUSINESSWARNING["WARING_VDRD"].ToString() != "")
            {
                businesswarningModel.WARING_VDRD = drBUSINESSWARNING["WARING_VDRD"].TryParseToInt();
            }
            if (drBUSINESSWARNING["RECORD_DATE"].ToString() != "")
            {
                businesswarningModel.RECORD_DATE = drBUSINESSWARNING["RECORD_DATE"].TryParseToDateTime();
            }
            if (drBUSINESSWARNING["DATATYPE"].ToString() != "")
            {
                businesswarningModel.DATATYPE = drBUSINESSWARNING["DATATYPE"].TryParseToInt();
            }
        }

        /// <summary>
        /// 得到一个BUSINESSWARNINGModel对象实体
        /// </summary>
        public static BUSINESSWARNINGModel GetBUSINESSWARNINGDetail(Transaction transaction, int BUSINESSWARNINGId)
        {
            // When no row matches, an empty model is returned rather than null, so a caller has to
            // look at BUSINESSWARNING_ID to know whether anything was found.
            BUSINESSWARNINGModel businesswarningModel = new BUSINESSWARNINGModel();
            // The ID is an int, so only its decimal digits and any minus sign reach the SQL text.
            string strWhere = "WHERE BUSINESSWARNING_ID = " + BUSINESSWARNINGId;
            string strSQL = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSWARNING " + strWhere;

            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN CATERINGGROSSMARGINdaobll = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable dt = CATERINGGROSSMARGINdaobll.ExecuteDataTable(strSQL);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], businesswarningModel);
            }
            return businesswarningModel;
        }
        /// <summary>
        /// 同步BUSINESSWARNING到数据库
        /// </summary>
        public static bool SynchroBUSINESSWARNING(Transaction transaction, BUSINESSWARNINGModel businesswarningModel)
        {
            // result is not changed afterwards; the method returns false only when an update
            // targets a missing row.
            bool result = true;
            string strSQL;
            List<string> columnWhere = new List<string>();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string TableName = "PLATFORM_DASHBOARD." + "T_BUSINESSWARNING";
            string PKColumn = "BUSINESSWARNING_ID";
            string SeqName = "SEQ_BUSINESSWARNING";

            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN CATERINGGROSSMARGINdaobll = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            // The same three list-only property names used by the search are handed to the SQL
            // builder as columnWhere.
            columnWhere.Add("SERVERPART_IDS");
            columnWhere.Add("SERVERPARTSHOP_IDS");
            columnWhere.Add("DATATYPES");
            // Before building the update, the method checks that the row exists, so a stale ID
            // returns false and no statement is run.
            if (businesswarningModel.BUSINESSWARNING_ID != null)//不为空 更新
            {
                string strWhere = " WHERE BUSINESSWARNING_ID = " + businesswarningModel.BUSINESSWARNING_ID;
                bool flag = CATERINGGROSSMARGINdaobll.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSWARNING" + strWhere).Rows.Count > 0;
                if (!flag)
                {
                    return false;
                }
                // Mode 1 is used on the update path together with the WHERE clause on the primary
                // key, and the dictionary is passed empty.
                strSQL = OperationDataHelper<BUSINESSWARNINGModel>.GetTableExcuteSQL(businesswarningModel, 1, TableName, PKColumn, SeqName, dic, columnWhere, strWhere);
            }
            else//为空 插入数据
            {
                // NEXTVAL is read from DUAL before the insert, so each insert uses up one sequence
                // value even if the later statement does not succeed.
                DataTable dtPk = CATERINGGROSSMARGINdaobll.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL");

                // The new key is written into the caller's model, so after return the caller holds
                // the ID that was inserted.
                businesswarningModel.BUSINESSWARNING_ID = dtPk.Rows[0][0].TryParseToInt();

                // Mode 0 with no WHERE clause is the insert path; it gets the same table, key,
                // sequence and column lists as the update.
                strSQL = OperationDataHelper<BUSINESSWARNINGModel>.GetTableExcuteSQL(businesswarningModel, 0, TableName, PKColumn, SeqName, dic, columnWhere, "");
            }

            CATERINGGROSSMARGINdaobll.ExecuteNonQuery(strSQL);
            return result;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool DeleteBUSINESSWARNING(Transaction transaction, int? BUSINESSWARNINGId)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// 月度收入分析
        /// </summary>
        public static List<NestingModel<MonthINCAnalysisModel>> GetMonthINCAnalysis(Transaction transaction, string ServerpartIds, string ServerpartShopIds, string StatisticsStartMonth, string StatisticsEndMonth, int DataType)
        {
            // Each condition starts with " AND " because the query text already contains WHERE
            // 1=1.
            string strWhere = "";
            if (!string.IsNullOrEmpty(ServerpartIds))
            {
                strWhere = strWhere + " AND A.SERVERPART_ID IN (" + GetSafeNumberList(ServerpartIds) + ")";
            }
            if (!string.IsNullOrEmpty(ServerpartShopIds))
            {
                // Despite the plural name, the value is compared with a single equality after
                // quote doubling, so "A,B" only matches a shop whose ID is literally "A,B".
                strWhere = strWhere + " AND A.SERVERPARTSHOP_ID = '" + GetSafeText(ServerpartShopIds) + "'";
            }

            // With both IDs given and DataType 1, the filter built so far is replaced with one
            // that also keeps rows whose SERVERPARTSHOP_ID is null. It runs before the month
            // conditions so those are still appended afterwards.
            if (!string.IsNullOrEmpty(ServerpartIds) && !string.IsNullOrEmpty(ServerpartShopIds) && DataType == 1)
            {
                strWhere = " AND A.SERVERPART_ID IN (" + GetSafeNumberList(ServerpartIds) + ") AND (A.SERVERPARTSHOP_ID = '" + GetSafeText(ServerpartShopIds) + "' OR SERVERPARTSHOP_ID IS NULL  )";
            }
            if (!string.IsNullOrEmpty(StatisticsStartMonth))
            {
                // Months are compared as numbers, and any non-digit characters in the argument are
                // removed first, so a hyphenated month string collapses to its digits.
                strWhere = strWhere + " AND A.STATISTICS_MONTH >=" + GetSafeNumberList(StatisticsStartMonth);
            }
            if (!string.IsNullOrEmpty(StatisticsEndMonth))
            {
                strWhere = strWhere + " AND STATISTICS_MONTH <= " + GetSafeNumberList(StatisticsEndMonth) + " ";
            }
            string strSQL = @"
                    SELECT  
                        A.*
                    FROM 
                        PLATFORM_DASHBOARD.T_BUSINESSWARNING A 
                    WHERE 
                        1=1 " + strWhere + @" 
                         ";
            // The SERVERPART business object is used only to execute the SQL under the caller's
            // transaction.
            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART dsa = new SERVERPART(transaction);
            DataTable dt = dsa.ExecuteDataTable(strSQL);
            List<NestingModel<MonthINCAnalysisModel>> nesting = new List<NestingModel<MonthINCAnalysisModel>>();

            // Distinct months in ascending order form the root nodes. Month and ID columns must
            // come back as decimal, because Field<decimal?> throws on any other type.
            foreach (var MONTH in dt.AsEnumerable().Select(s => s.Field<decimal?>("STATISTICS_MONTH")).Distinct().OrderBy(s => s).ToList())
            {
                NestingModel<MonthINCAnalysisModel> lv1 = new NestingModel<MonthINCAnalysisModel>()/*月份根节点*/
                {
                    node = new MonthINCAnalysisModel() { STATISTICS_MONTH = MONTH.HasValue ? (int?)MONTH.Value : null },
                    children = new List<NestingModel<MonthINCAnalysisModel>>()
                };
                // Every row needs a non-null STATISTICS_MONTH and SERVERPART_ID, because .Value
                // throws on null. Distinct on KeyValuePair compares both ID and name, so one ID
                // appearing with two names produces two area nodes.
                foreach (var SERVERPART in dt.AsEnumerable()
                             .Where(s => s.Field<decimal?>("STATISTICS_MONTH").Value == MONTH)
                             .Select(s => new KeyValuePair<decimal, string>(s.Field<decimal?>("SERVERPART_ID").Value, s.Field<string>("SERVERPART_NAME"))).Distinct().ToList())
                {
                    // O is the first DATATYPE 1 row for this month and area, and it supplies the
                    // area node's figures; with no such row, every figure stays null.
                    var O = dt.AsEnumerable().Where(s => s.Field<decimal?>("STATISTICS_MONTH").Value == MONTH
                    && s.Field<decimal?>("SERVERPART_ID").Value == SERVERPART.Key
                    && s.Field<decimal>("DATATYPE") == 1).FirstOrDefault();

                    // The WARING_ flags are read as non-nullable decimal and then cast, so a null
                    // flag in the matched row throws, and any fraction is truncated.
                    NestingModel<MonthINCAnalysisModel> lv2 = new NestingModel<MonthINCAnalysisModel>()/*区域节点*/
                    {
                        node = new MonthINCAnalysisModel()
                        {
                            Id = SERVERPART.Key.ToString(),
                            Name = SERVERPART.Value,
                            STATISTICS_MONTH = MONTH.HasValue ? (int?)MONTH.Value : null,
                            REVENUE_AMOUNT = O == null ? null : O.Field<decimal?>("REVENUE_AMOUNT"),
                            REVENUE_AMOUNT_YOY = O == null ? null : O.Field<decimal?>("REVENUE_AMOUNT_YOY"),
                            REVENUE_INCREASE_YOY = O == null ? null : O.Field<decimal?>("REVENUE_INCREASE_YOY"),
                            REVENUE_INCRATE_YOY = O == null ? null : O.Field<decimal?>("REVENUE_INCRATE_YOY"),
                            REVENUE_AMOUNT_QOQ = O == null ? null : O.Field<decimal?>("REVENUE_AMOUNT_QOQ"),
                            REVENUE_INCREASE_QOQ = O == null ? null : O.Field<decimal?>("REVENUE_INCREASE_QOQ"),
                            REVENUE_INCRATE_QOQ = O == null ? null : O.Field<decimal?>("REVENUE_INCRATE_QOQ"),
                            VEHICLE_COUNT = O == null ? null : O.Field<decimal?>("VEHICLE_COUNT"),
                            VEHICLE_COUNT_YOY = O == null ? null : O.Field<decimal?>("VEHICLE_COUNT_YOY"),
                            VEHICLE_INCREASE_YOY = O == null ? null : O.Field<decimal?>("VEHICLE_INCREASE_YOY"),
                            VEHICLE_INCRATE_YOY = O == null ? null : O.Field<decimal?>("VEHICLE_INCRATE_YOY"),
                            VEHICLE_COUNT_QOQ = O == null ? null : O.Field<decimal?>("VEHICLE_COUNT_QOQ"),
                            VEHICLE_INCREASE_QOQ = O == null ? null : O.Field<decimal?>("VEHICLE_INCREASE_QOQ"),
                            VEHICLE_INCRATE_QOQ = O == null ? null : O.Field<decimal?>("VEHICLE_INCRATE_QOQ"),
                            INCREASE_DIFF = O == null ? null : O.Field<decimal?>("INCREASE_DIFF"),
                            WARING_VUSPD = O == null ? null : (int?)O.Field<decimal>("WARING_VUSPD"),
                            WARING_VUSHD = O == null ? null : (int?)O.Field<decimal>("WARING_VUSHD"),
                            WARING_VURU = O == null ? null : (int?)O.Field<decimal>("WARING_VURU"),
                            WARING_VDRD = O == null ? null : (int?)O.Field<decimal>("WARING_VDRD")
                        },
                        children = new List<NestingModel<MonthINCAnalysisModel>>()
                    };
                    // Shops are the distinct (ID, name) pairs among DATATYPE 2 rows of this month
                    // and area.
                    foreach (var SHOPNAME in dt.AsEnumerable().Where(s => s.Field<decimal?>("STATISTICS_MONTH").Value == MONTH && s.Field<decimal?>("SERVERPART_ID").Value == SERVERPART.Key && s.Field<decimal>("DATATYPE") == 2).Select(s => new KeyValuePair<string, string>(s.Field<string>("SERVERPARTSHOP_ID"), s.Field<string>("SERVERPARTSHOP_NAME"))).Distinct().ToList())
                    {
                        // One leaf node is added per matching row, so duplicate rows for a shop in
                        // the same month produce several leaves.
                        foreach (var item in dt.AsEnumerable().Where(s => s.Field<decimal?>("STATISTICS_MONTH").Value == MONTH && s.Field<decimal?>("SERVERPART_ID").Value == SERVERPART.Key && s.Field<string>("SERVERPARTSHOP_ID") == SHOPNAME.Key && s.Field<decimal>("DATATYPE") == 2))
                        {
                            // Leaf nodes are created without a children list, unlike month and
                            // area nodes, whose lists start empty.
                            NestingModel<MonthINCAnalysisModel> lv3 = new NestingModel<MonthINCAnalysisModel>()/*门店*/
                            {
                                node = new MonthINCAnalysisModel()
                                {
                                    Id = SHOPNAME.Key,
                                    Name = SHOPNAME.Value,
                                    SERVERPARTSHOP_NAME = SHOPNAME.Value,
                                    SERVERPART_ID = SERVERPART.Key,
                                    SERVERPART_NAME = SERVERPART.Value,
                                    SERVERPARTSHOP_ID = SHOPNAME.Key,
                                    STATISTICS_MONTH = MONTH.HasValue ? (int?)MONTH.Value : null,
                                    REVENUE_AMOUNT = item.Field<decimal?>("REVENUE_AMOUNT"),
                                    REVENUE_AMOUNT_YOY = item.Field<decimal?>("REVENUE_AMOUNT_YOY"),
                                    REVENUE_INCREASE_YOY = item.Field<decimal?>("REVENUE_INCREASE_YOY"),
                                    REVENUE_INCRATE_YOY = item.Field<decimal?>("REVENUE_INCRATE_YOY"),
                                    REVENUE_AMOUNT_QOQ = item.Field<decimal?>("REVENUE_AMOUNT_QOQ"),
                                    REVENUE_INCREASE_QOQ = item.Field<decimal?>("REVENUE_INCREASE_QOQ"),
                                    REVENUE_INCRATE_QOQ = item.Field<decimal?>("REVENUE_INCRATE_QOQ"),
                                    VEHICLE_COUNT = item.Field<decimal?>("VEHICLE_COUNT"),
                                    VEHICLE_COUNT_YOY = item.Field<decimal?>("VEHICLE_COUNT_YOY"),
                                    VEHICLE_INCREASE_YOY = item.Field<decimal?>("VEHICLE_INCREASE_YOY"),
                                    VEHICLE_INCRATE_YOY = item.Field<decimal?>("VEHICLE_INCRATE_YOY"),
                                    VEHICLE_COUNT_QOQ = item.Field<decimal?>("VEHICLE_COUNT_QOQ"),
                                    VEHICLE_INCREASE_QOQ = item.Field<decimal?>("VEHICLE_INCREASE_QOQ"),
                                    VEHICLE_INCRATE_QOQ = item.Field<decimal?>("VEHICLE_INCRATE_QOQ"),
                                    INCREASE_DIFF = item.Field<decimal?>("INCREASE_DIFF"),
                                    WARING_VUSPD = (int?)item.Field<decimal>("WARING_VUSPD"),
                                    WARING_VUSHD = (int?)item.Field<decimal>("WARING_VUSHD"),
                                    WARING_VURU = (int?)item.Field<decimal>("WARING_VURU"),
                                    WARING_VDRD = (int?)item.Field<decimal>("WARING_VDRD")
                                }
                            };
                            lv2.children.Add(lv3);
                        }
                        // After each shop's rows are added, the whole child list of the area is
                        // searched. If any child has WARING_VUSPD 1 and any child has WARING_VUSHD
                        // 1, the first child with WARING_VUSHD 1 is removed. E.g. [S1 VUSPD=1, S2
                        // VUSHD=1] leaves [S1], and a single child with both flags set is removed
                        // itself.
                        var lv2ChildrenTmp = lv2.children.FirstOrDefault(s => s.node.WARING_VUSPD == 1);
                        var lv3ChildrenTmp = lv2.children.FirstOrDefault(s => s.node.WARING_VUSHD == 1);
                        if (lv2ChildrenTmp != null && lv3ChildrenTmp != null)
                        {
                            lv2.children.Remove(lv3ChildrenTmp);
                        }
                    }
                    // The area node is added even when it has no shop children.
                    lv1.children.Add(lv2);
                }
                nesting.Add(lv1);
            }
            return nesting;
        }

        /// <summary>
        /// 只保留数字、逗号和小数点
        /// </summary>
        private static string GetSafeNumberList(string value)
        {
            // A null value passes through unchanged; e.g. "12, 34" becomes "12,34".
            return value == null ? null : Regex.Replace(value, @"[^0-9,\.]", "");
        }

        /// <summary>
        /// 转义单引号
        /// </summary>
        private static string GetSafeText(string value)
        {
            // Doubling quotes keeps the value inside one SQL string literal, e.g. a'b becomes
            // a''b.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将列名包裹为DataView筛选表达式中的列引用
        /// </summary>
        private static string GetFilterColumnName(string name)
        {
            // Trim removes spaces left over from splitting the key list, and backslash and closing
            // bracket are escaped with a backslash so the name stays inside DataView's bracket
            // quoting, e.g. " NAME" becomes "[NAME]".
            return "[" + name.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// 转义DataView筛选表达式LIKE中的通配符和单引号
        /// </summary>
        private static string GetLikeFilterText(string value)
        {
            // Each *, %, [ and ] is wrapped in brackets so the DataView LIKE treats it as a
            // literal, e.g. "50%" becomes "50[%]". A null value becomes empty, which yields '%%'.
            return value == null ? "" : Regex.Replace(value, @"[\*%\[\]]", "[$0]").Replace("'", "''");
        }
    }
}
