/*
 * Reads, saves, soft-deletes and rebuilds rows of PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT by
 * running hand-built SQL through business objects that all share the caller's Transaction. The
 * list query builds a SQL WHERE from the search model, then filters by keyword and sorts in memory
 * with a DataView. It then counts and pages the rows, maps each one through BindDataRowToModel and
 * fills in shop names from SERVERPARTSHOP. Saving either updates a row that already exists by id
 * or takes a new id from the sequence and inserts. CorrectShopCigarette totals tobacco sales per
 * shop and day, rewrites split rows whose cigarette amount differs, inserts rows for shop-days
 * that have none, and logs how many rows changed. Statistic dates are stored and compared as
 * eight-digit yyyyMMdd numbers.
 */
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI.WebControls;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no state: every member is static and takes its Transaction from the caller, so several
    /// calls can share one unit of work.
    /// </summary>
    public class REVENUEDAILYSPLITHelper
    {
        #region 营收损益拆分记录数据操作常规方法

        #region 获取营收损益拆分记录列表数据

        /// <summary>
        /// 获取营收损益拆分记录列表数据
        /// </summary>
        /// <param name="transaction">事务管理器</param>
        /// <param name="searchModel">查询条件对象</param>
        /// <returns></returns>
        public static List<REVENUEDAILYSPLITModel> GetREVENUEDAILYSPLITList(Transaction transaction,
            SearchModel<REVENUEDAILYSPLITModel> searchModel)
        {
            // The total count is computed but dropped; use the ref overload when paging needs it.
            int TotalCount = 0;
            return GetREVENUEDAILYSPLITList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取营收损益拆分记录列表数据
        /// </summary>
        /// <param name="transaction">事务管理器</param>
        /// <param name="TotalCount">总记录数</param>
        /// <param name="searchModel">查询条件对象</param>
        /// <returns></returns>
        public static List<REVENUEDAILYSPLITModel> GetREVENUEDAILYSPLITList(Transaction transaction,
            ref int TotalCount, SearchModel<REVENUEDAILYSPLITModel> searchModel)
        {
            // The result list stays empty, never null, when nothing matches or the requested page
            // has no rows.
            List<REVENUEDAILYSPLITModel> REVENUEDAILYSPLITModelList = new List<REVENUEDAILYSPLITModel>();
            string strWhere = "";
            string keywordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The named properties are kept out of the generic WHERE builder because the
                // clauses below handle the date range and the id lists by hand;
                // SERVERPARTSHOP_NAME is only filled in after the query.
                strWhere = OperationDataHelper<REVENUEDAILYSPLITModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,"", new string[] { "STATISTICS_DATE_Start", "STATISTICS_DATE_End"
                    , "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "SERVERPARTSHOP_NAME"
                });
                // WHERE is added only when the builder returned something, so each later clause
                // picks " WHERE " or " AND " by testing whether strWhere is still empty.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_Start.TryParseToString() != "")
                {
                    // The start text goes through DateTime.Parse and is compared as a yyyyMMdd
                    // number, so any time of day is dropped; text that is not a date throws here.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_End.TryParseToString() != "")
                {
                    // The end bound is inclusive on the same eight-digit number, so the whole end
                    // day is included.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // FilterIdList keeps only numeric entries, so an input of "12, '7',x" becomes
                    // "SERVERPART_ID IN (12,7)".
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + FilterIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    // Shop ids are split on commas and passed to the shared GetInString helper
                    // instead of through FilterIdList.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').ToList());
                }
            }
            // The CATERINGGROSSMARGIN instance is used only to run this SELECT inside the caller's
            // transaction.
            DataTable dtREVENUEDAILYSPLIT = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT" + strWhere, null);
            // keyWord.Key is a comma list of column names, and every listed column is matched
            // against the same Value.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // The value is escaped once, before the loop, so wildcard characters and quotes in
                // it match literally.
                string keywordValue = EscapeRowFilterLikeValue(searchModel.keyWord.Value);
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    string columnName = item.Trim();
                    // Blank names and names that are not result columns are skipped without an
                    // error; if none remain, no keyword filter is applied.
                    if (columnName == "" || !dtREVENUEDAILYSPLIT.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // The column name is bracketed with backslash and ] escaped, and the terms are
                    // OR-ed; for Key "REVENUEDAILYSPLIT_DESC,NOPE" and Value "a%" the filter is
                    // "[REVENUEDAILYSPLIT_DESC] like '%a[%]%'".
                    keywordWhere +=(keywordWhere==""?"":" or ")+ "[" + columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]" +" like '%"+ keywordValue + "%'";
                }
            }

            if (keywordWhere != "")
            {
                // The keyword filter runs in memory on rows already narrowed by the SQL WHERE.
                dtREVENUEDAILYSPLIT.DefaultView.RowFilter = keywordWhere;
            }
            // The sort order comes from the caller's SortStr and is applied together with the row
            // filter.
            dtREVENUEDAILYSPLIT.DefaultView.Sort = searchModel.SortStr;
            // ToTable fixes the filtered, sorted view as a new table, so the count and the paging
            // below see only matching rows, in order.
            dtREVENUEDAILYSPLIT = dtREVENUEDAILYSPLIT.DefaultView.ToTable();
            //获取总记录数
            TotalCount = dtREVENUEDAILYSPLIT.Rows.Count;
            // Paging happens after the count, so TotalCount covers all matching rows while the
            // table keeps only the requested page.
            dtREVENUEDAILYSPLIT = dtREVENUEDAILYSPLIT.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);

            if (dtREVENUEDAILYSPLIT.Rows.Count > 0)
            {
                // Only the shop ids on the current page are gathered, so one shop query serves the
                // whole page.
                var ServerpartShopIds = CommonHelper.JoinListFromDataTable(dtREVENUEDAILYSPLIT, PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPARTSHOP_ID), "");//门店Id查询
                // Shop rows are loaded once and then searched in memory for each split row.
                DataTable dtServerpartShop = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable("WHERE "
                    + HZQR.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", ServerpartShopIds), null);
                foreach (DataRow drRow in dtREVENUEDAILYSPLIT.Rows)
                {
                    REVENUEDAILYSPLITModel revenuedailysplitModel = new REVENUEDAILYSPLITModel();
                    BindDataRowToModel(drRow, revenuedailysplitModel);
                    // Rows without a shop id are still added, with SERVERPARTSHOP_NAME left unset.
                    if (revenuedailysplitModel.SERVERPARTSHOP_ID.HasValue)
                    {
                        // If the shop id is not found in the loaded shop table, the name stays
                        // unset rather than failing.
                        if (dtServerpartShop.Select("SERVERPARTSHOP_ID = " + revenuedailysplitModel.SERVERPARTSHOP_ID
                            .ToString()).Length > 0)
                        {
                            // The Select runs again to fetch the row, and the first match supplies
                            // SHOPNAME.
                            var drServerpartshop = dtServerpartShop.Select("SERVERPARTSHOP_ID = " + revenuedailysplitModel.SERVERPARTSHOP_ID
                            .ToString())[0];
                            revenuedailysplitModel.SERVERPARTSHOP_NAME = drServerpartshop["SHOPNAME"].ToString();
                        }
                    }
                    // Rows are added in the sorted page order set by the DataView.
                    REVENUEDAILYSPLITModelList.Add(revenuedailysplitModel);
                }
            }
            return REVENUEDAILYSPLITModelList;
        }

        #endregion

        #region 绑定datarow到Model数据模型上

        /// <summary>
        /// 将DataRow数据绑定到营收损益拆分记录数据模型上
        /// </summary>
        /// <param name="drREVENUEDAILYSPLIT">数据来源DataRow</param>
        /// <param name="revenuedailysplitModel">被绑定数据的营收损益拆分记录数据模型</param>
        public static void BindDataRowToModel(DataRow drREVENUEDAILYSPLIT
            , REVENUEDAILYSPLITModel revenuedailysplitModel)
        {
            // Each column is read by the model's property name, so the row must contain every
            // named column or the indexer throws; an empty string, which is what DBNull gives,
            // leaves the property at its default.
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_ID)].ToString() != "")
            {
                revenuedailysplitModel.REVENUEDAILYSPLIT_ID = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_ID)]
                        .TryParseToInt();
            }
            // STATISTICS_DATE is read as text and converted by TranslateDateTime, and
            // whitespace-only values are also skipped.
            if (!string.IsNullOrWhiteSpace(drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.STATISTICS_DATE)].ToString()))
            {
                revenuedailysplitModel.STATISTICS_DATE = drREVENUEDAILYSPLIT[
                    PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.STATISTICS_DATE)].ToString().TranslateDateTime();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.PROVINCE_ID)].ToString() != "")
            {
                revenuedailysplitModel.PROVINCE_ID = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.PROVINCE_ID)]
                        .TryParseToInt();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPART_ID)].ToString() != "")
            {
                revenuedailysplitModel.SERVERPART_ID = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPART_ID)]
                        .TryParseToInt();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPARTSHOP_ID)].ToString() != "")
            {
                revenuedailysplitModel.SERVERPARTSHOP_ID = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPARTSHOP_ID)]
                        .TryParseToInt();
            }
            // TOTAL_COUNT is parsed as a double, while TICKET_COUNT just below is parsed as an
            // int.
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TOTAL_COUNT)].ToString() != "")
            {
                revenuedailysplitModel.TOTAL_COUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TOTAL_COUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TICKET_COUNT)].ToString() != "")
            {
                revenuedailysplitModel.TICKET_COUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TICKET_COUNT)]
                        .TryParseToInt();
            }
            // The money columns from here down to TICKET_FEE each follow the same pattern: empty
            // is skipped, anything else goes through TryParseToDouble.
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TOTALOFF_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.TOTALOFF_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TOTALOFF_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUE_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.REVENUE_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUE_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.MOBILEPAY_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.MOBILEPAY_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.MOBILEPAY_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.CASHPAY_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.CASHPAY_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.CASHPAY_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.OTHERPAY_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.OTHERPAY_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.OTHERPAY_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.CIGARETTE_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.CIGARETTE_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.CIGARETTE_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.DIFFERENT_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.DIFFERENT_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.DIFFERENT_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.CORRECT_AMOUNT)].ToString() != "")
            {
                revenuedailysplitModel.CORRECT_AMOUNT = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.CORRECT_AMOUNT)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.ROYALTY_PRICE)].ToString() != "")
            {
                revenuedailysplitModel.ROYALTY_PRICE = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.ROYALTY_PRICE)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SUBROYALTY_PRICE)].ToString() != "")
            {
                revenuedailysplitModel.SUBROYALTY_PRICE = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SUBROYALTY_PRICE)]
                        .TryParseToDouble();
            }
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TICKET_FEE)].ToString() != "")
            {
                revenuedailysplitModel.TICKET_FEE = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.TICKET_FEE)]
                        .TryParseToDouble();
            }

            // The state is read as a short; DeleteREVENUEDAILYSPLIT sets it to 0, and
            // CorrectShopCigarette reads only rows where it is 1.
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_STATE)].ToString() != "")
            {
                revenuedailysplitModel.REVENUEDAILYSPLIT_STATE = drREVENUEDAILYSPLIT[
                        PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_STATE)]
                        .TryParseToShort();
            }
            // RECORD_DATE is parsed straight from the cell value, unlike STATISTICS_DATE, which
            // goes through its string form.
            if (drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.RECORD_DATE)].ToString() != "")
            {
                revenuedailysplitModel.RECORD_DATE = drREVENUEDAILYSPLIT[
                    PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.RECORD_DATE)]
                    .TryParseToDateTime();
            }
            // The description is always assigned, so a null cell becomes an empty string rather
            // than null.
            revenuedailysplitModel.REVENUEDAILYSPLIT_DESC = drREVENUEDAILYSPLIT[PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_DESC)].ToString();
        }

        #endregion

        #region 根据营收损益拆分记录Id获取营收损益拆分记录详情数据

        /// <summary>
        /// 根据营收损益拆分记录Id获取营收损益拆分记录详情数据
        /// </summary>
        /// <param name="REVENUEDAILYSPLITId">营收损益拆分记录Id</param>
        /// <returns></returns>
        public static REVENUEDAILYSPLITModel GetREVENUEDAILYSPLITDetail(
            Transaction transaction, int REVENUEDAILYSPLITId)
        {
            // When no row has this id, a blank model is returned instead of null, so callers
            // should check REVENUEDAILYSPLIT_ID.
            REVENUEDAILYSPLITModel revenuedailysplitModel = new REVENUEDAILYSPLITModel();
            // The id is an int and is formatted as digits straight into the clause.
            string strWhere = "WHERE " + PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_ID) + " = " + REVENUEDAILYSPLITId.ToString();
            DataTable dtREVENUEDAILYSPLIT = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT " + strWhere, null);
            if (dtREVENUEDAILYSPLIT.Rows.Count > 0)
            {
                // Only the first matching row is bound.
                BindDataRowToModel(dtREVENUEDAILYSPLIT.Rows[0], revenuedailysplitModel);
                if (revenuedailysplitModel.SERVERPARTSHOP_ID.HasValue)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP serverpartshopBLL = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction);
                    // Select reports whether the shop was found, and the name is copied only when
                    // it was.
                    if (serverpartshopBLL.Select(revenuedailysplitModel.SERVERPARTSHOP_ID))
                    {
                        revenuedailysplitModel.SERVERPARTSHOP_NAME = serverpartshopBLL.SHOPNAME;
                    }
                }
            }
            return revenuedailysplitModel;
        }
        #endregion

        #region 保存面商营收损益拆分记录

        /// <summary>
        /// 保存营收损益拆分记录
        /// </summary>
        /// <param name="revenuedailysplitModel"></param>
        /// <returns></returns>
        public static bool SynchroREVENUEDAILYSPLIT(Transaction transaction, REVENUEDAILYSPLITModel revenuedailysplitModel)
        {
            // The method returns true whenever it reaches the end; the number of rows the final
            // statement affects is not checked.
            bool bResult = true;
            string strSQL;

            // These search and display properties are passed to the SQL builder as a separate list
            // from the column overrides in AddPropertyDict.
            List<string> RestPropertyNameList = new List<string>();
            Dictionary<string, string> AddPropertyDict = new Dictionary<string, string>();

            string TableName = "PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT";
            string KeyName = PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_ID);
            // The sequence name is used directly for a new id below and is also handed to the SQL
            // builder.
            string Sequence = "SEQ_REVENUEDAILYSPLIT";

            CATERINGGROSSMARGIN REVENUEDAILYSPLITBLL = new CATERINGGROSSMARGIN(transaction);

            RestPropertyNameList.Add(PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.STATISTICS_DATE_Start));
            RestPropertyNameList.Add(PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.STATISTICS_DATE_End));
            RestPropertyNameList.Add(PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPART_IDS));
            RestPropertyNameList.Add(PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPARTSHOP_IDS));
            RestPropertyNameList.Add(PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.SERVERPARTSHOP_NAME));

            // STATISTICS_DATE is overridden with its eight-digit yyyyMMdd form, the same number
            // the list query compares against; text that is not a date throws in DateTime.Parse.
            if (!string.IsNullOrWhiteSpace(revenuedailysplitModel.STATISTICS_DATE))
            {
                AddPropertyDict.Add(PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.STATISTICS_DATE), DateTime.Parse( revenuedailysplitModel.STATISTICS_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                // A blank date is written as the literal NULL, not as an empty string.
                AddPropertyDict.Add(PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.STATISTICS_DATE), "NULL");
            }
            // An id on the model means update; the row must already exist, or nothing is written.
            if (revenuedailysplitModel.REVENUEDAILYSPLIT_ID.HasValue)
            {
                string whereSQL = " WHERE " + PropertyName<REVENUEDAILYSPLITModel>.GetName(p => p.REVENUEDAILYSPLIT_ID) + " = " + revenuedailysplitModel.REVENUEDAILYSPLIT_ID.ToString();
                if (REVENUEDAILYSPLITBLL.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT" + whereSQL, null).Rows.Count > 0)
                {
                    strSQL = OperationDataHelper<REVENUEDAILYSPLITModel>.GetTableExcuteSQL(
                               revenuedailysplitModel, (int)OperationType.Update, TableName, KeyName, Sequence,
                               AddPropertyDict, RestPropertyNameList, whereSQL);
                }
                else
                {
                    // A missing row makes the method return false without inserting, so an unknown
                    // id never creates a record.
                    return false;
                }
            }
            else
            {
                // A new id is drawn from the sequence before the INSERT is built and written back
                // to the model, so the caller can read it after the call.
                DataTable dtID = REVENUEDAILYSPLITBLL.ExecuteDataTable("SELECT " + Sequence + ".NEXTVAL FROM DUAL", null);
                revenuedailysplitModel.REVENUEDAILYSPLIT_ID = dtID.Rows[0][0].TryParseToInt();
                strSQL = OperationDataHelper<REVENUEDAILYSPLITModel>.GetTableExcuteSQL(
                              revenuedailysplitModel, (int)OperationType.Add, TableName, KeyName, Sequence,
                              AddPropertyDict, RestPropertyNameList, "");
            }
            // Runs the generated UPDATE or INSERT inside the caller's transaction.
            REVENUEDAILYSPLITBLL.ExecuteNonQuery(strSQL, null);

            return bResult;
        }
        #endregion

        #region 删除营收损益拆分记录

        /// <summary>
        /// 删除营收损益拆分记录
        /// </summary>
        /// <param name="REVENUEDAILYSPLITId"></param>
        /// <returns></returns>
        public static bool DeleteREVENUEDAILYSPLIT(Transaction transaction, int? REVENUEDAILYSPLITId)
        {
            // Deleting is a soft delete: the row stays and only its state becomes 0.
            bool bResult = false;
            // A null id returns false without touching the database.
            if (REVENUEDAILYSPLITId != null)
            {
                // The result is true only when at least one row was updated, so an unknown id
                // returns false.
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery("UPDATE PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT " +
                    "SET REVENUEDAILYSPLIT_STATE = 0 WHERE REVENUEDAILYSPLIT_ID = " + REVENUEDAILYSPLITId, null) > 0)
                {
                    bResult = true;
                }
            }
            return bResult;
        }
        #endregion

        /// <summary>
        /// 重新生成门店点位香烟数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartShopId"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        public static void CorrectShopCigarette(Transaction transaction, string ServerpartShopId, string StartDate,
            string EndDate, string UserName)
        {
            // Counts the rows changed by updates and inserts together, for the log line at the
            // end.
            int iChange = 0;
            // Shop ids are cut down to numeric values once and reused in both queries.
            string shopIds = FilterIdList(ServerpartShopId);
            // Sales are joined from master, detail and shop on code pairs, counting only masters
            // with state above 0, and grouped per service part, shop, commodity type and day,
            // where the day is the first eight characters of SELLMASTER_DATE. The range runs from
            // the start day followed by 000000 to the end day followed by 240000, so every HHmmss
            // on the end day falls inside it.
            string strSQL = string.Format(@"SELECT 
                    C.SERVERPART_ID,C.SERVERPARTSHOP_ID,B.COMMODITY_TYPE,
                    SUBSTR(A.SELLMASTER_DATE,1,8) AS STATISTICS_DATE,
                    SUM(B.SELLDETAILS_AMOUNT) AS SELLDETAILS_AMOUNT
                FROM 
                    HIGHWAY_SELLDATA.T_YSSELLMASTER A,
                    HIGHWAY_SELLDATA.T_YSSELLDETAILS B,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                WHERE 
                    A.SELLMASTER_CODE = B.SELLMASTER_CODE AND 
                    A.SERVERPARTCODE = C.SERVERPART_CODE AND 
                    A.SHOPCODE = C.SHOPCODE AND A.SELLMASTER_STATE > 0 AND 
                    A.SELLMASTER_DATE BETWEEN {0}000000 AND {1}240000 AND 
                    C.SERVERPARTSHOP_ID IN ({2}) 
                GROUP BY 
                    C.SERVERPART_ID,C.SERVERPARTSHOP_ID,B.COMMODITY_TYPE,SUBSTR(A.SELLMASTER_DATE,1,8)"
                , DateTime.Parse(StartDate).ToString("yyyyMMdd"), DateTime.Parse(EndDate).ToString("yyyyMMdd"),
                  shopIds);
            // The sales query runs through the SELLDATA business object on the same transaction.
            DataTable dtSell = new SuperMap.RealEstate.ExchangeData.Business.SELLDATA(transaction).ExecuteDataTable(strSQL, null);
            // Nothing is updated or inserted when there are no sales at all, but the log is still
            // written.
            if (dtSell.Rows.Count > 0)
            {
                
                // Only commodity types whose name contains the tobacco character are kept. The
                // emptiness check above runs before this filter, so the update loop can still run
                // against an empty table.
                dtSell.DefaultView.RowFilter = "COMMODITY_TYPE like '%烟%'";
                dtSell = dtSell.DefaultView.ToTable();
                // The RAWMATERIALRANK instance runs every split-table read and write below.
                RAWMATERIALRANK cyrrBLL = new RAWMATERIALRANK(transaction);
                // Only active rows with state 1 in the date range for these shops are loaded. A
                // shop-day whose only row has state 0 therefore counts as missing and gets a new
                // row inserted.
                strSQL = string.Format(@"SELECT * FROM PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT 
                    WHERE REVENUEDAILYSPLIT_STATE = 1 AND STATISTICS_DATE BETWEEN {0} AND {1} AND SERVERPARTSHOP_ID IN ({2})"
                , DateTime.Parse(StartDate).ToString("yyyyMMdd"), DateTime.Parse(EndDate).ToString("yyyyMMdd")
                , shopIds);
                DataTable dtRevenueSplit = cyrrBLL.ExecuteDataTable(strSQL, null);
                #region 修改记录已存在的数据
                //修改记录已存在的数据
                foreach (DataRow item in dtRevenueSplit.Rows)
                {
                    // dtSell has one row per commodity type, so Compute adds up all tobacco types
                    // for that day and shop; types of 100 and 50 on one day give 150.
                    decimal _SELLDETAILS_AMOUNT = dtSell.Compute("sum(SELLDETAILS_AMOUNT)", "STATISTICS_DATE = " + item["STATISTICS_DATE"]?.ToString()
                        + " and SERVERPARTSHOP_ID = " + item["SERVERPARTSHOP_ID"]?.ToString()).TryParseToDecimal();
                    // A row is rewritten only when the stored amount differs from the recomputed
                    // total, so running the method again with no new sales changes nothing.
                    if (item["CIGARETTE_AMOUNT"].TryParseToDecimal() != _SELLDETAILS_AMOUNT)
                    {
                        string _REVENUEDAILYSPLIT_DESC = item["REVENUEDAILYSPLIT_DESC"].ToString();
                        // An audit line with the user, the current time and the old and new
                        // amounts is appended to the description, on a new line when there is
                        // earlier text.
                        _REVENUEDAILYSPLIT_DESC += (_REVENUEDAILYSPLIT_DESC == "" ? "" : "\r\n")
                            + UserName + "于" + DateTime.Now.ToString() + "重新生成香烟数据："
                            + item["CIGARETTE_AMOUNT"]?.ToString() + "变为" + _SELLDETAILS_AMOUNT.ToString();
                        //更新操作
                        strSQL = string.Format(@"UPDATE PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT 
                            SET RECORD_DATE = SYSDATE,
                                CIGARETTE_AMOUNT = {0},
                                REVENUEDAILYSPLIT_DESC = '{1}' 
                            WHERE REVENUEDAILYSPLIT_ID = ", _SELLDETAILS_AMOUNT
                            , _REVENUEDAILYSPLIT_DESC.Replace("'", "''")) + item["REVENUEDAILYSPLIT_ID"]?.ToString();
                        // Single quotes in the description were doubled above so it stays one SQL
                        // string literal, and the affected row count is added to iChange.
                        iChange += cyrrBLL.ExecuteNonQuery(strSQL, null);
                    }
                }
                #endregion

                #region 插入新数据

                // Picks the sales rows for shop-days that have no active split row, then groups by
                // part, shop and day to total the tobacco types; two types of 30 and 20 give one
                // insert of 50.
                var list = from m in dtSell.AsEnumerable()
                           where dtRevenueSplit.Select("STATISTICS_DATE = " + m["STATISTICS_DATE"]?.ToString()
                         + " and SERVERPARTSHOP_ID = " + m["SERVERPARTSHOP_ID"]?.ToString()).Length == 0
                           group m by new
                           {
                               // Grouping uses the boxed cell values; within one query result,
                               // equal ids and days compare as equal.
                               SERVERPART_ID = m["SERVERPART_ID"],
                               Serverpart_SHOP_ID = m["SERVERPARTSHOP_ID"],
                               STATISTICS_DATE = m["STATISTICS_DATE"]
                           } into m
                           select new
                           {
                               // Field<decimal?> needs the SUM column to come back as decimal, and
                               // null amounts are skipped in the total.
                               ServerpartId = m.Key.SERVERPART_ID,
                               ServerpartShopId = m.Key.Serverpart_SHOP_ID,
                               StatisticsDate = m.Key.STATISTICS_DATE,
                               CigaretteAmount = m.Sum(o => o.Field<decimal?>("SELLDETAILS_AMOUNT")),
                           };
                //新增营收天拆分数据
                foreach (var item in list)
                {
                    // The new id comes from the sequence inside the INSERT itself, PROVINCE_ID is
                    // written as NULL, state is 1 and RECORD_DATE is SYSDATE; the other amount
                    // columns are left out.
                    strSQL = string.Format(@"INSERT INTO PLATFORM_DASHBOARD.T_REVENUEDAILYSPLIT (
                            REVENUEDAILYSPLIT_ID,STATISTICS_DATE,PROVINCE_ID,SERVERPART_ID,
                            SERVERPARTSHOP_ID,CIGARETTE_AMOUNT,REVENUEDAILYSPLIT_STATE,RECORD_DATE) 
                        VALUES (PLATFORM_DASHBOARD.SEQ_REVENUEDAILYSPLIT.NEXTVAL,
                            {0},{1},{2},{3},{4},1,SYSDATE)", item.StatisticsDate, "NULL",
                              item.ServerpartId, item.ServerpartShopId, item.CigaretteAmount);
                    // Each insert adds its affected row count to iChange.
                    iChange += cyrrBLL.ExecuteNonQuery(strSQL, null);
                }
                #endregion
            }
            // The log is written on every call, to a file named with the current day, and records
            // the original shop id text and the total rows changed.
            LogUtil.WriteLog(null, "重新生成门店[" + ServerpartShopId + "]" + StartDate + "至" + EndDate
                + "营收拆分香烟数据，本次变更" + iChange + "条", DateTime.Now.ToString("yyyyMMdd") + "_CorrectShopCigarette");
        }

        /// <summary>
        /// 过滤逗号分隔的Id列表，只保留数字Id
        /// </summary>
        /// <param name="ids">逗号分隔的Id列表</param>
        /// <returns></returns>
        private static string FilterIdList(string ids)
        {
            // For example, "12, '7',x" gives "12,7", and null or an input with no numbers gives an
            // empty string.
            List<string> idList = new List<string>();
            foreach (string id in (ids ?? "").Split(','))
            {
                long parsedId;
                // Spaces and surrounding single quotes are removed before parsing, so quoted ids
                // are accepted; entries outside the range of a long are dropped.
                if (long.TryParse(id.Trim().Trim('\''), out parsedId))
                {
                    // Re-formatting the parsed number turns "007" into "7" and makes sure only
                    // digits and an optional minus sign reach the SQL.
                    idList.Add(parsedId.ToString());
                }
            }
            return string.Join(",", idList);
        }

        /// <summary>
        /// 转义RowFilter中LIKE匹配的文本值
        /// </summary>
        /// <param name="value">匹配文本</param>
        /// <returns></returns>
        private static string EscapeRowFilterLikeValue(string value)
        {
            // Null is treated as empty, giving an empty string and so a pattern that matches
            // everything.
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                // In DataView LIKE expressions, * and % are wildcards and brackets are special, so
                // each is wrapped in brackets to match literally; "50%" becomes "50[%]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    // A single quote is doubled so it stays inside the quoted LIKE literal; "it's"
                    // becomes "it''s".
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
