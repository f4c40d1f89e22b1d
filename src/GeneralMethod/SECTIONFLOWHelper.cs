/*
 * Reads and writes section-flow rows in HIGHWAY_SELLDATA.T_SECTIONFLOW, and builds per-day and
 * per-month region comparisons for one SERVERPART_ID. The list and detail methods run SELECT *
 * queries through ENDACCOUNT on the caller's Transaction and both pass each DataRow to
 * BindDataRowToModel. Saving goes through SynchroSECTIONFLOW, which takes a new id from
 * SEQ_SECTIONFLOW when the model has none; AddSectionFlow fills in a default status and operate
 * time before calling it for each model. The two analysis methods take rows from
 * A2305052305180725Helper, group them by date and then by region, attach revenue figures from
 * PLATFORM_DASHBOARD.T_REVENUEDAILY, and add an empty partner entry when a date has only one
 * region.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers; every database call runs on the Transaction the caller passes in,
    /// so commit and rollback belong to the caller.
    /// </summary>
    public class SECTIONFLOWHelper
    {
        /// <summary>
        /// Filtering happens in two stages: column conditions go into the SQL, then the keyword
        /// match, sort and paging run in memory on the returned DataTable. TotalCount is the row
        /// count after the keyword filter and before paging, so it counts every matching record,
        /// not only the current page.
        /// </summary>
        public static List<SECTIONFLOWModel> GetSECTIONFLOWList(Transaction transaction,ref int TotalCount,SearchModel<SECTIONFLOWModel> searchModel)
        {
            List<SECTIONFLOWModel> list = new List<SECTIONFLOWModel>();
            string strWhere = "";
            string orderstr = "";
            if (searchModel.SearchParameter!=null)
            {
                // The three range and list fields are excluded here because they are not table
                // columns; the blocks below turn them into SQL by hand.
                strWhere = OperationDataHelper<SECTIONFLOWModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, ExtFilter: new string[]
                    {
                        "STATISTICS_DATE_Start",
                        "STATISTICS_DATE_End",
                        "SERVERPART_IDS",
                    });
                // GetWhereSQL returns bare conditions, so the keyword is added only when it found
                // something; the later blocks test for an empty strWhere to choose between WHERE
                // and AND.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }

                // The input date is parsed and rewritten as yyyyMMdd, the form STATISTICS_DATE is
                // stored in, because SynchroSECTIONFLOW saves it that way. An input that
                // DateTime.Parse cannot read throws here, before any query runs.
                if (searchModel.SearchParameter.STATISTICS_DATE_Start.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_End.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // The id list goes through GetSafeIdList, so only whole numbers reach the IN
                    // clause. For example, "12, 34" becomes IN (12,34).
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
            }

            // The WHERE text is appended directly after the table name, so every piece above
            // starts with a leading space.
            DataTable dataTable = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SECTIONFLOW" + strWhere);
            // Key is a comma-separated list of column names, and Value is the text to look for.
            // For example, Key "SERVERPART_NAME,SECTIONFLOW_DESC" with Value "ab" gives
            // "SERVERPART_NAME like '%ab%' or SECTIONFLOW_DESC like '%ab%'". Single quotes in
            // Value are doubled so the DataView expression parses.
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string str1 in keys)
                {
                    orderstr += (orderstr == "" ? "" : " or ") + str1 + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (orderstr != "")
            {
                // RowFilter uses DataView expression syntax, not SQL, so this keyword match runs
                // only on the rows the query above returned.
                dataTable.DefaultView.RowFilter = orderstr;
            }
            // SortStr is applied as a DataView sort string, such as "STATISTICS_DATE DESC".
            // ToTable on the next line copies the rows in that filtered and sorted order.
            dataTable.DefaultView.Sort = searchModel.SortStr;
            dataTable = dataTable.DefaultView.ToTable();
            TotalCount = dataTable.Rows.Count;
            // Paging is cut from the filtered, sorted table after TotalCount is taken.
            dataTable =CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dataTable.Rows)
            {
                SECTIONFLOWModel sectionflowModel = new SECTIONFLOWModel();
                BindDataRowToModel(dr, sectionflowModel);
                list.Add(sectionflowModel);
            }
            return list;
        }

        /// <summary>
        /// Turns a comma-separated id string into one that holds only numbers. Each piece is
        /// trimmed and kept only if it parses as a long, and it is written back in its canonical
        /// form. For example, " 7, x,008" becomes "7,8". An input with no numeric pieces returns an
        /// empty string.
        /// </summary>
        private static string GetSafeIdList(string ids)
        {
            List<string> idList = new List<string>();
            foreach (string id in ids.Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            return string.Join(",", idList);
        }

        /// <summary>
        /// Copies one T_SECTIONFLOW row into the model. DataRow's string indexer throws
        /// ArgumentException for a column that is not in the table, so the row must carry every
        /// column named here; the SELECT * queries in this class supply them. A database NULL gives
        /// an empty ToString(), so nullable numeric fields keep their default when the cell is
        /// NULL.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSECTIONFLOW, SECTIONFLOWModel sectionflowModel)

        {

            // STATISTICS_DATE is stored as yyyyMMdd; TranslateDateTime turns that cell text into
            // the model's date string.
            if (!String.IsNullOrWhiteSpace(drSECTIONFLOW["STATISTICS_DATE"].ToString()))
            {
                sectionflowModel.STATISTICS_DATE = HZQR.Common.Common.Common.TranslateDateTime(drSECTIONFLOW["STATISTICS_DATE"].ToString());
            }

            // The numeric fields are set only when the cell is non-empty, and TryParseToInt is
            // given 0 as its fallback. A NULL cell therefore leaves the field null, while a cell
            // that holds non-numeric text sets it to whatever that helper returns for the
            // fallback.
            if (drSECTIONFLOW["SERVERPART_ID"].ToString() != "")
            {
                sectionflowModel.SERVERPART_ID = new int?(drSECTIONFLOW["SERVERPART_ID"].TryParseToInt(0));
            }
            // Text columns are copied without a check, so NULL becomes an empty string, not null.
            sectionflowModel.SERVERPART_NAME = drSECTIONFLOW["SERVERPART_NAME"].ToString();
            sectionflowModel.SERVERPART_REGION = drSECTIONFLOW["SERVERPART_REGION"].ToString();

            if (drSECTIONFLOW["SECTIONFLOW_NUM"].ToString() != "")
            {
                sectionflowModel.SECTIONFLOW_NUM = new int?(drSECTIONFLOW["SECTIONFLOW_NUM"].TryParseToInt(0));
            }
            if (drSECTIONFLOW["SERVERPART_FLOW"].ToString() != "")
            {
                sectionflowModel.SERVERPART_FLOW = new int?(drSECTIONFLOW["SERVERPART_FLOW"].TryParseToInt(0));
            }
            if (drSECTIONFLOW["MALE_COUNT"].ToString() != "")
            {
                sectionflowModel.MALE_COUNT = new int?(drSECTIONFLOW["MALE_COUNT"].TryParseToInt(0));
            }
            if (drSECTIONFLOW["FEMALE_COUNT"].ToString() != "")
            {
                sectionflowModel.FEMALE_COUNT = new int?(drSECTIONFLOW["FEMALE_COUNT"].TryParseToInt(0));
            }
            sectionflowModel.SECTIONFLOW_DESC = drSECTIONFLOW["SECTIONFLOW_DESC"].ToString();
            if (drSECTIONFLOW["SECTIONFLOW_ID"].ToString() != "")
            {
                sectionflowModel.SECTIONFLOW_ID = new int?(drSECTIONFLOW["SECTIONFLOW_ID"].TryParseToInt(0));
            }
            if (drSECTIONFLOW["OPERATE_DATE"].ToString() != "")
            {
                sectionflowModel.OPERATE_DATE = new long?(drSECTIONFLOW["OPERATE_DATE"].TryParseToLong(0));
            }
            if (drSECTIONFLOW["SECTIONFLOW_STATUS"].ToString() != "")
            {
                sectionflowModel.SECTIONFLOW_STATUS = new short?(drSECTIONFLOW["SECTIONFLOW_STATUS"].TryParseToShort(0));
            }
            if (drSECTIONFLOW["MINVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowModel.MINVEHICLE_COUNT = new int?(drSECTIONFLOW["MINVEHICLE_COUNT"].TryParseToInt(0));
            }
            if (drSECTIONFLOW["MEDIUMVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowModel.MEDIUMVEHICLE_COUNT = new int?(drSECTIONFLOW["MEDIUMVEHICLE_COUNT"].TryParseToInt(0));
            }
            if (drSECTIONFLOW["LARGEVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowModel.LARGEVEHICLE_COUNT = new int?(drSECTIONFLOW["LARGEVEHICLE_COUNT"].TryParseToInt(0));
            }
            if (drSECTIONFLOW["NEWENERGYVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowModel.NEWENERGYVEHICLE_COUNT = new int?(drSECTIONFLOW["NEWENERGYVEHICLE_COUNT"].TryParseToInt(0));
            }

        }


        /// <summary>
        /// If no row has this id, the method returns a new, empty model rather than null, so
        /// callers must check SECTIONFLOW_ID to tell a miss from a hit.
        /// </summary>
        public static SECTIONFLOWModel GetSECTIONFLOWDetail(Transaction transaction,int SECTIONFLOWId)
        {
            SECTIONFLOWModel sectionflowModel = new SECTIONFLOWModel();
            string strWhere = "WHERE SECTIONFLOW_ID = " + SECTIONFLOWId.ToString();
            DataTable dataTable = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SECTIONFLOW " + strWhere);
            // SECTIONFLOW_ID is used as the key, so at most the first returned row is bound.
            if (dataTable.Rows.Count > 0)
            {
                BindDataRowToModel(dataTable.Rows[0], sectionflowModel);
            }
            return sectionflowModel;
        }

        /// <summary>
        /// Saves one model and returns false only when the model carries an id that has no row in
        /// the table; in that case nothing is written. With no id, a new one comes from the
        /// sequence and is assigned to the model before the SQL is built, so the caller sees the
        /// new id on its own object afterwards.
        /// </summary>
        public static bool SynchroSECTIONFLOW(Transaction transaction,SECTIONFLOWModel sectionflowModel)
        {
            bool flag = true;
            string cmdText;
            List<string> list = new List<string>();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // The table name, primary key and sequence name are passed to GetTableExcuteSQL
            // together with the excluded property names and column overrides gathered below.
            string text = "HIGHWAY_SELLDATA.T_SECTIONFLOW";
            string pkName = "SECTIONFLOW_ID";
            string text2 = "SEQ_SECTIONFLOW";
            ENDACCOUNT eNDACCOUNT = new ENDACCOUNT(transaction);
            // These model properties are search-only fields, so they are excluded from the
            // generated column list.
            list.Add("STATISTICS_DATE_Start");
            list.Add("STATISTICS_DATE_End");
            list.Add("SERVERPART_IDS");

            if (!String.IsNullOrWhiteSpace(sectionflowModel.STATISTICS_DATE))
            {
                // On save the date is stored as yyyyMMdd, the form the filters compare. An empty
                // date is written as the literal NULL.
                dictionary.Add("STATISTICS_DATE", DateTime.Parse(sectionflowModel.STATISTICS_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                // The dictionary overrides the model's own STATISTICS_DATE value in the generated
                // SQL.
                dictionary.Add("STATISTICS_DATE", "NULL");
            }
            // An id on the model is not enough on its own: the row must exist, checked with an
            // extra query on the same transaction. Only then is the SQL built with mode 1 and this
            // WHERE clause.
            if (sectionflowModel.SECTIONFLOW_ID.HasValue)
            {
                string text3 = " WHERE SECTIONFLOW_ID = " + sectionflowModel.SECTIONFLOW_ID.ToString();
                if (eNDACCOUNT.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SECTIONFLOW" + text3).Rows.Count > 0)
                {
                    cmdText = OperationDataHelper<SECTIONFLOWModel>.GetTableExcuteSQL(sectionflowModel, 1, text, pkName, text2, dictionary, list, text3);
                }
                else
                {
                    // Returns before building any SQL, so an unknown id never creates a row.
                    return false;
                }
            }
            else
            {
                // Oracle sequence read: NEXTVAL from DUAL gives one new number, taken from the
                // first cell of the result.
                DataTable dataTable = eNDACCOUNT.ExecuteDataTable("SELECT " + text2 + ".NEXTVAL FROM DUAL");
                sectionflowModel.SECTIONFLOW_ID = new int?(dataTable.Rows[0][0].TryParseToInt(0));
                // The new-id path passes mode 0 and an empty WHERE clause, unlike the existing-row
                // path above.
                cmdText = OperationDataHelper<SECTIONFLOWModel>.GetTableExcuteSQL(sectionflowModel, 0, text, pkName, text2, dictionary, list, "");
            }
            // The statement runs inside the caller's transaction; a database error surfaces as an
            // exception here, not as a false return value.
            eNDACCOUNT.ExecuteNonQuery(cmdText);
            return flag;
        }


        public static bool DeleteSECTIONFLOW(Transaction transaction, int? SECTIONFLOWId)
        {
            bool flag = false;
            if (SECTIONFLOWId.HasValue)
            {
                
            }
            return flag;
        }

        /// <summary>
        /// Writes each model in list order through SynchroSECTIONFLOW and changes the caller's
        /// objects in place: it sets the default status and time, and the new ids. The bool result
        /// of each save is not checked, so a model whose id has no row is skipped without notice.
        /// An exception part way through stops the loop, leaving the earlier saves to the caller's
        /// transaction.
        /// </summary>
        public static void AddSectionFlow(Transaction transaction, List<SECTIONFLOWModel> SectionFlowList)
        {
            foreach (SECTIONFLOWModel sectionflowModel in SectionFlowList)
            {
                if(!sectionflowModel.SECTIONFLOW_STATUS.HasValue)
                {
                    // Status 1 is applied only when the caller left it null; an explicit 0 is
                    // kept.
                    sectionflowModel.SECTIONFLOW_STATUS = 1;
                }
                if (!sectionflowModel.OPERATE_DATE.HasValue)
                {
                    // The current local time becomes a 14-digit number in year, month, day, hour,
                    // minute and second order, which fits in a long.
                    sectionflowModel.OPERATE_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                }
                SynchroSECTIONFLOW(transaction, sectionflowModel);
            }
        }

        /// <summary>
        /// Builds one entry per statistics date, each holding region entries in the fixed order of
        /// regionList, with REVENUE_AMOUNT filled from daily revenue when SERVERPART_ID is given.
        /// TotalCount and the paging and filter arguments are only passed on to
        /// A2305052305180725Helper; this method does not change TotalCount afterwards.
        /// ServerpartShopIds narrows only the revenue query, not the flow rows.
        /// </summary>
        public static List<ServerpartSectionModel<A2305052305180725Model>> GetDailyBayonetAnalysis(Transaction transaction, 
            ref int TotalCount, 
            int? PageIndex, 
            int? PageSize, 
            string SortStr, 
            string SERVERPART_ID, 
            string SERVERPART_REGION, 
            string INOUT_TYPE, 
            string VEHICLE_TYPE,
            string STATISTICS_DATE_Start,
            string STATISTICS_DATE_End,
            string ServerpartShopIds="")       
        {
            List<ServerpartSectionModel<A2305052305180725Model>> data = new List<ServerpartSectionModel<A2305052305180725Model>>();
            List<A2305052305180725Model> list = A2305052305180725Helper.GetDailyBayonetAnalysis(transaction, ref TotalCount, PageIndex, PageSize, SortStr, SERVERPART_ID, SERVERPART_REGION, INOUT_TYPE, VEHICLE_TYPE, STATISTICS_DATE_Start, STATISTICS_DATE_End);
            // Groups the flow rows by date, joins each group back to its rows and keeps the first
            // result per date. The net effect is one entry per distinct date, in order of first
            // appearance. Each entry takes SERVERPART_NAME from the first row of that date, and
            // lis holds all of that date's rows.
            var qq1 = list.GroupBy(s => s.STATISTICS_DATE)
                .Join(list, server_key => server_key.Key, server_region => server_region.STATISTICS_DATE, (server_key, server_region) => new
                {
                    SERVERPART_NAME= server_region.SERVERPART_NAME,
                    STATISTICS_DATE= server_region.STATISTICS_DATE,
                    lis = server_key.ToList()
                }).GroupBy(s => s.STATISTICS_DATE).Select(x => x.First())
                 .ToList();

            // The order of these labels sets the order of the region entries in each date's list;
            // rows whose SERVERPART_REGION matches none of them are left out of the output.
            string[] regionList = { "东", "南", "西", "北" };

            DataTable dtRev = null;
            // Revenue is queried only when a SERVERPART_ID is given; without one dtRev stays null
            // and every REVENUE_AMOUNT keeps the value the helper returned.
            if (!String.IsNullOrWhiteSpace(SERVERPART_ID))
            {
                // Only the numeric pieces of SERVERPART_ID reach the SQL. The date bounds use the
                // same yyyyMMdd form as the revenue table's STATISTICS_DATE.
                string sqlWhere = " AND A.SERVERPART_ID = " + GetSafeIdList(SERVERPART_ID);
                if (!String.IsNullOrWhiteSpace(STATISTICS_DATE_Start))
                {
                    sqlWhere += " AND A.STATISTICS_DATE >= " + DateTime.Parse(STATISTICS_DATE_Start).ToString("yyyyMMdd");
                }
                if (!String.IsNullOrWhiteSpace(STATISTICS_DATE_End))
                {
                    sqlWhere += " AND A.STATISTICS_DATE <= " + DateTime.Parse(STATISTICS_DATE_End).ToString("yyyyMMdd");
                }
                // The EXISTS clause keeps only revenue rows whose SERVERPART_ID and SHOPTRADE
                // match a shop in the listed SERVERPARTSHOP_IDs.
                if (!String.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    sqlWhere += $@" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.SHOPTRADE AND 
                            B.SERVERPARTSHOP_ID IN ({GetSafeIdList(ServerpartShopIds)}))";
                }
                // Grouped by day, so COUNT_A and COUNT_B can each only be 0 or 1: 1 when that
                // day's A or B revenue is non-zero. The A columns serve the first two regionList
                // labels and the B columns serve the last two.
                string sql = $@"SELECT 
                        A.STATISTICS_DATE,
                        SUM(REVENUE_AMOUNT_A) AS REVENUE_AMOUNT_A,
                        SUM(REVENUE_AMOUNT_B) AS REVENUE_AMOUNT_B,
                        COUNT(DISTINCT CASE WHEN REVENUE_AMOUNT_A <> 0 THEN STATISTICS_DATE END) AS COUNT_A,
                        COUNT(DISTINCT CASE WHEN REVENUE_AMOUNT_B <> 0 THEN STATISTICS_DATE END) AS COUNT_B 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1{sqlWhere} 
                    GROUP BY 
                        A.STATISTICS_DATE";
                dtRev = new ENDACCOUNT(transaction).ExecuteDataTable(sql);
            }
            // Each date becomes one ServerpartSectionModel. Its list fills in regionList order,
            // except that the padding step below may insert at the front.
            foreach (var item in qq1)
            {
                ServerpartSectionModel<A2305052305180725Model> bayonetAnalysis = new ServerpartSectionModel<A2305052305180725Model>()
                {
                    SERVERPART_NAME = item.SERVERPART_NAME,
                    STATISTICS_DATE= item.STATISTICS_DATE,
                    list = new List<ServerpartRegionModel<A2305052305180725Model>>()
                };

                // The same group-join-first pattern as qq1, applied within one date: one entry per
                // distinct SERVERPART_REGION, whose lis holds that region's rows. Only lis[0] is
                // used below.
                var kermit1 = item.lis.GroupBy(s => s.SERVERPART_REGION)
                 .Join(item.lis, server_key => server_key.Key, server_region => server_region.SERVERPART_REGION, (server_key, server_region) => new
                 {
                     SERVERPART_REGION = server_region.SERVERPART_REGION,
                     SERVERPART_NAME = server_region.SERVERPART_NAME,
                     lis = server_key.ToList()
                 }).GroupBy(s => s.SERVERPART_REGION).Select(x => x.First()).ToList();
                foreach (var itemReg in regionList)
                {
                    var kermit = kermit1.Where(s => s.SERVERPART_REGION.Equals(itemReg)).ToList();
                    foreach (var items in kermit)
                    {
                        // Removing hyphens turns a yyyy-MM-dd date into the yyyyMMdd key that
                        // dtRev holds, so the Compute filters can match. A date in another form
                        // matches no row, and Compute's empty result goes through
                        // TryParseToDecimal with zero as the fallback.
                        string statistics_date = items.lis[0].STATISTICS_DATE.Replace("-", "");
                        // "东" and "南" read the A columns; "西" and "北" read the B columns.
                        string CountType = items.lis[0].SERVERPART_REGION == "东" || items.lis[0].SERVERPART_REGION == "南" ? "COUNT_A" : "COUNT_B";
                        string IncomeType = items.lis[0].SERVERPART_REGION == "东" || items.lis[0].SERVERPART_REGION == "南" ? "REVENUE_AMOUNT_A" : "REVENUE_AMOUNT_B";
                        if (dtRev != null && dtRev.Rows.Count > 0)
                        {
                            // Here monthCount is that day's COUNT value, either 0 or 1. When it is
                            // 1 the division leaves the sum unchanged apart from rounding; for
                            // example, 1234.567 / 1 rounds to 1234.57. When it is 0 the unrounded
                            // sum is used.
                            decimal monthCount = dtRev.Compute($"sum({CountType})", "STATISTICS_DATE = " + statistics_date).TryParseToDecimal(decimal.Zero);
                            if (monthCount > 0)
                            {
                                // This sets REVENUE_AMOUNT on the object returned by the helper,
                                // so the caller's list elements are changed as well.
                                items.lis[0].REVENUE_AMOUNT = decimal.Round((dtRev.Compute($"sum({IncomeType})", "STATISTICS_DATE = " + statistics_date).TryParseToDecimal(decimal.Zero) / monthCount), 2);
                            }
                            else
                            {
                                items.lis[0].REVENUE_AMOUNT = dtRev.Compute($"sum({IncomeType})", "STATISTICS_DATE = " + statistics_date).TryParseToDecimal(decimal.Zero);
                            }
                        }
                        var model = new ServerpartRegionModel<A2305052305180725Model>
                        {
                            SERVERPART_REGION = items.SERVERPART_REGION,
                            SERVERPART = items.lis[0]
                        };
                        bayonetAnalysis.list.Add(model);
                        // Runs only when the date has exactly one region. The paired region gets
                        // an empty model, so the list always shows a pair: "东" with "西", or "南"
                        // with "北". The real entry's side is flipped and recomputed from the other
                        // column pair, and the result overwrites REVENUE_AMOUNT on lis[0], the
                        // same object already added above.
                        if (kermit1.Count() == 1)
                        {
                            if (dtRev != null && dtRev.Rows.Count > 0)
                            {
                                // Swaps A for B and B for A so the lookups below read the opposite
                                // side of that day's revenue.
                                CountType = CountType == "COUNT_A" ? "COUNT_B" : "COUNT_A";
                                IncomeType = IncomeType == "REVENUE_AMOUNT_A" ? "REVENUE_AMOUNT_B" : "REVENUE_AMOUNT_A";
                                decimal monthCount = dtRev.Compute($"sum({CountType})", "STATISTICS_DATE = " + statistics_date).TryParseToDecimal(decimal.Zero);
                                if (monthCount > 0)
                                {
                                    items.lis[0].REVENUE_AMOUNT = decimal.Round((dtRev.Compute($"sum({IncomeType})", "STATISTICS_DATE = " + statistics_date).TryParseToDecimal(decimal.Zero) / monthCount), 2);
                                }
                                else
                                {
                                    items.lis[0].REVENUE_AMOUNT = dtRev.Compute($"sum({IncomeType})", "STATISTICS_DATE = " + statistics_date).TryParseToDecimal(decimal.Zero);
                                }
                            }
                            // The placeholder goes after an entry from the first two labels and in
                            // front of one from the last two. For example, a lone "西" gives ["东"
                            // (empty), "西"], and a lone "南" gives ["南", "北" (empty)].
                            switch (itemReg)
                            {
                                case "东":
                                    bayonetAnalysis.list.Add(new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "西",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                                case "西":
                                    bayonetAnalysis.list.Insert(0, new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "东",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                                case "南":
                                    bayonetAnalysis.list.Add(new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "北",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                                case "北":
                                    bayonetAnalysis.list.Insert(0, new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "南",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                            }
                        }
                    }
                }

                data.Add(bayonetAnalysis);
            }
            return data;
        }


        /// <summary>
        /// Same shape as GetDailyBayonetAnalysis, but the flow rows come from
        /// A2305052305180725Helper.A2305052305180725 and revenue is grouped by month. Each region's
        /// REVENUE_AMOUNT becomes that month's revenue divided by the number of days that had
        /// revenue, rounded to two places.
        /// </summary>
        public static List<ServerpartSectionModel<A2305052305180725Model>> GetServerpartSectionFlow(Transaction transaction,
           ref int TotalCount,
           int? PageIndex,
           int? PageSize,
           string SortStr,
           string SERVERPART_ID,
           string SERVERPART_REGION,
           string INOUT_TYPE,
           string VEHICLE_TYPE,
           string STATISTICS_DATE_Start,
           string STATISTICS_DATE_End,
           string ServerpartShopIds="")
        {
            List<ServerpartSectionModel<A2305052305180725Model>> data = new List<ServerpartSectionModel<A2305052305180725Model>>();
            // TotalCount and the paging, region, in/out and vehicle filters are only passed on to
            // the helper.
            List<A2305052305180725Model> list = A2305052305180725Helper.A2305052305180725(transaction, ref TotalCount, PageIndex, PageSize, SortStr, SERVERPART_ID, SERVERPART_REGION, INOUT_TYPE, VEHICLE_TYPE, STATISTICS_DATE_Start, STATISTICS_DATE_End);
            var qq1 = list.GroupBy(s => s.STATISTICS_DATE)
                .Join(list, server_key => server_key.Key, server_region => server_region.STATISTICS_DATE, (server_key, server_region) => new
                {
                    SERVERPART_NAME = server_region.SERVERPART_NAME,
                    STATISTICS_DATE = server_region.STATISTICS_DATE,
                    lis = server_key.ToList()
                }).GroupBy(s => s.STATISTICS_DATE).Select(x => x.First())
                 .ToList();
            string[] regionList = { "东", "南", "西", "北" };
            DataTable dtRev = null;
            if (!String.IsNullOrWhiteSpace(SERVERPART_ID))
            {
                string sqlWhere = " AND A.SERVERPART_ID = " + GetSafeIdList(SERVERPART_ID);
                if (!String.IsNullOrWhiteSpace(STATISTICS_DATE_Start))
                {
                    // The custom format keeps the digits 01 as literal text, so the lower bound is
                    // always the first day of the start month.
                    sqlWhere += " AND A.STATISTICS_DATE >= " + DateTime.Parse(STATISTICS_DATE_Start).ToString("yyyyMM01");
                }
                if (!String.IsNullOrWhiteSpace(STATISTICS_DATE_End))
                {
                    // The literal 31 is always the highest possible day, so the upper bound covers
                    // every day of the end month whatever its length.
                    sqlWhere += " AND A.STATISTICS_DATE <= " + DateTime.Parse(STATISTICS_DATE_End).ToString("yyyyMM31");
                }
                if (!String.IsNullOrWhiteSpace(ServerpartShopIds))
                {
                    sqlWhere += $@" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.SHOPTRADE AND 
                            B.SERVERPARTSHOP_ID IN ({GetSafeIdList(ServerpartShopIds)}))";
                }
                // SUBSTR(...,1,6) cuts the yyyyMMdd date to a yyyyMM month key. Because the
                // grouping is by month, COUNT_A and COUNT_B count the distinct days in that month
                // with non-zero A or B revenue.
                string sql = $@"SELECT 
                        SUBSTR(A.STATISTICS_DATE,1,6) AS STATISTICS_MONTH,
                        SUM(REVENUE_AMOUNT_A) AS REVENUE_AMOUNT_A,
                        SUM(REVENUE_AMOUNT_B) AS REVENUE_AMOUNT_B,
                        COUNT(DISTINCT CASE WHEN REVENUE_AMOUNT_A <> 0 THEN STATISTICS_DATE END) AS COUNT_A,
                        COUNT(DISTINCT CASE WHEN REVENUE_AMOUNT_B <> 0 THEN STATISTICS_DATE END) AS COUNT_B 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                    WHERE 
                        A.REVENUEDAILY_STATE = 1{sqlWhere} 
                    GROUP BY 
                        SUBSTR(A.STATISTICS_DATE,1,6)";
                dtRev = new ENDACCOUNT(transaction).ExecuteDataTable(sql);
            }
            foreach (var item in qq1)
            {
                ServerpartSectionModel<A2305052305180725Model> bayonetAnalysis = new ServerpartSectionModel<A2305052305180725Model>()
                {
                    SERVERPART_NAME = item.SERVERPART_NAME,
                    STATISTICS_DATE = item.STATISTICS_DATE,
                    list = new List<ServerpartRegionModel<A2305052305180725Model>>()
                };

                var kermit1 = item.lis.GroupBy(s => s.SERVERPART_REGION)
                 .Join(item.lis, server_key => server_key.Key, server_region => server_region.SERVERPART_REGION, (server_key, server_region) => new
                 {
                     SERVERPART_REGION = server_region.SERVERPART_REGION,
                     SERVERPART_NAME = server_region.SERVERPART_NAME,
                     lis = server_key.ToList()
                 }).GroupBy(s => s.SERVERPART_REGION).Select(x => x.First()).ToList();
                foreach (var itemReg in regionList)
                {
                    var kermit = kermit1.Where(s => s.SERVERPART_REGION.Equals(itemReg)).ToList();
                    foreach (var items in kermit)
                    {
                        string statistics_date = items.lis[0].STATISTICS_DATE.Replace("-", "");
                        string CountType = items.lis[0].SERVERPART_REGION == "东" || items.lis[0].SERVERPART_REGION == "南" ? "COUNT_A" : "COUNT_B";
                        string IncomeType = items.lis[0].SERVERPART_REGION == "东" || items.lis[0].SERVERPART_REGION == "南" ? "REVENUE_AMOUNT_A" : "REVENUE_AMOUNT_B";
                        if (dtRev != null && dtRev.Rows.Count > 0)
                        {
                            // The model date with hyphens removed must equal the six-character
                            // STATISTICS_MONTH key to match. For example, a month sum of 3000 over
                            // 3 revenue days gives 1000.00. A month with no revenue days keeps the
                            // raw sum, which is then 0 when no rows match.
                            decimal monthCount = dtRev.Compute($"sum({CountType})", "STATISTICS_MONTH = " + statistics_date).TryParseToDecimal(decimal.Zero);
                            if (monthCount > 0)
                            {
                                items.lis[0].REVENUE_AMOUNT = decimal.Round((dtRev.Compute($"sum({IncomeType})", "STATISTICS_MONTH = " + statistics_date).TryParseToDecimal(decimal.Zero) / monthCount), 2);
                            }
                            else
                            {
                                items.lis[0].REVENUE_AMOUNT = dtRev.Compute($"sum({IncomeType})", "STATISTICS_MONTH = " + statistics_date).TryParseToDecimal(decimal.Zero);
                            }
                        }
                        var model = new ServerpartRegionModel<A2305052305180725Model>
                        {
                            SERVERPART_REGION = items.SERVERPART_REGION,
                            SERVERPART = items.lis[0]
                        };
                        bayonetAnalysis.list.Add(model);
                        // Only when the date has one region does this recompute with the opposite
                        // columns, overwrite the same lis[0] value and add the empty partner
                        // region. The placement is the same as in the daily method.
                        if (kermit1.Count() == 1)
                        {
                            if (dtRev != null && dtRev.Rows.Count > 0)
                            {
                                CountType = CountType == "COUNT_A" ? "COUNT_B" : "COUNT_A";
                                IncomeType = IncomeType == "REVENUE_AMOUNT_A" ? "REVENUE_AMOUNT_B" : "REVENUE_AMOUNT_A";
                                decimal monthCount = dtRev.Compute($"sum({CountType})", "STATISTICS_MONTH = " + statistics_date).TryParseToDecimal(decimal.Zero);
                                if (monthCount > 0)
                                {
                                    items.lis[0].REVENUE_AMOUNT = decimal.Round((dtRev.Compute($"sum({IncomeType})", "STATISTICS_MONTH = " + statistics_date).TryParseToDecimal(decimal.Zero) / monthCount), 2);
                                }
                                else
                                {
                                    items.lis[0].REVENUE_AMOUNT = dtRev.Compute($"sum({IncomeType})", "STATISTICS_MONTH = " + statistics_date).TryParseToDecimal(decimal.Zero);
                                }
                            }
                            switch (itemReg)
                            {
                                case "东":
                                    bayonetAnalysis.list.Add(new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "西",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                                case "西":
                                    bayonetAnalysis.list.Insert(0, new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "东",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                                case "南":
                                    bayonetAnalysis.list.Add(new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "北",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                                case "北":
                                    bayonetAnalysis.list.Insert(0, new ServerpartRegionModel<A2305052305180725Model>
                                    {
                                        SERVERPART_REGION = "南",
                                        SERVERPART = new A2305052305180725Model()
                                    });
                                    break;
                            }
                        }
                    }
                }

                data.Add(bayonetAnalysis);
            }
            return data;
        }
    }
}
