/*
 * Reads, pages, saves and soft-deletes rows of FINANCE_STORAGE.T_BUDGETPROJECT_AH, and builds
 * budget-versus-actual reports from the linked T_BUDGETDETAIL_AH rows, arranged by the
 * ACCOUNT_CODE dictionary tree. The list and detail methods build SQL text, load a DataTable
 * through a FINANCEPROINST bound to the caller's transaction, and map each row with
 * BindDataRowToModel. The monthly report runs three steps in order: SetBaseData makes one row per
 * account code, BuildViewData nests those rows under the dictionary hierarchy, and SetTotal
 * appends subtotal nodes. The dynamic-analysis methods walk two or three levels of dictionary
 * entries, read one month's detail row per leaf code, scale amounts by 10000 and attach four
 * differently sorted copies of each child list.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Finance;
using AlsaRen.Common.Model.MainProject;
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.Finance.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper. Every method creates its own data-access objects from the
    /// transaction argument, so calls can come in any order and share only that transaction.
    /// </summary>
    public class BUDGETPROJECTAHHelper
    {
        /// <summary>
        /// 获取BUDGETPROJECT_AH
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BUDGETPROJECTAHModel> GetBUDGETPROJECT_AHList(Transaction transaction, ref int TotalCount, SearchModel<BUDGETPROJECTAHModel> searchModel)
        {
            // Holds only the models for the requested page. TotalCount carries the size of the
            // full filtered set.
            List<BUDGETPROJECTAHModel> BUDGETPROJECTAHList = new List<BUDGETPROJECTAHModel>();
            string strWhere = "";
            string MultiSql = "";
            // All filters, including the BUDGETPROJECT_STATE <> 0 condition, are built only inside
            // this block. With a null SearchParameter the query returns every row, soft-deleted
            // ones included.
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the filled search fields into conditions. The three names
                // passed after QueryType are the same helper properties that
                // SynchroBUDGETPROJECT_AH lists as ignore keys, and this method adds their
                // conditions by hand below.
                strWhere = OperationDataHelper<BUDGETPROJECTAHModel>.GetWhereSQL(
                    searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS", "OPERATE_DATE_Start", "OPERATE_DATE_End");
                if (strWhere != "")
                {
                    // The keyword is added only when a condition exists. Every later clause can
                    // then test strWhere == "" to decide between starting with WHERE or joining
                    // with AND.
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Splits the ID text on commas, trims each part and keeps only the parts that
                    // int.TryParse accepts. Only digit sequences reach the IN list. Example: "12,
                    // 7,abc" becomes "12,7".
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.TryParseToString().Split(',')
                        .Select(s => s.Trim()).Where(s => { int id; return int.TryParse(s, out id); }));
                    // Each optional clause uses the same pattern. It adds " WHERE " if nothing has
                    // been written yet, otherwise " AND ", so clauses can be added or removed in
                    // any order.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + @"SERVERPART_ID IN (" + serverpartIds + ")";
                }
                #region 按日期筛选
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used, which drops any time part; a
                    // "yyyy/MM/dd HH:mm:ss" value keeps just "yyyy/MM/dd". Single quotes are
                    // doubled before the text is placed inside the TO_DATE literal.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + @"OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0].Replace("'", "''") + @"','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // The upper bound is exclusive at the start of the following day (TO_DATE(end)
                    // + 1). Rows stamped at any time on the end day still match.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + @"OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0].Replace("'", "''") + @"','YYYY/MM/DD') + 1";
                }
                #endregion
                #region 按年份筛选
                // The same bounds also limit BUDGETPROJECT_YEAR, so a row must fit both the date
                // range and the year range. Here Convert.ToDateTime parses the whole string, not
                // just the date part, and throws FormatException on text it cannot read.
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // Only the Year of the start value is used. A start of any day in a year
                    // admits every project of that year and later.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUDGETPROJECT_YEAR >=" + Convert.ToDateTime(searchModel.SearchParameter.OPERATE_DATE_Start).Year;
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUDGETPROJECT_YEAR <=" + Convert.ToDateTime(searchModel.SearchParameter.OPERATE_DATE_End).Year;
                }
                #endregion
                // Always added when search parameters exist. State 0 is the value that
                // DeleteBUDGETPROJECT_AH writes, so marked rows drop out of the list.
                strWhere += (strWhere == "" ? " WHERE " : " AND ") + "  BUDGETPROJECT_STATE <> 0";

            }
            FINANCEPROINST bUDGETPROJECTAH = new FINANCEPROINST(transaction);
            // strWhere is either empty or begins with a space, so plain concatenation gives valid
            // SQL in both cases.
            string SQL = "SELECT * FROM FINANCE_STORAGE.T_BUDGETPROJECT_AH" + strWhere;
            DataTable dtAllItem = bUDGETPROJECTAH.ExecuteDataTable(SQL, null);
            #region 添加搜索
            // Keyword search runs in memory on the loaded DataTable, not in the database.
            // keyWord.Key is a comma-separated list of column names, and each one becomes a LIKE
            // test joined with OR. Example: Key "A,B" and Value "x" give "A like '%x%' or B like
            // '%x%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (var key in keys)
                {
                    MultiSql += (MultiSql == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }

            }
            if (MultiSql != "")
            {
                // RowFilter uses DataColumn expression syntax, so each name in Key must be a
                // column of T_BUDGETPROJECT_AH.
                dtAllItem.DefaultView.RowFilter = MultiSql;
            }
            // ToTable copies the filtered and sorted view into a new table. Counting and paging
            // below then see the filtered rows in the requested order.
            dtAllItem.DefaultView.Sort = searchModel.SortStr;
            dtAllItem = dtAllItem.DefaultView.ToTable();
            #endregion

            // Counted before paging, so TotalCount is the number of all matches, not the page
            // size.
            TotalCount = dtAllItem.Rows.Count;
            // After this line only the rows of the requested page remain, and only those are
            // mapped into models.
            dtAllItem = CommonHelper.GetDataTableWithPageSize(dtAllItem, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dtAllItem.Rows)
            {
                BUDGETPROJECTAHModel model = new BUDGETPROJECTAHModel();
                BindDataRowToModel(dr, model);
                BUDGETPROJECTAHList.Add(model);
            }
            return BUDGETPROJECTAHList;
        }

        /// <summary>
        /// 绑定DataRow中指定键值与Model实体属性
        /// </summary>
        /// <param name="drBUDGETPROJECT_AH">BUDGETPROJECT_AH对应DataRow</param>
        /// <param name="budgetproject_ahModel">BUDGETPROJECT_AHModel</param>
        public static void BindDataRowToModel(DataRow drBUDGETPROJECT_AH, BUDGETPROJECTAHModel budgetproject_ahModel)
        {
            // Numeric and date columns are assigned only when their text is non-empty.
            // DBNull.ToString() is "", so a NULL column leaves the model property unchanged, while
            // string columns are assigned directly and NULL becomes "". The row must contain every
            // column read here, or the DataRow indexer throws.
            if (drBUDGETPROJECT_AH["BUDGETPROJECT_AH_ID"].ToString() != "")
            {
                budgetproject_ahModel.BUDGETPROJECT_AH_ID = drBUDGETPROJECT_AH["BUDGETPROJECT_AH_ID"].TryParseToInt();
            }
            budgetproject_ahModel.BUDGETPROJECT_CODE = drBUDGETPROJECT_AH["BUDGETPROJECT_CODE"].ToString();
            if (drBUDGETPROJECT_AH["BUDGETPROJECT_YEAR"].ToString() != "")
            {
                // BUDGETPROJECT_YEAR and BUDGETPROJECT_STATE are parsed as short, the other IDs as
                // int.
                budgetproject_ahModel.BUDGETPROJECT_YEAR = drBUDGETPROJECT_AH["BUDGETPROJECT_YEAR"].TryParseToShort();
            }
            if (drBUDGETPROJECT_AH["BUDGETPROJECT_TYPE"].ToString() != "")
            {
                budgetproject_ahModel.BUDGETPROJECT_TYPE = drBUDGETPROJECT_AH["BUDGETPROJECT_TYPE"].TryParseToInt();
            }
            budgetproject_ahModel.BUDGETPROJECT_UNIT = drBUDGETPROJECT_AH["BUDGETPROJECT_UNIT"].ToString();
            if (drBUDGETPROJECT_AH["SERVERPART_ID"].ToString() != "")
            {
                budgetproject_ahModel.SERVERPART_ID = drBUDGETPROJECT_AH["SERVERPART_ID"].TryParseToInt();
            }
            budgetproject_ahModel.SERVERPART_NAME = drBUDGETPROJECT_AH["SERVERPART_NAME"].ToString();
            if (drBUDGETPROJECT_AH["SPREGIONTYPE_ID"].ToString() != "")
            {
                budgetproject_ahModel.SPREGIONTYPE_ID = drBUDGETPROJECT_AH["SPREGIONTYPE_ID"].TryParseToInt();
            }
            budgetproject_ahModel.SPREGIONTYPE_NAME = drBUDGETPROJECT_AH["SPREGIONTYPE_NAME"].ToString();
            if (drBUDGETPROJECT_AH["BUDGETPROJECT_ENDDATE"].ToString() != "")
            {
                budgetproject_ahModel.BUDGETPROJECT_ENDDATE = drBUDGETPROJECT_AH["BUDGETPROJECT_ENDDATE"].TryParseToDateTime();
            }
            if (drBUDGETPROJECT_AH["BUDGETPROJECT_STATE"].ToString() != "")
            {
                budgetproject_ahModel.BUDGETPROJECT_STATE = drBUDGETPROJECT_AH["BUDGETPROJECT_STATE"].TryParseToShort();
            }
            if (drBUDGETPROJECT_AH["STAFF_ID"].ToString() != "")
            {
                budgetproject_ahModel.STAFF_ID = drBUDGETPROJECT_AH["STAFF_ID"].TryParseToInt();
            }
            budgetproject_ahModel.STAFF_NAME = drBUDGETPROJECT_AH["STAFF_NAME"].ToString();
            // OPERATE_DATE is stored as the column's ToString() text and is not kept as a
            // DateTime. SynchroBUDGETPROJECT_AH parses that text back with DateTime.Parse.
            if (!string.IsNullOrWhiteSpace(drBUDGETPROJECT_AH["OPERATE_DATE"].ToString()))
            {
                budgetproject_ahModel.OPERATE_DATE = drBUDGETPROJECT_AH["OPERATE_DATE"].ToString();
            }
            budgetproject_ahModel.BUDGETPROJECT_AH_DESC = drBUDGETPROJECT_AH["BUDGETPROJECT_AH_DESC"].ToString();
        }

        /// <summary>
        /// 通过Id获取BUDGETPROJECT_AH详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BUDGETPROJECT_AHId"></param>
        /// <returns></returns>
        public static BUDGETPROJECTAHModel GetBUDGETPROJECT_AHDetail(Transaction transaction, int BUDGETPROJECT_AHId)
        {
            // A new model is returned even when no row is found. Callers tell a miss apart by
            // BUDGETPROJECT_AH_ID being left unset, not by a null result.
            BUDGETPROJECTAHModel budgetproject_ahModel = new BUDGETPROJECTAHModel();
            // The ID is an int, so only a number can be added to the SQL text.
            string strWhere = @"WHERE BUDGETPROJECT_AH_ID = " + BUDGETPROJECT_AHId;
            FINANCEPROINST bUDGETPROJECTAH = new FINANCEPROINST(transaction);
            string SQL = "SELECT * FROM FINANCE_STORAGE.T_BUDGETPROJECT_AH " + strWhere;
            DataTable dtAllItem = bUDGETPROJECTAH.ExecuteDataTable(SQL, null);
            // Only the first row is mapped. The key lookup is expected to return at most one.
            if (dtAllItem.Rows.Count > 0)
            {
                BindDataRowToModel(dtAllItem.Rows[0], budgetproject_ahModel);
            }
            return budgetproject_ahModel;
        }

        /// <summary>
        /// 同步添加新的BUDGETPROJECT_AH
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="budgetproject_ahModel"></param>
        /// <returns></returns>
        public static bool SynchroBUDGETPROJECT_AH(Transaction transaction, BUDGETPROJECTAHModel budgetproject_ahModel)
        {
            // The method returns false only when an ID is supplied but no row has it. Otherwise it
            // returns this value (true) after the statement runs.
            bool result = true;
            string sql;
            List<string> ignoreKeys = new List<string>();
            Dictionary<string, string> columnDic = new Dictionary<string, string>();
            string TABLE_NAME = "FINANCE_STORAGE.T_BUDGETPROJECT_AH", KEY_NAME = "BUDGETPROJECT_AH_ID", SEQName = "SEQ_BUDGETPROJECT_AH";
            FINANCEPROINST bUDGETPROJECTAH = new FINANCEPROINST(transaction);
            #region 通过ServerpartId获取其服务区代码和服务区类型代码
            string sqlServerpart = @"SELECT * FROM HIGHWAY_STORAGE.T_SERVERPART WHERE PROVINCE_CODE = 3544 AND STATISTICS_TYPE = 1000";
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(sqlServerpart, null);
            // Reads the service area for the model's SERVERPART_ID and overwrites SPREGIONTYPE_ID
            // and SPREGIONTYPE_NAME. Whatever the caller set for these two fields is replaced.
            // Convert.ToInt32 turns a null value into 0.
            var serverpartModel = ServerpartHelper.GetSERVERPARTDetail(transaction, Convert.ToInt32(budgetproject_ahModel.SERVERPART_ID));
            budgetproject_ahModel.SPREGIONTYPE_ID = Convert.ToInt32(serverpartModel.SPREGIONTYPE_ID);
            budgetproject_ahModel.SPREGIONTYPE_NAME = serverpartModel.SPREGIONTYPE_NAME;

            #endregion
            // These three properties exist only for searching. They are passed to
            // GetTableExcuteSQL as keys to ignore, the same names GetBUDGETPROJECT_AHList handles
            // by hand.
            ignoreKeys.Add("SERVERPART_IDS");
            ignoreKeys.Add("OPERATE_DATE_Start");
            ignoreKeys.Add("OPERATE_DATE_End");


            if (!string.IsNullOrWhiteSpace(budgetproject_ahModel.OPERATE_DATE))
            {
                // columnDic holds raw SQL expressions for columns. The parsed DateTime is turned
                // back into text with the current culture and wrapped in TO_DATE with the
                // 'YYYY/MM/DD HH24:MI:SS' mask, so that text and the mask must agree. Text
                // DateTime.Parse cannot read throws FormatException before anything is written.
                columnDic.Add("OPERATE_DATE", "TO_DATE('" + DateTime.Parse(budgetproject_ahModel.OPERATE_DATE) + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // An empty or whitespace OPERATE_DATE writes SQL NULL, which clears the column on
                // update.
                columnDic.Add("OPERATE_DATE", "NULL");
            }
            // A non-null ID means update. The row is checked first, and a missing row returns
            // false with nothing written. A null ID means insert with a new sequence value.
            if (budgetproject_ahModel.BUDGETPROJECT_AH_ID != null)
            {
                string whereSQL = " WHERE BUDGETPROJECT_AH_ID = " + budgetproject_ahModel.BUDGETPROJECT_AH_ID;
                if (bUDGETPROJECTAH.ExecuteDataTable("SELECT * FROM FINANCE_STORAGE.T_BUDGETPROJECT_AH" + whereSQL, null).Rows.Count > 0)
                {
                    // The mode argument is 1 on this update branch and 0 on the insert branch.
                    // whereSQL limits the update to the one key.
                    sql = OperationDataHelper<BUDGETPROJECTAHModel>.GetTableExcuteSQL(budgetproject_ahModel,
                            1, TABLE_NAME, KEY_NAME, SEQName, columnDic, ignoreKeys, whereSQL);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // NEXTVAL is fetched before the insert is built, and the new key is written back
                // onto the passed model. The caller can read the new ID from the same object after
                // the call.
                DataTable seqDT = bUDGETPROJECTAH.ExecuteDataTable("SELECT " + SEQName + ".NEXTVAL FROM DUAL", null);
                budgetproject_ahModel.BUDGETPROJECT_AH_ID = seqDT.Rows[0][0].ToString().TryParseToInt();
                sql = OperationDataHelper<BUDGETPROJECTAHModel>.GetTableExcuteSQL(budgetproject_ahModel,
                        0, TABLE_NAME, KEY_NAME, SEQName, columnDic, ignoreKeys, "");
            }
            // The statement runs within the caller's transaction, the same one used for the reads
            // above.
            bUDGETPROJECTAH.ExecuteNonQuery(sql, null);
            return result;
        }

        /// <summary>
        /// 删除BUDGETPROJECT_AH 
        /// </summary>
        public static bool DeleteBUDGETPROJECT_AH(Transaction transaction, int? BUDGETPROJECT_AHId)
        {
            bool result = false;
            // A null ID returns false without touching the database.
            if (BUDGETPROJECT_AHId != null)
            {
                // Soft delete. The row stays and only its state becomes 0, which the list query's
                // BUDGETPROJECT_STATE <> 0 filter then excludes.
                string sql = "UPDATE FINANCE_STORAGE.T_BUDGETPROJECT_AH SET BUDGETPROJECT_STATE = 0 WHERE BUDGETPROJECT_AH_ID = " + BUDGETPROJECT_AHId;
                FINANCEPROINST bUDGETPROJECTAH = new FINANCEPROINST(transaction);

                // Returns true only when at least one row was updated. An unknown ID gives false.
                if (bUDGETPROJECTAH.ExecuteNonQuery(sql, null) > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 获取到上报动态分析计划成本AH
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerPart_Id">服务区ID</param>
        /// <param name="Year">指标年</param>
        /// <param name="Account_Code">12位指标编码</param>
        /// <returns></returns>
        public static List<NestingModel<BudgetProjectReportOfMonthModel>> GetBudgetProjectReportOfMonth(Transaction transaction, string ServerPart_Id, int Year, string Account_Code)
        {
            // Loads the detail rows of every project for the service area and year. The
            // b.BUDGETDETAIL_AH_STATE = 1 test in WHERE also drops projects with no matching
            // detail row. ServerPart_Id is compared as a quoted string with its quotes doubled.
            string sqlbudgetDetail = string.Format(@"SELECT B.* FROM FINANCE_STORAGE.T_BUDGETPROJECT_AH A 
                LEFT JOIN FINANCE_STORAGE.T_BUDGETDETAIL_AH B ON A.BUDGETPROJECT_AH_ID=B.BUDGETPROJECT_AH_ID 
                WHERE a.ServerPart_ID = '{0}' AND a.BUDGETPROJECT_YEAR = {1} AND b.BUDGETDETAIL_AH_STATE = 1", (ServerPart_Id + "").Replace("'", "''"), Year);
            // The BUDGETPROJECT business object is used here only to run the SQL inside the
            // transaction.
            DataTable budgetDetailDT = new SuperMap.RealEstate.Finance.Storage.Business.BUDGETPROJECT(transaction).ExecuteDataTable(sqlbudgetDetail, null);

            List<BUDGETDETAIL_AHModel> dtList = new List<BUDGETDETAIL_AHModel>();
            // Each joined row is mapped through BUDGETDETAILAHHelper, so dtList holds one detail
            // model per monthly record.
            foreach (DataRow dr in budgetDetailDT.Rows)
            {
                BUDGETDETAIL_AHModel model = new BUDGETDETAIL_AHModel();
                BUDGETDETAILAHHelper.BindDataRowToModel(dr, model);
                dtList.Add(model);
            }

            #region 
            // Finds the dictionary field named ACCOUNT_CODE and loads all of its enum entries.
            // They supply the names, the Type descriptions and the parent links used to build the
            // tree.
            var feId = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldExplain("ACCOUNT_CODE", transaction).KeyID;
            List<FieldEnumModel> allEnumNode = CoreDictionaryHelper.GetFieldEnumList(transaction, null, Convert.ToInt32(feId));

            // Account_Code must exist among the dictionary values. BuildViewData reads this node's
            // FieldEnum_Value directly and fails on null.
            FieldEnumModel node = allEnumNode.Where(w => w.FieldEnum_Value == Account_Code).FirstOrDefault();

            List<BudgetProjectReportOfMonthModel> list = new List<BudgetProjectReportOfMonthModel>();

            // Keeps only detail rows whose code starts with Account_Code, so the report covers
            // that branch of the code tree.
            SetBaseData(dtList, Year, Account_Code, ref list);

            // Starts with a null node. On its first call BuildViewData replaces this object
            // through the ref parameter with the root it builds.
            var dataNode = new NestingModel<BudgetProjectReportOfMonthModel>();

            BuildViewData(allEnumNode, node, list, ref dataNode);

            // Must run after BuildViewData, because it adds subtotal children to the finished
            // tree.
            SetTotal(dataNode, list);

            return new List<NestingModel<BudgetProjectReportOfMonthModel>> { dataNode };
            #endregion
        }


        /// <summary>
        /// Builds one report row per distinct ACCOUNT_CODE that starts with Code. Each month field
        /// takes the first row whose STATISTICS_MONTH equals Year*100 + month, so month 3 of year N
        /// matches N*100+3. N*100+13 is the whole-year budget. AdjustedBudget takes the row with
        /// the highest STATISTICS_MONTH above N*100+13. A month with no row stays at its default,
        /// and each field rescans the whole of dtList.
        /// </summary>
        private static void SetBaseData(List<BUDGETDETAIL_AHModel> dtList, int Year, string Code, ref List<BudgetProjectReportOfMonthModel> list)
        {
            list = dtList.Where(w => w.ACCOUNT_CODE.StartsWith(Code))
                .GroupBy(o => o.ACCOUNT_CODE)
                .Select(t => new BudgetProjectReportOfMonthModel()
                {
                    Account_Code = t.Key,

                    BudGETDetail_Amount_01 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "01") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_02 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "02") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_03 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "03") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_04 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "04") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_05 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "05") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_06 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "06") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_07 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "07") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_08 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "08") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_09 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "09") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_10 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "10") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_11 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "11") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount_12 = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "12") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    BudGETDetail_Amount = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "13") == (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault(),
                    AdjustedBudget = dtList.Where(a => t.Key.Equals(a.ACCOUNT_CODE) && Convert.ToDecimal(Year.ToString() + "13") < (a.STATISTICS_MONTH == null ? new decimal?() : Convert.ToDecimal(a.STATISTICS_MONTH))).OrderByDescending(o => o.STATISTICS_MONTH).Select(a => a.BUDGETDETAIL_AMOUNT).FirstOrDefault()

                }).ToList();
        }

        /// <summary>
        /// Recursive, depth first over the dictionary. Each entry gets a node holding its matching
        /// report row, or a blank row carrying only code, name and Type. Its children are the
        /// entries whose FieldEnum_PID equals its FieldEnum_ID, taken in allEnumNode order.
        /// </summary>
        private static void BuildViewData(List<FieldEnumModel> allEnumNode, FieldEnumModel currentEnumNode, List<BudgetProjectReportOfMonthModel> list, ref NestingModel<BudgetProjectReportOfMonthModel> dataPNode)
        {
            string Account_Code = currentEnumNode.FieldEnum_Value.ToString();
            List<FieldEnumModel> childrens = allEnumNode.Where(w => w.FieldEnum_PID == currentEnumNode.FieldEnum_ID).ToList();


            BudgetProjectReportOfMonthModel m = new BudgetProjectReportOfMonthModel();

            // The matched row object is shared with list, not copied. The name, Type and
            // AdjustmentAmount set below also appear in list.
            m = list.Where(a => Account_Code.Equals(a.Account_Code)).FirstOrDefault();

            if (m != null)
            {
                // Matched branch. AdjustmentAmount is the yearly budget minus the adjusted budget,
                // with nulls counted as 0: 500 and 450 give 50, and 500 with no adjustment gives
                // 500.
                m.Account_Code = currentEnumNode.FieldEnum_Value.ToString();
                m.Account_Name = currentEnumNode.FieldEnum_Name.ToString();
                m.Type = currentEnumNode.FieldEnum_Desc;
                //编制预算-调整预算
                m.AdjustmentAmount = ((m.BudGETDetail_Amount == null ? 0 : m.BudGETDetail_Amount.Value) - (m.AdjustedBudget == null ? 0 : m.AdjustedBudget.Value));
            }
            else
            {
                // No detail data exists for this code, so the node shows names only and leaves all
                // amounts and AdjustmentAmount unset.
                m = new BudgetProjectReportOfMonthModel();
                m.Account_Code = currentEnumNode.FieldEnum_Value.ToString();
                m.Account_Name = currentEnumNode.FieldEnum_Name.ToString();
                m.Type = currentEnumNode.FieldEnum_Desc;
            }


            var singleNode = new NestingModel<BudgetProjectReportOfMonthModel>()
            {
                node = m,
                children = new List<NestingModel<BudgetProjectReportOfMonthModel>>()
            };

            // Only the very first call sees a null node and makes singleNode the caller's root
            // through ref. Every later call adds singleNode as a child of its parent.
            if (dataPNode.node != null)
            {
                dataPNode.children.Add(singleNode);
            }
            else
            {
                dataPNode = singleNode;
            }

            if (childrens.Count == 0)
            {
                // A leaf entry ends the recursion after its own node is attached.
                return;
            }

            for (int i = 0; i < childrens.Count; i++)
            {
                // singleNode is passed by ref but already has a node, so the recursive call only
                // adds to its children and never replaces it.
                BuildViewData(allEnumNode, childrens[i], list, ref singleNode);
            }
        }


        /// <summary>
        /// Walks the tree depth first. When a node's Type (the dictionary description) contains
        /// "小计" or "合计", it sums every row of list whose Account_Code contains the node's code and
        /// appends the sums as an extra child node.
        /// </summary>
        private static void SetTotal(NestingModel<BudgetProjectReportOfMonthModel> nestingModel, List<BudgetProjectReportOfMonthModel> list)
        {
            BudgetProjectReportOfMonthModel currentModel = nestingModel.node;

            if (currentModel.Type != null)
            {
                if (currentModel.Type.Contains("小计") || currentModel.Type.Contains("合计"))
                {
                    // This is a substring match, not a prefix match. For node code "1001", rows
                    // "1001", "100101" and "100102" are summed, along with any longer code that
                    // contains "1001" anywhere.
                    var temp = list.Where(a => a.Account_Code.Contains(currentModel.Account_Code)).ToList();
                    // Enumerable.Sum over nullable decimals skips nulls and returns 0, never null.
                    // A subtotal with no matching amounts shows zeros. AdjustmentAmount is not
                    // summed.
                    var temp_amt = new BudgetProjectReportOfMonthModel()
                    {
                        Account_Name = currentModel.Type.Contains("小计") == true ? "小计" : "合计",
                        BudGETDetail_Amount_01 = temp.Sum(s => s.BudGETDetail_Amount_01),
                        BudGETDetail_Amount_02 = temp.Sum(s => s.BudGETDetail_Amount_02),
                        BudGETDetail_Amount_03 = temp.Sum(s => s.BudGETDetail_Amount_03),
                        BudGETDetail_Amount_04 = temp.Sum(s => s.BudGETDetail_Amount_04),
                        BudGETDetail_Amount_05 = temp.Sum(s => s.BudGETDetail_Amount_05),
                        BudGETDetail_Amount_06 = temp.Sum(s => s.BudGETDetail_Amount_06),
                        BudGETDetail_Amount_07 = temp.Sum(s => s.BudGETDetail_Amount_07),
                        BudGETDetail_Amount_08 = temp.Sum(s => s.BudGETDetail_Amount_08),
                        BudGETDetail_Amount_09 = temp.Sum(s => s.BudGETDetail_Amount_09),
                        BudGETDetail_Amount_10 = temp.Sum(s => s.BudGETDetail_Amount_10),
                        BudGETDetail_Amount_11 = temp.Sum(s => s.BudGETDetail_Amount_11),
                        BudGETDetail_Amount_12 = temp.Sum(s => s.BudGETDetail_Amount_12),
                        BudGETDetail_Amount = temp.Sum(s => s.BudGETDetail_Amount),
                        AdjustedBudget = temp.Sum(s => s.AdjustedBudget),
                    };

                    // The summary node has no Type, Account_Code or children. The recursion below
                    // reaches it and passes over it without adding anything further.
                    var SingleNode = new NestingModel<BudgetProjectReportOfMonthModel>();

                    SingleNode.node = temp_amt;
                    // BuildViewData always creates children, but other nodes passed here may not
                    // have them, so the list is created when missing.
                    if (nestingModel.children == null)
                    {
                        nestingModel.children = new List<NestingModel<BudgetProjectReportOfMonthModel>>();
                    }
                    // The node is added before the loop below starts enumerating the same children
                    // list. Adding it during that loop would throw.
                    nestingModel.children.Add(SingleNode);
                }
            }

            // Recursion covers all descendants, so nested subtotal nodes get their own summaries
            // too.
            if (nestingModel.children != null && nestingModel.children.Count > 0)
            {
                foreach (var child in nestingModel.children)
                {
                    SetTotal(child, list);
                }
            }
        }

        /// <summary>
        /// 查询数据--动态分析------收支情况-------计划
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="month">月份</param>
        /// <param name="twoCode">上级科目ID</param>
        /// <param name="FIELDEXPLAIN_ID">字典类型ID</param>
        /// <returns></returns>
        public static List<TwoList> GetbudgetProjectInDynamic(Transaction transaction, int month, int twoCode, int FIELDEXPLAIN_ID)
        {

            // Loads all active enum entries of one dictionary type into memory. For each child of
            // entry twoCode, it builds a TwoList whose items are that child's own children. Each
            // item is filled from the month's detail row for its code, and the raw sums give the
            // group's percentage rates.
            List<TwoList> list = new List<TwoList>();
            // FIELDEXPLAIN_ID is an int, so only a number enters the filter. FIELDENUM_STATUS > 0
            // keeps active entries only.
            string sqlStr = "WHERE FIELDEXPLAIN_ID =" + FIELDEXPLAIN_ID;
            sqlStr += " AND FIELDENUM_STATUS > 0";
            DataTable dtCode = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction).FillDataTable(sqlStr, null);


            SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum field = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction);
            field.FieldEnum_ID = twoCode;




            // Select loads the entry with ID twoCode. When it returns false, no groups are built
            // and an empty list is returned.
            if (field.Select())
            {
                // DataTable.Select filters the cached rows in memory and orders them by
                // FIELDENUM_INDEX, then FIELDENUM_VALUE. The shown order follows the dictionary's
                // index.
                DataRow[] dr1 = dtCode.Select("FIELDENUM_PID = " + field.FieldEnum_ID, "FIELDENUM_INDEX,FIELDENUM_VALUE");
                foreach (DataRow dr in dr1)
                {
                    TwoList model = new TwoList();
                    // Every group title gets the "收入小计" suffix.
                    model.itemTitle = dr["FIELDENUM_NAME"].ToString() + "收入小计";
                    List<ThreeList> entityList = new List<ThreeList>();

                    // The four sums use raw amounts. Rounded values go only to the displayed item
                    // fields, so group rates are not affected by rounding.
                    double monthBudgetSum = 0;
                    double yearBudgetSum = 0;
                    double monthExecuteSum = 0;
                    double accumulateExecuteSum = 0;
                    DataRow[] nextdr = dtCode.Select("FIELDENUM_PID = " + dr["FieldEnum_ID"], "FIELDENUM_INDEX,FIELDENUM_VALUE");
                    foreach (DataRow r in nextdr)
                    {
                        ThreeList twoLlistSonModel = new ThreeList();
                        twoLlistSonModel.name = r["FIELDENUM_NAME"].ToString();


                        // The enum value is the ACCOUNT_CODE to look up. It is trimmed and has its
                        // quotes doubled before being placed in the SQL literal.
                        string code = r["FIELDENUM_VALUE"].ToString().Trim().Replace("'", "''");
                        // month is compared directly with STATISTICS_MONTH, so it must use the
                        // same encoding as the stored values. Only rows with BUDGETDETAIL_AH_STATE
                        // = 1 of the fixed project ID are read.
                        string sql = @" SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH 
                   WHERE BUDGETPROJECT_AH_ID =181 AND ACCOUNT_CODE='" + code + "' AND STATISTICS_MONTH=" + month + " AND BUDGETDETAIL_AH_STATE = 1";

                        DataTable budgetDetailDT = new SuperMap.RealEstate.Finance.Storage.Business.BUDGETPROJECT(transaction).ExecuteDataTable(sql, null);

                        // With no row, the item keeps all-null figures but is still listed. With
                        // several rows, the last one sets the displayed fields while every row
                        // adds to the group sums.
                        foreach (DataRow budgetDetailDr in budgetDetailDT.Rows)
                        {
                            BUDGETDETAIL_AHModel budgetDetailModel = new BUDGETDETAIL_AHModel();
                            BUDGETDETAILAHHelper.BindDataRowToModel(budgetDetailDr, budgetDetailModel);

                            if (budgetDetailModel != null)
                            {
                                // The rates are copied as stored strings. The sorting below strips
                                // "%" and parses them, so each must be numeric apart from that
                                // sign.
                                twoLlistSonModel.monthRate = budgetDetailModel.ACCOMPLISH;
                                twoLlistSonModel.accumulateRate = budgetDetailModel.YEARPROGRESS;


                                if (budgetDetailModel.BUDGETDETAIL_AMOUNT != null)
                                {

                                    // Amounts are shown in units of ten thousand, rounded to two
                                    // places: 123456 becomes 12.35.
                                    twoLlistSonModel.budgetMonth = Math.Round((double)budgetDetailModel.BUDGETDETAIL_AMOUNT / 10000, 2);
                                    monthBudgetSum += (double)budgetDetailModel.BUDGETDETAIL_AMOUNT;
                                }
                                else
                                {
                                    twoLlistSonModel.budgetMonth = null;
                                }

                                if (budgetDetailModel.YEARBUDGET != null)
                                {

                                    twoLlistSonModel.budgetYear = Math.Round((double)budgetDetailModel.YEARBUDGET / 10000, 2);
                                    yearBudgetSum += (double)budgetDetailModel.YEARBUDGET;
                                }
                                else
                                {
                                    twoLlistSonModel.budgetYear = null;
                                }

                                if (budgetDetailModel.REVENUE_AMOUNT != null)
                                {

                                    twoLlistSonModel.monthExecute = Math.Round((double)budgetDetailModel.REVENUE_AMOUNT / 10000, 2);
                                    monthExecuteSum += (double)budgetDetailModel.REVENUE_AMOUNT;
                                }
                                else
                                {
                                    twoLlistSonModel.monthExecute = null;
                                }

                                if (budgetDetailModel.YEARTOTAL != null)
                                {

                                    twoLlistSonModel.accumulateExecute = Math.Round((double)budgetDetailModel.YEARTOTAL / 10000, 2);
                                    accumulateExecuteSum += (double)budgetDetailModel.YEARTOTAL;
                                }
                                else
                                {
                                    twoLlistSonModel.accumulateExecute = null;
                                }
                            }
                        }
                        entityList.Add(twoLlistSonModel);
                    }

                    // Rate = executed / budget * 100, rounded to two places, with "%" added: 45000
                    // against 60000 gives "75%". A zero budget does not throw on double division;
                    // it gives a non-finite value.
                    model.monthRate = Math.Round(monthExecuteSum / monthBudgetSum * 100, 2).ToString() + "%";
                    model.accumulateRate = Math.Round(accumulateExecuteSum / yearBudgetSum * 100, 2).ToString() + "%";

                    List<List<ThreeList>> entityAllList = new List<List<ThreeList>>();
                    List<ThreeList> firstList = new List<ThreeList>();
                    List<ThreeList> secindList = new List<ThreeList>();
                    List<ThreeList> thridList = new List<ThreeList>();
                    List<ThreeList> forthList = new List<ThreeList>();
                    // Four views of the same items: ascending month rate, descending accumulated
                    // rate, descending month rate, and descending yearly budget. A null rate or
                    // budget counts as 0. All four lists share the same ThreeList objects.
                    firstList = entityList.OrderBy(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    secindList = entityList.OrderByDescending(a => Convert.ToDouble(a.accumulateRate == null ? "0" : a.accumulateRate.Replace("%", ""))).ToList();

                    thridList = entityList.OrderByDescending(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    forthList = entityList.OrderByDescending(a => Convert.ToDouble(a.budgetYear == null ? 0.00 : a.budgetYear)).ToList();

                    entityAllList.Add(firstList);
                    entityAllList.Add(secindList);
                    entityAllList.Add(thridList);
                    entityAllList.Add(forthList);

                    // model.list always holds the four orderings in this fixed order, so consumers
                    // select a view by position.
                    model.list = entityAllList;

                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 查询数据--动态分析------支出情况-------计划
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="month">月份</param>
        /// <param name="twoCode">上级科目ID</param>
        /// <param name="FIELDEXPLAIN_ID">字典类型ID</param>
        /// <returns></returns>
        public static List<TwoList> GetbudgetProjectOutDynamic(Transaction transaction, int month, int twoCode, int FIELDEXPLAIN_ID)
        {

            // Follows the same steps as GetbudgetProjectInDynamic. Groups are the children of
            // twoCode, items are their children, and each item is filled from the month's detail
            // row and summed into the group rates.
            List<TwoList> list = new List<TwoList>();
            string sqlStr = "WHERE FIELDEXPLAIN_ID =" + FIELDEXPLAIN_ID;
            sqlStr += " AND FIELDENUM_STATUS > 0";
            DataTable dtCode = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction).FillDataTable(sqlStr, null);


            SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum field = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction);
            field.FieldEnum_ID = twoCode;




            // When Select returns false for twoCode, the returned list is empty.
            if (field.Select())
            {
                DataRow[] dr1 = dtCode.Select("FIELDENUM_PID = " + field.FieldEnum_ID, "FIELDENUM_INDEX,FIELDENUM_VALUE");
                foreach (DataRow dr in dr1)
                {
                    TwoList model = new TwoList();
                    // Uses the same title suffix as the income method.
                    model.itemTitle = dr["FIELDENUM_NAME"].ToString() + "收入小计";
                    List<ThreeList> entityList = new List<ThreeList>();

                    double monthBudgetSum = 0;
                    double yearBudgetSum = 0;
                    double monthExecuteSum = 0;
                    double accumulateExecuteSum = 0;
                    DataRow[] nextdr = dtCode.Select("FIELDENUM_PID = " + dr["FieldEnum_ID"], "FIELDENUM_INDEX,FIELDENUM_VALUE");
                    foreach (DataRow r in nextdr)
                    {
                        ThreeList twoLlistSonModel = new ThreeList();
                        twoLlistSonModel.name = r["FIELDENUM_NAME"].ToString();


                        // Leaf codes are trimmed and have their quotes doubled before being placed
                        // in the query.
                        string code = r["FIELDENUM_VALUE"].ToString().Trim().Replace("'", "''");
                        string sql = @" SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH 
                   WHERE BUDGETPROJECT_AH_ID =181 AND ACCOUNT_CODE='" + code + "' AND STATISTICS_MONTH=" + month + " AND BUDGETDETAIL_AH_STATE = 1";

                        // One query per leaf code. The number of database calls grows with the
                        // number of entries under twoCode.
                        DataTable budgetDetailDT = new SuperMap.RealEstate.Finance.Storage.Business.BUDGETPROJECT(transaction).ExecuteDataTable(sql, null);

                        foreach (DataRow budgetDetailDr in budgetDetailDT.Rows)
                        {
                            BUDGETDETAIL_AHModel budgetDetailModel = new BUDGETDETAIL_AHModel();
                            BUDGETDETAILAHHelper.BindDataRowToModel(budgetDetailDr, budgetDetailModel);

                            if (budgetDetailModel != null)
                            {
                                // The item's rates come straight from the stored ACCOMPLISH and
                                // YEARPROGRESS strings. Only the group rates are computed here.
                                twoLlistSonModel.monthRate = budgetDetailModel.ACCOMPLISH;
                                twoLlistSonModel.accumulateRate = budgetDetailModel.YEARPROGRESS;


                                if (budgetDetailModel.BUDGETDETAIL_AMOUNT != null)
                                {

                                    // Display values are divided by 10000 and rounded to two
                                    // places, while the sums keep full precision.
                                    twoLlistSonModel.budgetMonth = Math.Round((double)budgetDetailModel.BUDGETDETAIL_AMOUNT / 10000, 2);
                                    monthBudgetSum += (double)budgetDetailModel.BUDGETDETAIL_AMOUNT;
                                }
                                else
                                {
                                    twoLlistSonModel.budgetMonth = null;
                                }

                                if (budgetDetailModel.YEARBUDGET != null)
                                {

                                    twoLlistSonModel.budgetYear = Math.Round((double)budgetDetailModel.YEARBUDGET / 10000, 2);
                                    yearBudgetSum += (double)budgetDetailModel.YEARBUDGET;
                                }
                                else
                                {
                                    twoLlistSonModel.budgetYear = null;
                                }

                                if (budgetDetailModel.REVENUE_AMOUNT != null)
                                {

                                    twoLlistSonModel.monthExecute = Math.Round((double)budgetDetailModel.REVENUE_AMOUNT / 10000, 2);
                                    monthExecuteSum += (double)budgetDetailModel.REVENUE_AMOUNT;
                                }
                                else
                                {
                                    twoLlistSonModel.monthExecute = null;
                                }

                                if (budgetDetailModel.YEARTOTAL != null)
                                {

                                    twoLlistSonModel.accumulateExecute = Math.Round((double)budgetDetailModel.YEARTOTAL / 10000, 2);
                                    accumulateExecuteSum += (double)budgetDetailModel.YEARTOTAL;
                                }
                                else
                                {
                                    twoLlistSonModel.accumulateExecute = null;
                                }
                            }
                        }
                        entityList.Add(twoLlistSonModel);
                    }

                    // Group rates come from the raw sums, for example 30000 executed of 40000
                    // budgeted gives "75%".
                    model.monthRate = Math.Round(monthExecuteSum / monthBudgetSum * 100, 2).ToString() + "%";
                    model.accumulateRate = Math.Round(accumulateExecuteSum / yearBudgetSum * 100, 2).ToString() + "%";

                    List<List<ThreeList>> entityAllList = new List<List<ThreeList>>();
                    List<ThreeList> firstList = new List<ThreeList>();
                    List<ThreeList> secindList = new List<ThreeList>();
                    List<ThreeList> thridList = new List<ThreeList>();
                    List<ThreeList> forthList = new List<ThreeList>();
                    // Same four orderings as the income method, with nulls counted as 0 and the
                    // item objects shared by all four lists.
                    firstList = entityList.OrderBy(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    secindList = entityList.OrderByDescending(a => Convert.ToDouble(a.accumulateRate == null ? "0" : a.accumulateRate.Replace("%", ""))).ToList();

                    thridList = entityList.OrderByDescending(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    forthList = entityList.OrderByDescending(a => Convert.ToDouble(a.budgetYear == null ? 0.00 : a.budgetYear)).ToList();

                    entityAllList.Add(firstList);
                    entityAllList.Add(secindList);
                    entityAllList.Add(thridList);
                    entityAllList.Add(forthList);

                    model.list = entityAllList;

                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 查询数据--动态分析------支出情况-------实际与计划对比
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="month">月份</param>
        /// <param name="twoCode">科目ID</param>
        /// <param name="FIELDEXPLAIN_ID">字典类型ID</param>
        /// <returns></returns>
        public static List<TwoList> GetbudgetProjectOutDynamicOne(Transaction transaction, int month, int twoCode, int FIELDEXPLAIN_ID)
        {

            // Unlike the two methods above, this one builds a single group for entry twoCode
            // itself and lists that entry's children as items. It also leaves one fixed account
            // code out of the group sums.
            List<TwoList> list = new List<TwoList>();
            string sqlStr = "WHERE FIELDEXPLAIN_ID =" + FIELDEXPLAIN_ID;
            sqlStr += " AND FIELDENUM_STATUS > 0";
            DataTable dtCode = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction).FillDataTable(sqlStr, null);


            SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum field = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction);
            field.FieldEnum_ID = twoCode;




            // When Select returns false for twoCode, the returned list is empty.
            if (field.Select())
            {
                // Selects by FIELDENUM_ID instead of FIELDENUM_PID, so dr1 holds only the entry
                // twoCode, and at most one TwoList results.
                DataRow[] dr1 = dtCode.Select("FIELDENUM_ID = " + field.FieldEnum_ID, "FIELDENUM_INDEX,FIELDENUM_VALUE");
                foreach (DataRow dr in dr1)
                {
                    TwoList model = new TwoList();
                    model.itemTitle = dr["FIELDENUM_NAME"].ToString() + "收入小计";
                    List<ThreeList> entityList = new List<ThreeList>();

                    double monthBudgetSum = 0;
                    double yearBudgetSum = 0;
                    double monthExecuteSum = 0;
                    double accumulateExecuteSum = 0;
                    // The items are the direct children of twoCode.
                    DataRow[] nextdr = dtCode.Select("FIELDENUM_PID = " + dr["FieldEnum_ID"], "FIELDENUM_INDEX,FIELDENUM_VALUE");
                    foreach (DataRow r in nextdr)
                    {
                        ThreeList twoLlistSonModel = new ThreeList();
                        twoLlistSonModel.name = r["FIELDENUM_NAME"].ToString();


                        string code = r["FIELDENUM_VALUE"].ToString().Trim().Replace("'", "''");
                        string sql = @" SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH 
                   WHERE BUDGETPROJECT_AH_ID =181 AND ACCOUNT_CODE='" + code + "' AND STATISTICS_MONTH=" + month + " AND BUDGETDETAIL_AH_STATE = 1";

                        DataTable budgetDetailDT = new SuperMap.RealEstate.Finance.Storage.Business.BUDGETPROJECT(transaction).ExecuteDataTable(sql, null);

                        foreach (DataRow budgetDetailDr in budgetDetailDT.Rows)
                        {
                            BUDGETDETAIL_AHModel budgetDetailModel = new BUDGETDETAIL_AHModel();
                            BUDGETDETAILAHHelper.BindDataRowToModel(budgetDetailDr, budgetDetailModel);

                            if (budgetDetailModel != null)
                            {
                                // Stored rate strings are copied unchanged, and the sorting below
                                // parses them after removing "%".
                                twoLlistSonModel.monthRate = budgetDetailModel.ACCOMPLISH;
                                twoLlistSonModel.accumulateRate = budgetDetailModel.YEARPROGRESS;


                                if (budgetDetailModel.BUDGETDETAIL_AMOUNT != null)
                                {


                                    twoLlistSonModel.budgetMonth = Math.Round((double)budgetDetailModel.BUDGETDETAIL_AMOUNT / 10000, 2);
                                    // The row with this exact ACCOUNT_CODE is still shown with its
                                    // own figures, but it is left out of all four group sums and
                                    // so out of the group rates.
                                    if (budgetDetailModel.ACCOUNT_CODE != "90010410")
                                    {
                                        monthBudgetSum += (double)budgetDetailModel.BUDGETDETAIL_AMOUNT;
                                    }
                                }
                                else
                                {
                                    twoLlistSonModel.budgetMonth = null;
                                }

                                if (budgetDetailModel.YEARBUDGET != null)
                                {

                                    twoLlistSonModel.budgetYear = Math.Round((double)budgetDetailModel.YEARBUDGET / 10000, 2);
                                    // The same exclusion is applied to each of the four sums, so
                                    // all group totals describe the same set of codes.
                                    if (budgetDetailModel.ACCOUNT_CODE != "90010410")
                                    {
                                        yearBudgetSum += (double)budgetDetailModel.YEARBUDGET;
                                    }

                                }
                                else
                                {
                                    twoLlistSonModel.budgetYear = null;
                                }

                                if (budgetDetailModel.REVENUE_AMOUNT != null)
                                {

                                    twoLlistSonModel.monthExecute = Math.Round((double)budgetDetailModel.REVENUE_AMOUNT / 10000, 2);
                                    if (budgetDetailModel.ACCOUNT_CODE != "90010410")
                                    {
                                        monthExecuteSum += (double)budgetDetailModel.REVENUE_AMOUNT;
                                    }

                                }
                                else
                                {
                                    twoLlistSonModel.monthExecute = null;
                                }

                                if (budgetDetailModel.YEARTOTAL != null)
                                {

                                    twoLlistSonModel.accumulateExecute = Math.Round((double)budgetDetailModel.YEARTOTAL / 10000, 2);
                                    if (budgetDetailModel.ACCOUNT_CODE != "90010410")
                                    {
                                        accumulateExecuteSum += (double)budgetDetailModel.YEARTOTAL;
                                    }
                                }
                                else
                                {
                                    twoLlistSonModel.accumulateExecute = null;
                                }
                            }
                        }
                        entityList.Add(twoLlistSonModel);
                    }

                    // Group rates are computed from the reduced sums, for example 20000 of 50000
                    // gives "40%".
                    model.monthRate = Math.Round(monthExecuteSum / monthBudgetSum * 100, 2).ToString() + "%";
                    model.accumulateRate = Math.Round(accumulateExecuteSum / yearBudgetSum * 100, 2).ToString() + "%";

                    List<List<ThreeList>> entityAllList = new List<List<ThreeList>>();
                    List<ThreeList> firstList = new List<ThreeList>();
                    List<ThreeList> secindList = new List<ThreeList>();
                    List<ThreeList> thridList = new List<ThreeList>();
                    List<ThreeList> forthList = new List<ThreeList>();
                    // Same four orderings over the items, including the excluded code.
                    firstList = entityList.OrderBy(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    secindList = entityList.OrderByDescending(a => Convert.ToDouble(a.accumulateRate == null ? "0" : a.accumulateRate.Replace("%", ""))).ToList();

                    thridList = entityList.OrderByDescending(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    forthList = entityList.OrderByDescending(a => Convert.ToDouble(a.budgetYear == null ? 0.00 : a.budgetYear)).ToList();

                    entityAllList.Add(firstList);
                    entityAllList.Add(secindList);
                    entityAllList.Add(thridList);
                    entityAllList.Add(forthList);

                    model.list = entityAllList;

                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Three-level version. Children of twoCode become TwoListDetail groups, their children
        /// become ThreeListDetail rows, and each of those rows totals the detail rows of its own
        /// children (FourListDetail). Group rates are computed from the level-three totals rolled
        /// up.
        /// </summary>
        public static List<TwoListDetail> GetbudgetProjectOutDynamicThree(Transaction transaction, int month, int twoCode, int FIELDEXPLAIN_ID)
        {
            List<TwoListDetail> list = new List<TwoListDetail>();
            string sqlStr = "WHERE FIELDEXPLAIN_ID =" + FIELDEXPLAIN_ID;
            sqlStr += " AND FIELDENUM_STATUS > 0";
            DataTable dtCode = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction).FillDataTable(sqlStr, null);


            SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum field = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction);
            field.FieldEnum_ID = twoCode;


            // When Select returns false for twoCode, the returned list is empty.
            if (field.Select())
            {
                DataRow[] dr1 = dtCode.Select("FIELDENUM_PID = " + field.FieldEnum_ID, "FIELDENUM_INDEX,FIELDENUM_VALUE");
                foreach (DataRow dr in dr1)
                {
                    TwoListDetail model = new TwoListDetail();
                    model.itemTitle = dr["FIELDENUM_NAME"].ToString() + "收入小计";
                    List<ThreeListDetail> thridList = new List<ThreeListDetail>();

                    List<List<ThreeListDetail>> threeDeelLList = new List<List<ThreeListDetail>>();

                    List<ThreeListDetail> firstList = new List<ThreeListDetail>();
                    List<ThreeListDetail> secindList = new List<ThreeListDetail>();
                    List<ThreeListDetail> thridtList = new List<ThreeListDetail>();
                    List<ThreeListDetail> forthList = new List<ThreeListDetail>();

                    // Group totals for the TwoListDetail, filled from the level-three sums after
                    // each level-three row is done.
                    double monthBudgetSum = 0;
                    double yearBudgetSum = 0;
                    double monthExecuteSum = 0;
                    double accumulateExecuteSum = 0;



                    DataRow[] nextdr = dtCode.Select("FIELDENUM_PID = " + dr["FieldEnum_ID"], "FIELDENUM_INDEX,FIELDENUM_VALUE");
                    foreach (DataRow r in nextdr)
                    {
                        ThreeListDetail threeDeelLModel = new ThreeListDetail();
                        threeDeelLModel.name = r["FIELDENUM_NAME"].ToString();

                        List<FourListDetail> fourDealList = new List<FourListDetail>();

                        // Per level-three totals in raw amounts, reset for each level-three entry.
                        double budgetMonthSum = 0;
                        double budgetYearSum = 0;
                        double realMonthSum = 0;
                        double realOneMonthSum = 0;




                        DataRow[] dr2 = dtCode.Select("FIELDENUM_PID = " + r["FieldEnum_ID"], "FIELDENUM_INDEX,FIELDENUM_VALUE");
                        foreach (DataRow r2 in dr2)
                        {
                            FourListDetail fourDealModel = new FourListDetail();
                            fourDealModel.name = r2["FIELDENUM_NAME"].ToString();

                            // Leaf codes at the fourth level are trimmed and have their quotes
                            // doubled before querying.
                            string code = r2["FIELDENUM_VALUE"].ToString().Trim().Replace("'", "''");
                            string sql = @" SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH 
                   WHERE BUDGETPROJECT_AH_ID =181 AND ACCOUNT_CODE='" + code + "' AND STATISTICS_MONTH=" + month + " AND BUDGETDETAIL_AH_STATE = 1";

                            DataTable budgetDetailDT = new SuperMap.RealEstate.Finance.Storage.Business.BUDGETPROJECT(transaction).ExecuteDataTable(sql, null);

                            // A leaf item is added once per fetched row. A code with no detail row
                            // for the month does not appear, unlike the other dynamic methods,
                            // where empty items stay listed.
                            foreach (DataRow budgetDetailDr in budgetDetailDT.Rows)
                            {
                                BUDGETDETAIL_AHModel budgetDetailModel = new BUDGETDETAIL_AHModel();
                                BUDGETDETAILAHHelper.BindDataRowToModel(budgetDetailDr, budgetDetailModel);

                                if (budgetDetailModel != null)
                                {
                                    // Leaf rates are the stored strings; leaf amounts are scaled
                                    // by 10000 and rounded for display.
                                    fourDealModel.monthRate = budgetDetailModel.ACCOMPLISH;
                                    fourDealModel.accumulateRate = budgetDetailModel.YEARPROGRESS;

                                    if (budgetDetailModel.BUDGETDETAIL_AMOUNT != null)
                                    {
                                        fourDealModel.budgetMonth = Math.Round((double)budgetDetailModel.BUDGETDETAIL_AMOUNT / 10000, 2);
                                        budgetMonthSum += (double)budgetDetailModel.BUDGETDETAIL_AMOUNT;
                                    }
                                    else
                                    {
                                        fourDealModel.budgetMonth = null;
                                    }

                                    if (budgetDetailModel.YEARBUDGET != null)
                                    {

                                        fourDealModel.budgetYear = Math.Round((double)budgetDetailModel.YEARBUDGET / 10000, 2);
                                        budgetYearSum += (double)budgetDetailModel.YEARBUDGET;
                                    }
                                    else
                                    {
                                        fourDealModel.budgetYear = null;
                                    }

                                    if (budgetDetailModel.REVENUE_AMOUNT != null)
                                    {

                                        fourDealModel.monthExecute = Math.Round((double)budgetDetailModel.REVENUE_AMOUNT / 10000, 2);
                                        realMonthSum += (double)budgetDetailModel.REVENUE_AMOUNT;
                                    }
                                    else
                                    {
                                        fourDealModel.monthExecute = null;
                                    }

                                    if (budgetDetailModel.YEARTOTAL != null)
                                    {

                                        fourDealModel.accumulateExecute = Math.Round((double)budgetDetailModel.YEARTOTAL / 10000, 2);
                                        realOneMonthSum += (double)budgetDetailModel.YEARTOTAL;
                                    }
                                    else
                                    {
                                        fourDealModel.accumulateExecute = null;
                                    }
                                }
                                fourDealList.Add(fourDealModel);
                            }

                            #region 第三层
                            // This block runs inside the leaf loop and rebuilds the four orderings
                            // after each leaf. The value left on threeDeelLModel.list after the
                            // last leaf covers every leaf.
                            List<List<FourListDetail>> fourDealAllList = new List<List<FourListDetail>>();
                            List<FourListDetail> firstFourDealList = new List<FourListDetail>();
                            List<FourListDetail> secindFourDealList = new List<FourListDetail>();
                            List<FourListDetail> thridFourDealList = new List<FourListDetail>();
                            List<FourListDetail> forthFourDealList = new List<FourListDetail>();
                            // Same four orderings as elsewhere: ascending month rate, descending
                            // accumulated rate, descending month rate, descending yearly budget,
                            // with nulls as 0.
                            firstFourDealList = fourDealList.OrderBy(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                            secindFourDealList = fourDealList.OrderByDescending(a => Convert.ToDouble(a.accumulateRate == null ? "0" : a.accumulateRate.Replace("%", ""))).ToList();

                            thridFourDealList = fourDealList.OrderByDescending(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                            forthFourDealList = fourDealList.OrderByDescending(a => Convert.ToDouble(a.budgetYear == null ? 0.00 : a.budgetYear)).ToList();

                            fourDealAllList.Add(firstFourDealList);
                            fourDealAllList.Add(secindFourDealList);
                            fourDealAllList.Add(thridFourDealList);
                            fourDealAllList.Add(forthFourDealList);

                            threeDeelLModel.list = fourDealAllList;
                            #endregion
                        }

                        // Each level-three total rolls up into the group totals used for the
                        // group's rates.
                        monthBudgetSum += budgetMonthSum;
                        yearBudgetSum += budgetYearSum;
                        monthExecuteSum += realMonthSum;
                        accumulateExecuteSum += realOneMonthSum;

                        // Added before its figures are set. The list holds the object itself, so
                        // the values set below still show.
                        thridList.Add(threeDeelLModel);

                        // Level-three rates come from its leaf sums, for example 15000 of 20000
                        // gives "75%".
                        threeDeelLModel.monthRate = Math.Round(realMonthSum / budgetMonthSum * 100, 2).ToString() + "%";
                        threeDeelLModel.accumulateRate = Math.Round(realOneMonthSum / budgetYearSum * 100, 2).ToString() + "%";

                        // Level-three amounts are shown in ten-thousands, rounded to two places.
                        threeDeelLModel.budgetMonth = Math.Round(budgetMonthSum / 10000, 2);
                        threeDeelLModel.budgetYear = Math.Round(budgetYearSum / 10000, 2);

                        threeDeelLModel.monthExecute = Math.Round(realMonthSum / 10000, 2);
                        threeDeelLModel.accumulateExecute = Math.Round(realOneMonthSum / 10000, 2);
                    }

                    #region 第二层
                    firstList = thridList.OrderBy(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    secindList = thridList.OrderByDescending(a => Convert.ToDouble(a.accumulateRate == null ? "0" : a.accumulateRate.Replace("%", ""))).ToList();

                    thridtList = thridList.OrderByDescending(a => Convert.ToDouble(a.monthRate == null ? "0" : a.monthRate.Replace("%", ""))).ToList();

                    forthList = thridList.OrderByDescending(a => Convert.ToDouble(a.budgetYear == null ? 0.00 : a.budgetYear)).ToList();
                    #endregion

                    // Fixed order of the four views, matching the other dynamic methods.
                    threeDeelLList.Add(firstList);
                    threeDeelLList.Add(secindList);
                    threeDeelLList.Add(thridtList);
                    threeDeelLList.Add(forthList);

                    model.list = threeDeelLList;

                    // Group rates use the rolled-up raw sums of all level-three rows.
                    model.monthRate = Math.Round(monthExecuteSum / monthBudgetSum * 100, 2).ToString() + "%";
                    model.accumulateRate = Math.Round(accumulateExecuteSum / yearBudgetSum * 100, 2).ToString() + "%";

                    list.Add(model);
                }
            }
            return list;
        }

        #region
        /// <summary>
        /// 查询下月的预算数
        /// </summary>
        /// <param name="transaction">事物</param>
        /// <param name="month">月份</param>
        /// <param name="Key">明细编码</param>
        /// <returns></returns>
        public static string GetbudgetValue(Transaction transaction, int month, string Key)
        {
            // Stays empty when no row matches, so an empty string marks a missing value.
            string budgetAmoutn = string.Empty;
            // Reads the BUDGETDETAIL_AH_STATE = 1 rows of the fixed project ID for the given code
            // and STATISTICS_MONTH. The month is used exactly as passed. Quotes in Key are
            // doubled.
            string sql1 = @" SELECT * FROM FINANCE_STORAGE.T_BUDGETDETAIL_AH 
                   WHERE BUDGETPROJECT_AH_ID =181 AND ACCOUNT_CODE='" + (Key + "").Replace("'", "''") + "' AND STATISTICS_MONTH=" + month + " AND BUDGETDETAIL_AH_STATE = 1";
            DataTable budgetDeatil = new SuperMap.RealEstate.Finance.Storage.Business.BUDGETPROJECT(transaction).ExecuteDataTable(sql1, null);
            // With several matching rows, the last one read wins.
            foreach (DataRow budgetDetailDr in budgetDeatil.Rows)
            {
                BUDGETDETAIL_AHModel budgetDetailModel = new BUDGETDETAIL_AHModel();
                BUDGETDETAILAHHelper.BindDataRowToModel(budgetDetailDr, budgetDetailModel);
                if (budgetDetailModel != null)
                {
                    // A null amount converts to "", the same as no row, so callers cannot tell the
                    // two cases apart.
                    budgetAmoutn = budgetDetailModel.BUDGETDETAIL_AMOUNT.ToString();
                }
            }
            return budgetAmoutn;
        }
        #endregion
    }
}
