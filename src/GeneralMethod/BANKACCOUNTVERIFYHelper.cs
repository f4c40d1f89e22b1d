/*
 * Reads, writes and aggregates rows of PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY, which holds
 * per-day, per-shop reconciliation amounts for ticket, account, royalty, fee and mobile payments.
 * GetBANKACCOUNTVERIFYList is the central reader. It builds a SQL WHERE clause from the search
 * model and joins HIGHWAY_STORAGE.T_SERVERPART for ordering indexes. It then filters, sorts and
 * pages the result in memory through a DataView. The three tree builders call it with paging
 * disabled and group its rows by region, service area, general shop name and shop, summing amounts
 * at each node. GetBankAccountVerifySumList aggregates in SQL instead, and its date and region
 * wrappers turn each result row into one flat node. Writes use SQL generated by
 * OperationDataHelper, with new keys drawn from SEQ_BANKACCOUNTVERIFY, while FilterIdList and
 * EscapeRowFilterLikeValue clean text before it is spliced into SQL or RowFilter expressions.
 */
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 小台车对账营收统计
    /// </summary>
    public class BANKACCOUNTVERIFYHelper
    {
        /// <summary>
        /// 获取小台车对账营收统计明细
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="searchModel">搜索数据</param>
        /// <param name="GroupByDaily">是否按天分组</param>
        /// <returns></returns>
        public static List<BANKACCOUNTVERIFYExtendModel> GetBANKACCOUNTVERIFYList(Transaction transaction, ref int TotalCount, SearchModel<BANKACCOUNTVERIFYExtendModel> searchModel, bool GroupByDaily = false)
        {
            // Holds only the rows of the requested page, which are ordered once more in memory
            // before being returned.
            List<BANKACCOUNTVERIFYExtendModel> relist = new List<BANKACCOUNTVERIFYExtendModel>();

            string whereStr = "";
            string keyWordStr = "";

            //重构查询条件
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL builds conditions from the other search properties. The six names
                // listed are excluded because the statements below handle them with custom SQL: ID
                // lists, a date range and a LIKE match.
                whereStr = OperationDataHelper<BANKACCOUNTVERIFYModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SPREGIONTYPE_IDS", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "StartDATE", "EndDATE", "BUSINESS_UNIT" });
                if (whereStr != "")
                {
                    // The prefix is added only when something was generated, so each later clause
                    // can test for an empty string to decide between starting with WHERE and
                    // appending with AND.
                    whereStr = " WHERE " + whereStr;
                }
                if (searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString() != "")
                {
                    // The region column is qualified with T1 because the joined server part table
                    // supplies it. The ID text goes through FilterIdList so only digits and commas
                    // reach the IN list; for example " 12, 34 " becomes "12,34".
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $" T1.SPREGIONTYPE_ID IN ({FilterIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString())})";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // T0 is named explicitly because SERVERPART_ID exists in both joined tables
                    // and is the join key.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"T0.SERVERPART_ID IN ({FilterIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString())})";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"SERVERPARTSHOP_ID IN ({FilterIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString())})";
                }
                if (searchModel.SearchParameter.StartDATE != null)
                {
                    // The date becomes a yyyyMMdd number compared without quotes against
                    // STATISTICS_DATE, so the lower bound is inclusive of that whole day.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "STATISTICS_DATE>=" + searchModel.SearchParameter.StartDATE.Value.ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EndDATE != null)
                {
                    // The upper bound is also inclusive, so a start and end on the same day select
                    // exactly that day.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "STATISTICS_DATE<=" + searchModel.SearchParameter.EndDATE.Value.ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.BUSINESS_UNIT.TryParseToString() != "")
                {
                    // Single quotes are doubled so the value stays inside the SQL literal. The %
                    // on both sides turns the match into a contains test.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"BUSINESS_UNIT like '%{searchModel.SearchParameter.BUSINESS_UNIT.Replace("'", "''")}%'";
                }
            }

            // T1.SPREGIONTYPE_ID is aliased to SPREGIONTYPE_ID1 so it does not collide with the T0
            // column that BindDataRowToModel reads. The LEFT JOIN keeps reconciliation rows that
            // have no matching server part, and their T1 index columns come back as DBNull, which
            // the binder leaves unset.
            DataTable dt = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable(
                $@"SELECT T1.SPREGIONTYPE_ID AS SPREGIONTYPE_ID1,T1.SPREGIONTYPE_INDEX,T1.SERVERPART_INDEX,T0.* 
                    FROM PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY T0 LEFT JOIN HIGHWAY_STORAGE.T_SERVERPART T1 ON T0.SERVERPART_ID = T1.SERVERPART_ID {whereStr}"
                    , null);
            //关键字查询条件
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names. The single keyWord.Value
                // is matched against each of them, and the conditions are joined with OR.
                string[] keylist = searchModel.keyWord.Key.Split(',');
                // The value is escaped once, before the loop, because the same text is used for
                // every column.
                string keyValue = EscapeRowFilterLikeValue(searchModel.keyWord.Value);
                foreach (string key in keylist)
                {
                    string columnName = key.Trim();
                    // Blank names and names that are not columns of the result are skipped, since
                    // an unknown column in a RowFilter makes the DataView throw.
                    if (columnName == "" || !dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // The column name is bracketed, and backslash and ] are escaped inside the
                    // brackets as DataColumn expressions require. For example, keys
                    // "SERVERPART_NAME,BUSINESS_UNIT" with value "A" give "[SERVERPART_NAME] like
                    // '%A%' or [BUSINESS_UNIT] like '%A%'".
                    keyWordStr = keyWordStr + (keyWordStr == "" ? "" : " or ") + "[" + columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "] like '%" + keyValue + "%'";
                }
            }

            if (keyWordStr != "")
            {
                // The keyword filter runs in memory, after the SQL, so it only narrows rows
                // already selected by whereStr.
                dt.DefaultView.RowFilter = keyWordStr;
            }

            // SortStr is a DataView sort expression such as "COLUMN DESC". It is applied before
            // paging, so it decides which rows land on which page.
            dt.DefaultView.Sort = searchModel.SortStr;
            //新dataview必须重新赋值情况下生效,否则将会获取排序前的记录
            dt = dt.DefaultView.ToTable();
            // TotalCount is the number of rows after the keyword filter and before paging, which
            // is what a pager needs.
            TotalCount = dt.Rows.Count;

            // Paging is delegated with PageSize and PageIndex. The tree builders set PageIndex 1
            // and PageSize int.MaxValue so every row comes through.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow item in dt.Rows)
            {
                var model = new BANKACCOUNTVERIFYExtendModel();
                // Each DataRow of the page becomes a fresh extend model. Columns missing from the
                // row would make BindDataRowToModel throw.
                BindDataRowToModel(item, model);
                relist.Add(model);
            }

            // This ordering works only within the page, after SortStr has already chosen the rows,
            // and it replaces the SortStr order of those rows. Null indexes sort first under the
            // default comparer. The tree builders depend on this order because Distinct keeps
            // first appearance.
            relist = relist.OrderBy(p => p.SPREGIONTYPE_INDEX).ThenBy(p => p.SPREGIONTYPE_ID).ThenBy(p => p.SERVERPART_INDEX).ThenBy(p => p.SERVERPART_CODE).ThenBy(p => p.GENERALSHOP_NAME).ToList();

            return relist;
        }

        /// <summary>
        /// 绑定 datarow 数据到小台车对账营收统计内容
        /// </summary>
        /// <param name="drBANKACCOUNTVERIFY">datarow 对象</param>
        /// <param name="bankaccountverifyModel">小台车对账营收统计对象</param>
        public static void BindDataRowToModel(DataRow drBANKACCOUNTVERIFY, BANKACCOUNTVERIFYExtendModel bankaccountverifyModel)
        {
            // Numeric and date columns are assigned only when their text is non-empty, so DBNull,
            // whose ToString is "", leaves the property at its default. String columns are copied
            // directly and become "" for DBNull. Every column named here must exist in the row's
            // table, or the DataRow indexer throws.
            if (drBANKACCOUNTVERIFY["BANKACCOUNTVERIFY_ID"].ToString() != "")
            {
                bankaccountverifyModel.BANKACCOUNTVERIFY_ID = drBANKACCOUNTVERIFY["BANKACCOUNTVERIFY_ID"].TryParseToInt();
            }
            if (drBANKACCOUNTVERIFY["STATISTICS_DATE"].ToString() != "")
            {
                // STATISTICS_DATE is kept as text on the model, converted by TranslateDateTime
                // from the stored column value.
                bankaccountverifyModel.STATISTICS_DATE = HZQR.Common.Common.Common.TranslateDateTime(drBANKACCOUNTVERIFY["STATISTICS_DATE"].ToString());
            }
            // This reads T0's own SPREGIONTYPE_ID, not the joined SPREGIONTYPE_ID1 alias.
            if (drBANKACCOUNTVERIFY["SPREGIONTYPE_ID"].ToString() != "")
            {
                bankaccountverifyModel.SPREGIONTYPE_ID = drBANKACCOUNTVERIFY["SPREGIONTYPE_ID"].TryParseToInt();
            }
            // In the list query this index comes from the joined T1 and feeds the in-memory
            // ordering.
            if (drBANKACCOUNTVERIFY["SPREGIONTYPE_INDEX"].ToString() != "")
            {
                bankaccountverifyModel.SPREGIONTYPE_INDEX = drBANKACCOUNTVERIFY["SPREGIONTYPE_INDEX"].TryParseToInt();
            }
            bankaccountverifyModel.SPREGIONTYPE_NAME = drBANKACCOUNTVERIFY["SPREGIONTYPE_NAME"].ToString();
            if (drBANKACCOUNTVERIFY["SERVERPART_ID"].ToString() != "")
            {
                bankaccountverifyModel.SERVERPART_ID = drBANKACCOUNTVERIFY["SERVERPART_ID"].TryParseToInt();
            }
            // Code and name are plain strings, so a null column gives "" rather than null, which
            // later Distinct grouping treats as one value.
            bankaccountverifyModel.SERVERPART_CODE = drBANKACCOUNTVERIFY["SERVERPART_CODE"].ToString();
            bankaccountverifyModel.SERVERPART_NAME = drBANKACCOUNTVERIFY["SERVERPART_NAME"].ToString();
            if (drBANKACCOUNTVERIFY["SERVERPART_INDEX"].ToString() != "")
            {
                bankaccountverifyModel.SERVERPART_INDEX = drBANKACCOUNTVERIFY["SERVERPART_INDEX"].TryParseToInt();
            }
            if (drBANKACCOUNTVERIFY["SERVERPARTSHOP_ID"].ToString() != "")
            {
                bankaccountverifyModel.SERVERPARTSHOP_ID = drBANKACCOUNTVERIFY["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            bankaccountverifyModel.SERVERPARTSHOP_CODE = drBANKACCOUNTVERIFY["SERVERPARTSHOP_CODE"].ToString();
            bankaccountverifyModel.SERVERPARTSHOP_NAME = drBANKACCOUNTVERIFY["SERVERPARTSHOP_NAME"].ToString();
            // GENERALSHOP_NAME is the key for the third tree level, so rows with an empty name are
            // grouped together.
            bankaccountverifyModel.GENERALSHOP_NAME = drBANKACCOUNTVERIFY["GENERALSHOP_NAME"].ToString();
            bankaccountverifyModel.BUSINESS_UNIT = drBANKACCOUNTVERIFY["BUSINESS_UNIT"].ToString();
            if (drBANKACCOUNTVERIFY["TICKET_PRICE"].ToString() != "")
            {
                bankaccountverifyModel.TICKET_PRICE = drBANKACCOUNTVERIFY["TICKET_PRICE"].TryParseToDecimal();
            }
            if (drBANKACCOUNTVERIFY["ACCOUNT_PRICE"].ToString() != "")
            {
                bankaccountverifyModel.ACCOUNT_PRICE = drBANKACCOUNTVERIFY["ACCOUNT_PRICE"].TryParseToDecimal();
            }
            if (drBANKACCOUNTVERIFY["ROYALTY_PRICE"].ToString() != "")
            {
                bankaccountverifyModel.ROYALTY_PRICE = drBANKACCOUNTVERIFY["ROYALTY_PRICE"].TryParseToDecimal();
            }
            if (drBANKACCOUNTVERIFY["SUBROYALTY_PRICE"].ToString() != "")
            {
                bankaccountverifyModel.SUBROYALTY_PRICE = drBANKACCOUNTVERIFY["SUBROYALTY_PRICE"].TryParseToDecimal();
            }
            if (drBANKACCOUNTVERIFY["TICKET_FEE"].ToString() != "")
            {
                bankaccountverifyModel.TICKET_FEE = drBANKACCOUNTVERIFY["TICKET_FEE"].TryParseToDecimal();
            }
            if (drBANKACCOUNTVERIFY["ROYALTYPROJECT_PRICE"].ToString() != "")
            {
                bankaccountverifyModel.ROYALTYPROJECT_PRICE = drBANKACCOUNTVERIFY["ROYALTYPROJECT_PRICE"].TryParseToDecimal();
            }
            if (drBANKACCOUNTVERIFY["ROYALTY_DIFFPRICE"].ToString() != "")
            {
                bankaccountverifyModel.ROYALTY_DIFFPRICE = drBANKACCOUNTVERIFY["ROYALTY_DIFFPRICE"].TryParseToDecimal();
            }
            if (drBANKACCOUNTVERIFY["BUSINESSPROJECT_ID"].ToString() != "")
            {
                bankaccountverifyModel.BUSINESSPROJECT_ID = drBANKACCOUNTVERIFY["BUSINESSPROJECT_ID"].TryParseToInt();
            }
            if (drBANKACCOUNTVERIFY["PROJECT_COUNT"].ToString() != "")
            {
                bankaccountverifyModel.PROJECT_COUNT = drBANKACCOUNTVERIFY["PROJECT_COUNT"].TryParseToInt();
            }
            // SHOW_WARNING is a short flag that the payment model later turns into a bool, where
            // only 1 is true.
            if (drBANKACCOUNTVERIFY["SHOW_WARNING"].ToString() != "")
            {
                bankaccountverifyModel.SHOW_WARNING = drBANKACCOUNTVERIFY["SHOW_WARNING"].TryParseToShort();
            }
            if (drBANKACCOUNTVERIFY["MOBILEPAY_PRICE"].ToString() != "")
            {
                bankaccountverifyModel.MOBILEPAY_PRICE = drBANKACCOUNTVERIFY["MOBILEPAY_PRICE"].TryParseToDecimal();
            }
            // NODEDEPTH is bound here, but tree nodes set their own depth rather than copying this
            // value.
            if (drBANKACCOUNTVERIFY["NODEDEPTH"].ToString() != "")
            {
                bankaccountverifyModel.NODEDEPTH = drBANKACCOUNTVERIFY["NODEDEPTH"].TryParseToShort();
            }
            if (drBANKACCOUNTVERIFY["BANKACCOUNTVERIFY_STATE"].ToString() != "")
            {
                bankaccountverifyModel.BANKACCOUNTVERIFY_STATE = drBANKACCOUNTVERIFY["BANKACCOUNTVERIFY_STATE"].TryParseToShort();
            }
            if (drBANKACCOUNTVERIFY["STAFF_ID"].ToString() != "")
            {
                bankaccountverifyModel.STAFF_ID = drBANKACCOUNTVERIFY["STAFF_ID"].TryParseToInt();
            }
            bankaccountverifyModel.STAFF_NAME = drBANKACCOUNTVERIFY["STAFF_NAME"].ToString();
            // OPRATE_DATE is parsed to a DateTime, unlike STATISTICS_DATE, which stays text.
            if (drBANKACCOUNTVERIFY["OPRATE_DATE"].ToString() != "")
            {
                bankaccountverifyModel.OPRATE_DATE = drBANKACCOUNTVERIFY["OPRATE_DATE"].TryParseToDateTime();
            }
            // The stored index text is copied as is. The tree builders overwrite it on their own
            // nodes with hierarchical numbers such as "2.1.3".
            bankaccountverifyModel.BANKACCOUNTVERIFY_INDEX = drBANKACCOUNTVERIFY["BANKACCOUNTVERIFY_INDEX"].ToString();
        }

        /// <summary>
        /// 加载小台车对账营收统计信息
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="BANKACCOUNTVERIFYId">小台车对账营收统计数据id</param>
        /// <returns>小台车对账营收统计明细</returns>
        public static BANKACCOUNTVERIFYExtendModel GetBANKACCOUNTVERIFYDetail(Transaction transaction, int BANKACCOUNTVERIFYId)
        {
            // When no row matches, this empty model is returned instead of null, so callers must
            // check its ID to detect absence.
            BANKACCOUNTVERIFYExtendModel bankaccountverifyModel = new BANKACCOUNTVERIFYExtendModel();

            // The ID is an int, so string concatenation cannot inject text here.
            string whereStr = "WHERE BANKACCOUNTVERIFY_ID = " + BANKACCOUNTVERIFYId;
            DataTable dt = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY " + whereStr, null);
            if (dt.Rows.Count > 0)
            {
                // BANKACCOUNTVERIFY_ID is the key, so at most the first row is bound.
                BindDataRowToModel(dt.Rows[0], bankaccountverifyModel);
            }

            return bankaccountverifyModel;
        }

        /// <summary>
        /// 更新同步小台车对账营收统计
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="bankaccountverifyModel">小台车对账营收统计对象</param>
        /// <returns>更新成功则返回 true， 失败返回 false</returns>
        public static bool SynchroBANKACCOUNTVERIFY(Transaction transaction, BANKACCOUNTVERIFYModel bankaccountverifyModel)
        {
            // relFlag is never changed. The method returns false only when an update targets a
            // missing row, and true once the statement has run.
            bool relFlag = true;
            string sql;

            //同步 BANKACCOUNTVERIFY 表
            List<string> conntBANKACCOUNTVERIFYFields = new List<string>();
            // Column-to-value pairs handed to GetTableExcuteSQL separately from the model's
            // properties. The paired list above is left empty.
            Dictionary<string, string> extendBANKACCOUNTVERIFYFields = new Dictionary<string, string>();
            string tabBANKACCOUNTVERIFY = "PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY";
            string fieldBANKACCOUNTVERIFY = "BANKACCOUNTVERIFY_ID";
            string seqBANKACCOUNTVERIFY = "SEQ_BANKACCOUNTVERIFY";
            // One business object bound to the caller's transaction runs the existence check, the
            // sequence read and the final statement.
            CATERINGGROSSMARGIN bankaccountverifyBusiness = new CATERINGGROSSMARGIN(transaction);

            #region 需要转换的字段处理

            if (!String.IsNullOrWhiteSpace(bankaccountverifyModel.STATISTICS_DATE))
            {
                // DateTime.Parse throws FormatException on unparseable text. Otherwise the date is
                // rewritten as yyyyMMdd, the form the queries in this class compare against.
                extendBANKACCOUNTVERIFYFields.Add("STATISTICS_DATE", DateTime.Parse(bankaccountverifyModel.STATISTICS_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                extendBANKACCOUNTVERIFYFields.Add("STARTDATE", "NULL");
            }
            #endregion

            //存在唯一标识则认为是更新数据，反正则是插入数据
            if (bankaccountverifyModel.BANKACCOUNTVERIFY_ID != null)
            {
                // A non-null ID means update. The same WHERE text serves both the existence check
                // and the generated UPDATE.
                string where_BANKACCOUNTVERIFYId = " WHERE BANKACCOUNTVERIFY_ID = " + bankaccountverifyModel.BANKACCOUNTVERIFY_ID;
                // The existence check runs inside the same transaction, so it also sees rows that
                // are uncommitted there.
                DataTable bankaccountverifyDt = bankaccountverifyBusiness.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY" + where_BANKACCOUNTVERIFYId, null);
                if (bankaccountverifyDt.Rows.Count > 0)
                {
                    sql = OperationDataHelper<BANKACCOUNTVERIFYModel>.GetTableExcuteSQL(bankaccountverifyModel, (int)OperationDataHelper.OperationType.Update, tabBANKACCOUNTVERIFY, fieldBANKACCOUNTVERIFY, seqBANKACCOUNTVERIFY, extendBANKACCOUNTVERIFYFields, conntBANKACCOUNTVERIFYFields, where_BANKACCOUNTVERIFYId);
                }
                else
                {
                    // A missing target returns false without falling back to an insert.
                    return false;
                }
            }
            else
            {
                // The new key is read from the sequence first and written into the model, so the
                // generated INSERT carries it and the caller can read it after the method returns.
                DataTable bankaccountverifyDt = bankaccountverifyBusiness.ExecuteDataTable("SELECT " + seqBANKACCOUNTVERIFY + ".NEXTVAL FROM DUAL", null);
                bankaccountverifyModel.BANKACCOUNTVERIFY_ID = bankaccountverifyDt.Rows[0][0].TryParseToInt();
                sql = OperationDataHelper<BANKACCOUNTVERIFYModel>.GetTableExcuteSQL(bankaccountverifyModel, (int)OperationDataHelper.OperationType.Insert, tabBANKACCOUNTVERIFY, fieldBANKACCOUNTVERIFY, seqBANKACCOUNTVERIFY, extendBANKACCOUNTVERIFYFields, conntBANKACCOUNTVERIFYFields, "");
            }

            // The affected-row count is not inspected, and a database error surfaces as an
            // exception from ExecuteNonQuery.
            bankaccountverifyBusiness.ExecuteNonQuery(sql, null);

            return relFlag;
        }

        /// <summary>
        /// 获取小台车全部实收统计列表
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="searchModel">搜索数据</param>
        /// <param name="isGroupDate">是否按天分组</param>
        /// <param name="isGroupRegion">是否按区域分组</param>
        /// <param name="isGroupServerPart">是否按服务区分组</param>
        /// <returns></returns>
        public static List<BANKACCOUNTVERIFYModel> GetBankAccountVerifySumList(Transaction transaction, SearchModel<BANKACCOUNTVERIFYExtendModel> searchModel, bool isGroupDate = true, bool isGroupRegion = false, bool isGroupServerPart = false)
        {
            string whereStr = "";
            string groupField = "";

            //重构查询条件
            if (searchModel.SearchParameter != null)
            {
                // Unlike the list query there is no join here. The region filter on the next
                // condition therefore uses T_BANKACCOUNTVERIFY's own SPREGIONTYPE_ID without a
                // table alias.
                whereStr = OperationDataHelper<BANKACCOUNTVERIFYModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SPREGIONTYPE_IDS", "SERVERPART_IDS", "SERVERPARTSHOP_IDS","StartDATE","EndDATE","BUSINESS_UNIT" });
                if (whereStr != "")
                {
                    whereStr = " WHERE " + whereStr;
                }
                if (searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $" SPREGIONTYPE_ID IN ({FilterIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString())})";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"SERVERPART_ID IN ({FilterIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString())})";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"SERVERPARTSHOP_ID IN ({FilterIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString())})";
                }
                if (searchModel.SearchParameter.StartDATE != null)
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"STATISTICS_DATE >= " + searchModel.SearchParameter.StartDATE.Value.ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EndDATE != null)
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"STATISTICS_DATE <= " + searchModel.SearchParameter.EndDATE.Value.ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.BUSINESS_UNIT.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + $"BUSINESS_UNIT like '%{searchModel.SearchParameter.BUSINESS_UNIT.Replace("'", "''")}%'";
                }
            }

            // groupField collects the grouping columns, each followed by a comma, so it can be
            // placed straight before the next select item. For example, date plus region gives
            // "STATISTICS_DATE,SPREGIONTYPE_ID,". Both wrappers in this class set exactly one
            // flag.
            if(isGroupDate)
            {
                groupField += "STATISTICS_DATE,";
            }

            if (isGroupRegion)
            {
                groupField += "SPREGIONTYPE_ID,";
            }

            if (isGroupServerPart)
            {
                groupField += "SERVERPART_ID,";
            }

            // Two branches are combined with UNION ALL and summed by the outer query. The first
            // branch carries the row amounts with zero project figures. The second branch first
            // collapses rows to distinct (group columns, project, project royalty) tuples, then
            // counts projects and sums their royalty once. For example, project 7 at royalty 100
            // on three rows of one day gives PROJECT_COUNT 1 and ROYALTYPROJECT_PRICE 100, while
            // TICKET_PRICE still adds all three rows. UNION ALL matches columns by position, so
            // the differently named inner alias still fills ROYALTYPROJECT_PRICE.
            string sql = $@"SELECT 
                            {groupField}
                            SUM(TICKET_PRICE) AS TICKET_PRICE,
                            SUM(ACCOUNT_PRICE) AS ACCOUNT_PRICE,
                            SUM(ROYALTY_PRICE) AS ROYALTY_PRICE,
                            SUM(SUBROYALTY_PRICE) AS SUBROYALTY_PRICE,
                            SUM(TICKET_FEE) AS TICKET_FEE,
                            SUM(ROYALTYPROJECT_PRICE) AS ROYALTYPROJECT_PRICE,
                            SUM(ROYALTY_DIFFPRICE) AS ROYALTY_DIFFPRICE,
                            SUM(PROJECT_COUNT) AS PROJECT_COUNT,
                            SUM(MOBILEPAY_PRICE) AS MOBILEPAY_PRICE 
                        FROM 
                        (
                            SELECT 
                                {groupField}TICKET_PRICE,ACCOUNT_PRICE,ROYALTY_PRICE,SUBROYALTY_PRICE,
                                TICKET_FEE,ROYALTY_DIFFPRICE,MOBILEPAY_PRICE,
                                0 AS PROJECT_COUNT,0 AS ROYALTYPROJECT_PRICE
                            FROM PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY {whereStr} 
                            UNION ALL
                            SELECT 
                                {groupField}0 AS TICKET_PRICE,0 AS ACCOUNT_PRICE,0 AS ROYALTY_PRICE,0 AS SUBROYALTY_PRICE,
                                0 AS TICKET_FEE,0 AS ROYALTY_DIFFPRICE,0 AS MOBILEPAY_PRICE,
                                COUNT(BUSINESSPROJECT_ID) AS PROJECT_COUNT,
                                SUM(ROYALTYPROJECT_PRICE) AS ROYALTYPROJECT 
                            FROM 
                            (
                                SELECT {groupField}BUSINESSPROJECT_ID,ROYALTYPROJECT_PRICE 
                                FROM PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY {whereStr} 
                                GROUP BY {groupField}BUSINESSPROJECT_ID,ROYALTYPROJECT_PRICE 
                            ) t0 
                            GROUP BY {groupField.TrimEnd(',')}
                        ) t10 
                        GROUP BY {groupField.TrimEnd(',')}";

            // The same whereStr appears in both branches, so both sides of the union see the same
            // filtered rows.
            DataTable dt = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable(sql, null);
            Dictionary<string, KeyValueModel> dateTransFormat = new Dictionary<string, KeyValueModel>();
            // This pairs STATISTICS_DATE with source pattern yyyyMMdd and target pattern
            // yyyy-MM-dd, and the pair is given to TableToList along with the table.
            dateTransFormat.Add("STATISTICS_DATE", new KeyValueModel() { Key = "yyyyMMdd", Value = "yyyy-MM-dd" });
            return DataTableHelper.TableToList<BANKACCOUNTVERIFYModel>(dt, dateTransFormat);
            
        }

        /// <summary>
        /// Builds one flat node per day from the date-grouped SQL totals, with no children, and
        /// puts the newest day first.
        /// </summary>
        public static List<NestingModel<MobilePayRoyaltyModel>> GetBankAccountVerifySumDateTreeList(Transaction transaction, SearchModel<BANKACCOUNTVERIFYExtendModel> searchModel)
        {

            List<NestingModel<MobilePayRoyaltyModel>> relist = new List<NestingModel<MobilePayRoyaltyModel>>();

            List<BANKACCOUNTVERIFYModel> bankAccountVerifyList = GetBankAccountVerifySumList(transaction, searchModel, true, false, false);
            // STATISTICS_DATE is ordered as a string, which follows calendar order for
            // zero-padded, year-first text.
            bankAccountVerifyList = bankAccountVerifyList.OrderByDescending(p => p.STATISTICS_DATE).ToList();
            if (bankAccountVerifyList != null && bankAccountVerifyList.Count > 0)
            {
                foreach (BANKACCOUNTVERIFYModel item in bankAccountVerifyList)
                {
                    // Each node is tagged with the level "date" so consumers can tell it from
                    // region nodes.
                    NestingModel<MobilePayRoyaltyModel> node = MapBankAccountVerifyToPayModel(item, "date");
                    relist.Add(node);
                }
            }

            return relist;
        }

        /// <summary>
        /// Builds one flat node per region from the region-grouped SQL totals. The query has no
        /// ORDER BY, so node order is whatever the database returns.
        /// </summary>
        public static List<NestingModel<MobilePayRoyaltyModel>> GetBankAccountVerifySumRegionTreeList(Transaction transaction, SearchModel<BANKACCOUNTVERIFYExtendModel> searchModel)
        {

            List<NestingModel<MobilePayRoyaltyModel>> relist = new List<NestingModel<MobilePayRoyaltyModel>>();

            List<BANKACCOUNTVERIFYModel> bankAccountVerifyList = GetBankAccountVerifySumList(transaction, searchModel, false, true, false);
            if (bankAccountVerifyList != null && bankAccountVerifyList.Count > 0)
            {
                foreach (BANKACCOUNTVERIFYModel item in bankAccountVerifyList)
                {
                    // Fields that the aggregate query does not select stay at their defaults in
                    // the mapped node.
                    NestingModel<MobilePayRoyaltyModel> node = MapBankAccountVerifyToPayModel(item, "region");
                    relist.Add(node);
                }
            }

            return relist;
        }

        /// <summary>
        /// 更新同步按天统计的小台车对账营收统计
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="model">小台车对账营收统计对象</param>
        /// <returns>更新成功则返回 true， 失败返回 false</returns>
        public static bool SynchroBANKACCOUNTVERIFYByDate(Transaction transaction, BANKACCOUNTVERIFYModel model, int staffId, string staffName)
        {
            // Always inserts a new row and never updates one, so calling it twice for the same day
            // and shop stores two rows.
            bool relFlag = true;
            string sql;

            //同步 BANKACCOUNTVERIFY 表
            List<string> conntBANKACCOUNTVERIFYFields = new List<string>();
            Dictionary<string, string> extendBANKACCOUNTVERIFYFields = new Dictionary<string, string>();
            string tabBANKACCOUNTVERIFY = "PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY";
            string fieldBANKACCOUNTVERIFY = "BANKACCOUNTVERIFY_ID";
            string seqBANKACCOUNTVERIFY = "SEQ_BANKACCOUNTVERIFY";
            CATERINGGROSSMARGIN bankaccountverifyBusiness = new CATERINGGROSSMARGIN(transaction);

            #region 需要转换的字段处理
            
            if (!String.IsNullOrWhiteSpace(model.STATISTICS_DATE))
            {
                // The statistics date is passed through unchanged, whereas
                // SynchroBANKACCOUNTVERIFY parses it and rewrites it as yyyyMMdd.
                extendBANKACCOUNTVERIFYFields.Add("STATISTICS_DATE", model.STATISTICS_DATE);
            }
            else
            {
                extendBANKACCOUNTVERIFYFields.Add("STARTDATE", "NULL");
            }
            #endregion
            // Before SQL generation the row is stamped with state 1, the given staff ID and name,
            // and the server's local current time, so these values go into the insert.
            model.BANKACCOUNTVERIFY_STATE = 1;
            model.STAFF_ID = staffId;
            model.STAFF_NAME = staffName;
            model.OPRATE_DATE = DateTime.Now;
            //插入数据
            DataTable bankaccountverifyDt = bankaccountverifyBusiness.ExecuteDataTable("SELECT " + seqBANKACCOUNTVERIFY + ".NEXTVAL FROM DUAL", null);
            model.BANKACCOUNTVERIFY_ID = bankaccountverifyDt.Rows[0][0].TryParseToInt();
            sql = OperationDataHelper<BANKACCOUNTVERIFYModel>.GetTableExcuteSQL(model, (int)OperationDataHelper.OperationType.Insert, tabBANKACCOUNTVERIFY, fieldBANKACCOUNTVERIFY, seqBANKACCOUNTVERIFY, extendBANKACCOUNTVERIFYFields, conntBANKACCOUNTVERIFYFields, "");
            // The result is not checked, so relFlag stays true unless an exception is thrown.
            bankaccountverifyBusiness.ExecuteNonQuery(sql, null);

            return relFlag;
        }

        /// <summary>
        /// 获取对账营收统计树列表
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="searchModel">搜索数据</param>
        /// <returns>对账营收统计明细</returns>
        public static List<NestingModel<BANKACCOUNTVERIFYExtendModel>> GetBANKACCOUNTVERIFYTreeList(Transaction transaction, ref int TotalCount, SearchModel<BANKACCOUNTVERIFYExtendModel> searchModel)
        {

            // Returns regions as roots, each holding service areas, then general shop names, then
            // shops, with amounts summed at each level by GetBANKACCOUNTVERIFYNodeModel.
            List<NestingModel<BANKACCOUNTVERIFYExtendModel>> relist = new List<NestingModel<BANKACCOUNTVERIFYExtendModel>>();
            // These assignments change the caller's searchModel so that one page holds every
            // filtered row. The grouping would otherwise see only part of the data, and TotalCount
            // becomes the full filtered count.
            searchModel.PageIndex = 1;
            searchModel.PageSize = int.MaxValue;
            List<BANKACCOUNTVERIFYExtendModel> modelList = GetBANKACCOUNTVERIFYList(transaction, ref TotalCount, searchModel);
            // Distinct keeps first-appearance order, so regions follow the ordering applied in
            // GetBANKACCOUNTVERIFYList. A null region ID forms a group of its own.
            List<int?> spRegionTypeIdList = modelList.Select(p => p.SPREGIONTYPE_ID).Distinct().ToList();
            foreach (int? spRegionType in spRegionTypeIdList)
            {
                List<BANKACCOUNTVERIFYExtendModel> list1 = modelList.Where(p => p.SPREGIONTYPE_ID == spRegionType).ToList();
                if (list1 != null && list1.Count > 0)
                {
                    // Depth 1 copies only region fields and sums every row of the region.
                    NestingModel<BANKACCOUNTVERIFYExtendModel> node1 = GetBANKACCOUNTVERIFYNodeModel(list1, 1);

                    List<int?> serverPartIdList = list1.Select(p => p.SERVERPART_ID).Distinct().ToList();
                    // The service area number restarts at 1 within each region, so the index text
                    // is unique only inside one region. Region nodes themselves get no index.
                    int serverPartIndex = 1;
                    foreach (int? serverPartId in serverPartIdList)
                    {
                        List<BANKACCOUNTVERIFYExtendModel> list2 = list1.Where(p => p.SERVERPART_ID == serverPartId).ToList();
                        if (list2 != null && list2.Count > 0)
                        {
                            NestingModel<BANKACCOUNTVERIFYExtendModel> node2 = GetBANKACCOUNTVERIFYNodeModel(list2, 2);
                            node2.node.BANKACCOUNTVERIFY_INDEX = serverPartIndex.ToString();

                            // Strings are compared with ==, so null names group together and
                            // differ from "".
                            List<string> generalShopNameList = list2.Select(p => p.GENERALSHOP_NAME).Distinct().ToList();
                            int generalShopNameIndex = 1;
                            foreach (string generalShopName in generalShopNameList)
                            {
                                List<BANKACCOUNTVERIFYExtendModel> list3 = list2.Where(p => p.GENERALSHOP_NAME == generalShopName).ToList();
                                if (list3 != null && list3.Count > 0)
                                {
                                    NestingModel<BANKACCOUNTVERIFYExtendModel> node3 = GetBANKACCOUNTVERIFYNodeModel(list3, 3);
                                    // For example, the second service area's third general shop
                                    // name gives "2.3".
                                    string node3Index = serverPartIndex.ToString() + "." + generalShopNameIndex.ToString();
                                    node3.node.BANKACCOUNTVERIFY_INDEX = node3Index;

                                    List<int?> serverShopIdList = list3.Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList();
                                    if (serverShopIdList != null && serverShopIdList.Count > 0)
                                    {
                                        int serverShopIndex = 1;
                                        foreach (int? serverShopId in serverShopIdList)
                                        {
                                            List<BANKACCOUNTVERIFYExtendModel> list4 = list2.Where(p => p.SERVERPARTSHOP_ID == serverShopId).ToList();
                                            NestingModel<BANKACCOUNTVERIFYExtendModel> node4 = GetBANKACCOUNTVERIFYNodeModel(list4, 4);
                                            // Post-increment makes the first shop "2.3.1", the
                                            // next "2.3.2", and so on.
                                            node4.node.BANKACCOUNTVERIFY_INDEX = node3Index + "." + serverShopIndex++;
                                            // Leaf shops get null children instead of an empty
                                            // list, which marks them as the last level.
                                            node4.children = null;
                                            node3.children.Add(node4);
                                        }
                                    }

                                    node2.children.Add(node3);
                                    // The counter advances only when a node was added, so the
                                    // numbering has no gaps.
                                    generalShopNameIndex++;
                                }
                            }

                            node1.children.Add(node2);
                            serverPartIndex++;
                        }
                    }

                    relist.Add(node1);
                }
            }

            return relist;
        }

        /// <summary>
        /// 获取对账营收统计-按天-树列表
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="searchModel">搜索数据</param>
        /// <returns>对账营收统计明细</returns>
        public static List<NestingModel<MobilePayRoyaltyModel>> GetBANKACCOUNTVERIFYDateTreeList(Transaction transaction, SearchModel<BANKACCOUNTVERIFYExtendModel> searchModel)
        {
            // Same four-level grouping and numbering as GetBANKACCOUNTVERIFYTreeList, but the
            // nodes are MobilePayRoyaltyModel values built by GetBankAccountVerifyToPayModel.
            List<NestingModel<MobilePayRoyaltyModel>> relist = new List<NestingModel<MobilePayRoyaltyModel>>();
            // An empty list is returned unless both dates are set and the start is not after the
            // end, so this method never runs an unbounded query.
            if (searchModel == null || searchModel.SearchParameter == null || searchModel.SearchParameter.StartDATE == null ||
                searchModel.SearchParameter.EndDATE == null || searchModel.SearchParameter.StartDATE.Value > searchModel.SearchParameter.EndDATE.Value)
            {
                return relist;
            }
            // This overrides the caller's paging so that grouping sees every row. The total count
            // is not passed back.
            searchModel.PageIndex = 1;
            searchModel.PageSize = int.MaxValue;
            int count = 0;
            List<BANKACCOUNTVERIFYExtendModel> modelList = GetBANKACCOUNTVERIFYList(transaction, ref count, searchModel);
            List<int?> spRegionTypeIdList = modelList.Select(p => p.SPREGIONTYPE_ID).Distinct().ToList();
            foreach (int? spRegionType in spRegionTypeIdList)
            {
                List<BANKACCOUNTVERIFYExtendModel> list1 = modelList.Where(p => p.SPREGIONTYPE_ID == spRegionType).ToList();
                if (list1 != null && list1.Count > 0)
                {
                    NestingModel<MobilePayRoyaltyModel> node1 = GetBankAccountVerifyToPayModel(list1, 1, true);//将BANKACCOUNTVERIFYExtendModel替换为MobilePayRoyaltyModel
                    List<int?> serverPartIdList = list1.Select(p => p.SERVERPART_ID).Distinct().ToList();
                    int serverPartIndex = 1;
                    foreach (int? serverPartId in serverPartIdList)
                    {
                        List<BANKACCOUNTVERIFYExtendModel> list2 = list1.Where(p => p.SERVERPART_ID == serverPartId).ToList();
                        if (list2 != null && list2.Count > 0)
                        {
                            NestingModel<MobilePayRoyaltyModel> node2 = GetBankAccountVerifyToPayModel(list2, 2, true);
                            // The position text goes into the payment model's index property
                            // rather than BANKACCOUNTVERIFY_INDEX.
                            node2.node.index = serverPartIndex.ToString();

                            List<string> generalShopNameList = list2.Select(p => p.GENERALSHOP_NAME).Distinct().ToList();
                            int generalShopNameIndex = 1;
                            foreach (string generalShopName in generalShopNameList)
                            {
                                List<BANKACCOUNTVERIFYExtendModel> list3 = list2.Where(p => p.GENERALSHOP_NAME == generalShopName).ToList();
                                if (list3 != null && list3.Count > 0)
                                {
                                    NestingModel<MobilePayRoyaltyModel> node3 = GetBankAccountVerifyToPayModel(list3, 3, true);
                                    string node3Index = serverPartIndex.ToString() + "." + generalShopNameIndex.ToString();
                                    node3.node.index = node3Index;

                                    List<int?> serverShopIdList = list3.Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList();
                                    if (serverShopIdList != null && serverShopIdList.Count > 0)
                                    {
                                        int serverShopIndex = 1;
                                        foreach (int? serverShopId in serverShopIdList)
                                        {
                                            List<BANKACCOUNTVERIFYExtendModel> list4 = list2.Where(p => p.SERVERPARTSHOP_ID == serverShopId).ToList();
                                            NestingModel<MobilePayRoyaltyModel> node4 = GetBankAccountVerifyToPayModel(list4, 4, true);
                                            // For example, the first shop under "1.2" becomes
                                            // "1.2.1".
                                            node4.node.index = node3Index + "." + serverShopIndex++;
                                            node4.children = null;
                                            node3.children.Add(node4);
                                        }
                                    }

                                    node2.children.Add(node3);
                                    generalShopNameIndex++;
                                }
                            }

                            node1.children.Add(node2);
                            serverPartIndex++;
                        }
                    }

                    relist.Add(node1);
                }
            }

            return relist;
        }

        /// <summary>
        /// 获取对账营收统计-按基地-树列表
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="searchModel">搜索数据</param>
        /// <returns>对账营收统计明细</returns>
        public static List<NestingModel<MobilePayRoyaltyModel>> GetBANKACCOUNTVERIFYServerPartTreeList(Transaction transaction, SearchModel<BANKACCOUNTVERIFYExtendModel> searchModel)
        {
            // Same date-range guard as the date tree, but the region level is omitted. Service
            // areas are the roots, numbered from 1 across all regions.
            List<NestingModel<MobilePayRoyaltyModel>> relist = new List<NestingModel<MobilePayRoyaltyModel>>();
            if (searchModel == null || searchModel.SearchParameter == null || searchModel.SearchParameter.StartDATE == null ||
                searchModel.SearchParameter.EndDATE == null || searchModel.SearchParameter.StartDATE.Value > searchModel.SearchParameter.EndDATE.Value)
            {
                return relist;
            }
            searchModel.PageIndex = 1;
            searchModel.PageSize = int.MaxValue;
            int count = 0;
            List<BANKACCOUNTVERIFYExtendModel> modelList = GetBANKACCOUNTVERIFYList(transaction, ref count, searchModel);
            // Service areas are taken in first-appearance order from the sorted list, so numbering
            // follows the region and service area index order.
            List<int?> serverPartIdList = modelList.Select(p => p.SERVERPART_ID).Distinct().ToList();
            int serverPartIndex = 1;
            foreach (int? serverPartId in serverPartIdList)
            {
                List<BANKACCOUNTVERIFYExtendModel> list2 = modelList.Where(p => p.SERVERPART_ID == serverPartId).ToList();
                if (list2 != null && list2.Count > 0)
                {
                    NestingModel<MobilePayRoyaltyModel> node2 = GetBankAccountVerifyToPayModel(list2, 2, true);
                    // With no region level above it, this number is unique across the whole
                    // result.
                    node2.node.index = serverPartIndex.ToString();

                    List<string> generalShopNameList = list2.Select(p => p.GENERALSHOP_NAME).Distinct().ToList();
                    int generalShopNameIndex = 1;
                    foreach (string generalShopName in generalShopNameList)
                    {
                        List<BANKACCOUNTVERIFYExtendModel> list3 = list2.Where(p => p.GENERALSHOP_NAME == generalShopName).ToList();
                        if (list3 != null && list3.Count > 0)
                        {
                            NestingModel<MobilePayRoyaltyModel> node3 = GetBankAccountVerifyToPayModel(list3, 3, true);
                            string node3Index = serverPartIndex.ToString() + "." + generalShopNameIndex.ToString();
                            node3.node.index = node3Index;

                            List<int?> serverShopIdList = list3.Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList();
                            if (serverShopIdList != null && serverShopIdList.Count > 0)
                            {
                                int serverShopIndex = 1;
                                foreach (int? serverShopId in serverShopIdList)
                                {
                                    List<BANKACCOUNTVERIFYExtendModel> list4 = list2.Where(p => p.SERVERPARTSHOP_ID == serverShopId).ToList();
                                    NestingModel<MobilePayRoyaltyModel> node4 = GetBankAccountVerifyToPayModel(list4, 4, true);
                                    node4.node.index = node3Index + "." + serverShopIndex++;
                                    // Shops are leaves and get null children.
                                    node4.children = null;
                                    node3.children.Add(node4);
                                }
                            }

                            node2.children.Add(node3);
                            generalShopNameIndex++;
                        }
                    }

                    relist.Add(node2);
                    serverPartIndex++;
                }
            }

            return relist;
        }

        /// <summary>
        /// 转换为对账营收统计节点模型
        /// </summary>
        /// <param name="modelList">小台车对账营收统计数据</param>
        /// <param name="nodeDepth">树节点类型</param>
        /// <returns>树对象</returns>
        private static NestingModel<BANKACCOUNTVERIFYExtendModel> GetBANKACCOUNTVERIFYNodeModel(List<BANKACCOUNTVERIFYExtendModel> modelList, short nodeDepth = 1)
        {
            // The node starts with an empty children list so the tree builders can add to it
            // directly. With a null or empty list, node.node stays unset.
            NestingModel<BANKACCOUNTVERIFYExtendModel> node = new NestingModel<BANKACCOUNTVERIFYExtendModel>();
            node.children = new List<NestingModel<BANKACCOUNTVERIFYExtendModel>>();
            if (modelList != null && modelList.Count > 0)
            {
                // All rows in the list share the grouping keys for this depth, so the first row
                // stands for them. SHOW_WARNING and the state are also taken only from this first
                // row.
                BANKACCOUNTVERIFYExtendModel item = modelList.FirstOrDefault();
                node.node = new BANKACCOUNTVERIFYExtendModel();
                node.node.SPREGIONTYPE_ID = item.SPREGIONTYPE_ID;
                node.node.SPREGIONTYPE_NAME = item.SPREGIONTYPE_NAME;
                // Each deeper level adds the fields of its own grouping key on top of those of the
                // levels above.
                if (nodeDepth >= 2)
                {
                    node.node.SERVERPART_ID = item.SERVERPART_ID;
                    node.node.SERVERPART_CODE = item.SERVERPART_CODE;
                    node.node.SERVERPART_NAME = item.SERVERPART_NAME;
                }
                if (nodeDepth >= 3)
                {
                    node.node.BUSINESSPROJECT_ID = item.BUSINESSPROJECT_ID;
                    node.node.GENERALSHOP_NAME = item.GENERALSHOP_NAME;
                    node.node.BUSINESS_UNIT = item.BUSINESS_UNIT;
                }
                if (nodeDepth >= 4)
                {
                    node.node.SERVERPARTSHOP_ID = item.SERVERPARTSHOP_ID;
                    node.node.SERVERPARTSHOP_CODE = item.SERVERPARTSHOP_CODE;
                    node.node.SERVERPARTSHOP_NAME = item.SERVERPARTSHOP_NAME;
                }
                node.node.SHOW_WARNING = item.SHOW_WARNING;
                // Depth is the level passed by the builder: 1 region, 2 service area, 3 general
                // shop name, 4 shop.
                node.node.NODEDEPTH = nodeDepth;
                node.node.BANKACCOUNTVERIFY_STATE = item.BANKACCOUNTVERIFY_STATE;
                
                // Counts business projects once each, however many daily rows a project has.
                node.node.PROJECT_COUNT = modelList.Distinct(p => p.BUSINESSPROJECT_ID).Count();
                // The money totals add every row, since each row is its own daily amount.
                node.node.MOBILEPAY_PRICE = modelList.Sum(o => o.MOBILEPAY_PRICE);
                node.node.TICKET_PRICE = modelList.Sum(o => o.TICKET_PRICE);
                node.node.ACCOUNT_PRICE = modelList.Sum(o => o.ACCOUNT_PRICE);
                node.node.ROYALTY_PRICE = modelList.Sum(o => o.ROYALTY_PRICE);
                node.node.SUBROYALTY_PRICE = modelList.Sum(o => o.SUBROYALTY_PRICE);
                node.node.TICKET_FEE = modelList.Sum(o => o.TICKET_FEE);
                // Shop-level nodes leave the project royalty and the difference unset.
                if (nodeDepth < 4)
                {
                    // A project's royalty repeats on each of its rows, so (project, price) pairs
                    // are made distinct by anonymous-type value equality before summing. For
                    // example, project 7 at 100 on three rows plus project 8 at 50 on two rows
                    // gives 150.
                    node.node.ROYALTYPROJECT_PRICE = modelList.Select(p => new { p.BUSINESSPROJECT_ID, p.ROYALTYPROJECT_PRICE }).Distinct().Sum(o => o.ROYALTYPROJECT_PRICE);
                    // The difference is the row-summed royalty minus the de-duplicated project
                    // royalty.
                    node.node.ROYALTY_DIFFPRICE = node.node.ROYALTY_PRICE - node.node.ROYALTYPROJECT_PRICE;
                }

            }

            return node;
        }

        /// <summary>
        /// Mirrors GetBANKACCOUNTVERIFYNodeModel field for field, but fills a MobilePayRoyaltyModel
        /// with its own property names.
        /// </summary>
        private static NestingModel<MobilePayRoyaltyModel> GetBankAccountVerifyToPayModel(List<BANKACCOUNTVERIFYExtendModel> modelList, short nodeDepth = 1, bool isGroupDate = true)
        {
            NestingModel<MobilePayRoyaltyModel> node = new NestingModel<MobilePayRoyaltyModel>();
            node.children = new List<NestingModel<MobilePayRoyaltyModel>>();
            if (modelList != null && modelList.Count > 0)
            {
                BANKACCOUNTVERIFYExtendModel item = modelList.FirstOrDefault();
                node.node = new MobilePayRoyaltyModel();
                if(isGroupDate && nodeDepth == 0)
                {
                    node.node.Statistics_Date = HZQR.Common.Common.Common.TranslateDateTime(item.STATISTICS_DATE);
                }
                // Region fields are set at every depth above zero.
                if (nodeDepth > 0)
                {
                    node.node.SPRegionType_ID = item.SPREGIONTYPE_ID;
                    node.node.SPRegionType_Name = item.SPREGIONTYPE_NAME;
                }
                if (nodeDepth >= 2)
                {
                    node.node.Serverpart_ID = item.SERVERPART_ID;
                    node.node.Serverpart_Code = item.SERVERPART_CODE;
                    node.node.Serverpart_Name = item.SERVERPART_NAME;
                }
                if (nodeDepth >= 3)
                {
                    node.node.BusinessProject_ID = item.BUSINESSPROJECT_ID;
                    // At depth 3 ServerpartShop_Name holds the general shop name. At depth 4 the
                    // next branch replaces it with the shop's own name.
                    node.node.ServerpartShop_Name = item.GENERALSHOP_NAME;
                    node.node.Business_Unit = item.BUSINESS_UNIT;
                }
                if (nodeDepth >= 4)
                {
                    node.node.ServerpartShop_ID = item.SERVERPARTSHOP_ID;
                    node.node.ServerpartShop_Code = item.SERVERPARTSHOP_CODE;
                    node.node.ServerpartShop_Name = item.SERVERPARTSHOP_NAME;
                }
                // Only a stored value of 1 becomes true. Null and every other value become false.
                node.node.Show_Warning = item.SHOW_WARNING == 1 ? true : false;

                node.node.Project_Count = modelList.Distinct(p => p.BUSINESSPROJECT_ID).Count();
                node.node.MobilePay_Price = modelList.Sum(o => o.MOBILEPAY_PRICE);
                node.node.Ticket_Price = modelList.Sum(o => o.TICKET_PRICE);
                node.node.Account_Price = modelList.Sum(o => o.ACCOUNT_PRICE);
                node.node.Royalty_Price = modelList.Sum(o => o.ROYALTY_PRICE);
                node.node.SubRoyalty_Price = modelList.Sum(o => o.SUBROYALTY_PRICE);
                node.node.Ticket_Fee = modelList.Sum(o => o.TICKET_FEE);
                if (nodeDepth < 4)
                {
                    // Same de-duplication of project royalty by (project, price) pairs as in the
                    // extend-model version.
                    node.node.RoyaltyProject_Price = modelList.Select(p => new { p.BUSINESSPROJECT_ID, p.ROYALTYPROJECT_PRICE }).Distinct().Sum(o => o.ROYALTYPROJECT_PRICE);
                    node.node.Royalty_DiffPrice = node.node.Royalty_Price - node.node.RoyaltyProject_Price;
                }

            }

            return node;
        }

        /// <summary>
        /// Copies one already aggregated SQL row into a childless node and tags it with levelType.
        /// No sums are computed here.
        /// </summary>
        private static NestingModel<MobilePayRoyaltyModel> MapBankAccountVerifyToPayModel(BANKACCOUNTVERIFYModel model, string levelType)
        {
            NestingModel<MobilePayRoyaltyModel> node = new NestingModel<MobilePayRoyaltyModel>();
            if (model != null)
            {
                node.node = new MobilePayRoyaltyModel();
                node.node.LevelType = levelType;
                node.node.Statistics_Date = model.STATISTICS_DATE;
                node.node.SPRegionType_ID = model.SPREGIONTYPE_ID;
                node.node.SPRegionType_Name = model.SPREGIONTYPE_NAME;
                node.node.Serverpart_ID = model.SERVERPART_ID;
                node.node.Serverpart_Code = model.SERVERPART_CODE;
                node.node.Serverpart_Name = model.SERVERPART_NAME;
                node.node.BusinessProject_ID = model.BUSINESSPROJECT_ID;
                node.node.ServerpartShop_Name = model.GENERALSHOP_NAME;
                node.node.Business_Unit = model.BUSINESS_UNIT;
                node.node.ServerpartShop_ID = model.SERVERPARTSHOP_ID;
                node.node.ServerpartShop_Code = model.SERVERPARTSHOP_CODE;
                node.node.ServerpartShop_Name = model.SERVERPARTSHOP_NAME;
                node.node.Show_Warning = model.SHOW_WARNING == 1 ? true : false;
                // Project_Count is read through .Value, which throws InvalidOperationException
                // when PROJECT_COUNT is null.
                node.node.Project_Count = model.PROJECT_COUNT.Value;
                node.node.MobilePay_Price = model.MOBILEPAY_PRICE;
                node.node.Ticket_Price = model.TICKET_PRICE;
                node.node.Account_Price = model.ACCOUNT_PRICE;
                node.node.Royalty_Price = model.ROYALTY_PRICE;
                node.node.SubRoyalty_Price = model.SUBROYALTY_PRICE;
                node.node.Ticket_Fee = model.TICKET_FEE;
                
                node.node.RoyaltyProject_Price = model.ROYALTYPROJECT_PRICE;
                // The difference is computed here from the two mapped totals, because the
                // aggregate query does not select ROYALTY_DIFFPRICE.
                node.node.Royalty_DiffPrice = node.node.Royalty_Price - node.node.RoyaltyProject_Price;
            }

            return node;
        }

        /// <summary>
        /// 删除经营单元对应的小台车对账营收统计
        /// </summary>
        /// <param name="transaction">上下文事务</param>
        /// <param name="serverPartIds">服务区ID，多个用逗号隔开</param>
        /// <param name="serverShopIds">门店ID，多个用逗号隔开</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>删除成功 返回 true；失败 返回 false</returns>
        public static bool DeleteBANKACCOUNTVERIFY(Transaction transaction, string serverPartIds, string serverShopIds, string startDate, string endDate)
        {
            // Stays false unless the DELETE reports at least one removed row.
            bool relFlag = false;

            // The delete is refused only when all four arguments are empty. Any one of them being
            // set lets it go ahead.
            if (string.IsNullOrEmpty(serverPartIds) && string.IsNullOrEmpty(serverShopIds) && string.IsNullOrEmpty(startDate) && string.IsNullOrEmpty(endDate))
            {
                return false;
            }
            // The date range is always applied. Convert.ToDateTime throws FormatException on
            // unparseable text and gives DateTime.MinValue for null. Here the dates are quoted as
            // string literals.
            string where = $" WHERE STATISTICS_DATE>='{Convert.ToDateTime(startDate).ToString("yyyyMMdd")}' AND STATISTICS_DATE<='{Convert.ToDateTime(endDate).ToString("yyyyMMdd")}'";
            // ID lists pass through FilterIdList before being placed in the IN clause.
            if (!string.IsNullOrEmpty(serverPartIds))
            {
                where += $" AND SERVERPART_ID in ({FilterIdList(serverPartIds)})";
            }
            if (!string.IsNullOrEmpty(serverShopIds))
            {
                where += $" AND SERVERPARTSHOP_ID in ({FilterIdList(serverShopIds)})";
            }
            string sql = $"DELETE FROM PLATFORM_DASHBOARD.T_BANKACCOUNTVERIFY {where}";

            // Deleting zero rows returns false, the same result as the guard above.
            if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(sql, null) > 0)
            {
                relFlag = true;
            }



            return relFlag;
        }

        /// <summary>
        /// 过滤ID列表，仅保留数字和逗号
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        /// <returns>过滤后的ID列表</returns>
        private static string FilterIdList(string ids)
        {
            // Null or empty input is returned as is, and the callers only call this after checking
            // for non-empty text.
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            // Keeps only ASCII digits and commas, in their original order. For example, " 12, 34 "
            // becomes "12,34".
            return new string(ids.Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }

        /// <summary>
        /// 转义 RowFilter 中 like 比较的文本值
        /// </summary>
        /// <param name="value">关键字</param>
        /// <returns>转义后的关键字</returns>
        private static string EscapeRowFilterLikeValue(string value)
        {
            // Null or empty input is returned unchanged, which the RowFilter concatenation then
            // treats as an empty string.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // The builder starts at the input length, since the output is at least that long.
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // In DataView LIKE, * and % are wildcards, and wrapping a character in brackets
                // makes it literal. Brackets themselves are bracketed the same way, so "50%"
                // becomes "50[%]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    // A single quote is doubled so it stays inside the quoted filter literal. For
                    // example, "O'Neil" becomes "O''Neil".
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

    }
}
