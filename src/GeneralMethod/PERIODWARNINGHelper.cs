/*
 * Reads period-warning rows from PLATFORM_DASHBOARD.T_PERIODWARNING and turns them into
 * PERIODWARNINGModel objects for list and detail views. The list path builds a SQL WHERE clause
 * from the search model and from the brand, merchant and shop name strings, and runs one query. It
 * then narrows the result in memory with a keyword row filter, sorts, counts and pages it. Each
 * row on the page goes through BindDataRowToModel, after which the list path computes
 * PERIOD_PROGRESS and GUARANTEED_PROGRESS from the bound values. The detail path looks up one row
 * by its ID and binds it the same way, without computing either progress value.
 */
using GARNETO.Common;
using GARNETO.Common.Common;
using AlsaRen.Common.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        /// <summary>
        /// 获取期限预警
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <param name="BusinessBrand"></param>
        /// <param name="MerchantName"></param>
        /// <param name="ShopName"></param>
        /// <returns></returns>
        public static List<PERIODWARNINGModel> GetPERIODWARNINGList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<PERIODWARNINGModel> searchModel, string BusinessBrand, string MerchantName, string ShopName)
        {
            // The total row count is required by the full overload but is not needed here, so it
            // goes into a local and is discarded.
            int TotalCount = 0;
            // Brand, merchant and shop names are passed straight through, so the same SQL filters
            // apply as when the caller asks for the count.
            return GetPERIODWARNINGList(transaction, ref TotalCount, searchModel, BusinessBrand, MerchantName, ShopName);
        }

        /// <summary>
        /// 获取期限预警
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <param name="BusinessBrand"></param>
        /// <param name="MerchantName"></param>
        /// <param name="ShopName"></param>
        /// <returns></returns>
        public static List<PERIODWARNINGModel> GetPERIODWARNINGList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<PERIODWARNINGModel> searchModel, string BusinessBrand = "", string MerchantName = "", string ShopName = "")
        {
            //实例化一个返回对象
            List<PERIODWARNINGModel> periodwarningList = new List<PERIODWARNINGModel>();
            //生成where语句
            string whereStr = "";
            // Kept apart from whereStr because it is not sent to the database: it becomes a
            // DataView RowFilter applied to the rows the query returns.
            string whereStr2 = "";
            //判断条件是否存在，不存在则添加where关键字
            if (searchModel.SearchParameter != null)
            {
                // The listed property names are exactly the ones the branches below turn into SQL
                // by hand, with IN lists, EXISTS subqueries or date conversion.
                whereStr = OperationDataHelper<PERIODWARNINGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[]
                        { "WARNING_TYPES","BUSINESSPROJECT_IDS", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "BUSINESS_STATES", "BUSINESS_TRADES", "MERCHANTS_IDS", "PROJECT_ENDDATE_Start", "PROJECT_ENDDATE_End", "SHOPROYALTY_IDS", "ENDDATE_Start", "ENDDATE_End" });
                // The prefix is added only when the generic builder produced something. From here
                // on, each branch tests whereStr for empty to choose between WHERE and AND.
                if (whereStr != "")
                {
                    whereStr = " WHERE " + whereStr;
                }

                // Each filter below is applied only when its parameter gives a non-empty string
                // through TryParseToString, so unset parameters add nothing.
                if (searchModel.SearchParameter.WARNING_TYPES.TryParseToString() != "")
                {
                    // GetNumberList keeps only the integer items, so "1, '2',x" becomes IN (1,2),
                    // and a list with no valid number becomes IN (NULL), which matches no rows.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "WARNING_TYPE IN (" + GetNumberList(searchModel.SearchParameter.WARNING_TYPES) + ")";
                }
                if (searchModel.SearchParameter.BUSINESSPROJECT_IDS.TryParseToString() != "")
                {
                    // Project IDs go through the shared GetInString helper after a plain comma
                    // split, not through GetNumberList.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + GARNETO.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", searchModel.SearchParameter.BUSINESSPROJECT_IDS.Split(',').ToList());
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                // A.SERVERPARTSHOP_ID holds a comma-separated list of shop IDs. Wrapping both
                // sides in commas makes the LIKE match whole IDs only: ',12,34,' matches '%,34,%'
                // but not '%,3,%'.
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S WHERE ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%' AND " + GARNETO.Common.Common.Common.GetInString("S.SERVERPARTSHOP_ID", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').ToList()) + ")";
                }
                if (searchModel.SearchParameter.BUSINESS_STATES.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "BUSINESS_STATE IN (" + GetNumberList(searchModel.SearchParameter.BUSINESS_STATES) + ")";
                }
                if (searchModel.SearchParameter.BUSINESS_TRADES.TryParseToString() != "")
                {
                    var trades = searchModel.SearchParameter.BUSINESS_TRADES;
                    // Only a single trade value is handed to GetSubType. Because trades is passed
                    // by ref, it may be rewritten before it is turned into the IN list.
                    // Multi-value lists are used as given.
                    if (trades.Split(',').Length == 1)
                    {
                        new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction).GetSubType(ref trades, trades, "", true, "2000", "", "", null);
                    }
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "BUSINESS_TRADE IN (" + GetNumberList(trades) + ")";
                }
                if (searchModel.SearchParameter.MERCHANTS_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + GARNETO.Common.Common.Common.GetInString("MERCHANTS_ID", searchModel.SearchParameter.MERCHANTS_IDS.Split(',').ToList());
                }
                if (searchModel.SearchParameter.PROJECT_ENDDATE_Start.TryParseToString() != "")
                {
                    // The start text is parsed with DateTime.Parse and emitted as an unquoted
                    // eight-digit yyyyMMdd number, so the column is compared numerically. Text
                    // that cannot be parsed throws a FormatException here instead of skipping the
                    // filter.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "PROJECT_ENDDATE >= " + DateTime.Parse(searchModel.SearchParameter.PROJECT_ENDDATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.PROJECT_ENDDATE_End.TryParseToString() != "")
                {
                    // This bound is inclusive. An end of the 5th of a month becomes <= yyyyMM05,
                    // so that whole day stays in range.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "PROJECT_ENDDATE <= " + DateTime.Parse(searchModel.SearchParameter.PROJECT_ENDDATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.SHOPROYALTY_IDS.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "SHOPROYALTY_ID IN (" + GetNumberList(searchModel.SearchParameter.SHOPROYALTY_IDS) + ")";
                }
                if (searchModel.SearchParameter.ENDDATE_Start.TryParseToString() != "")
                {
                    // Same yyyyMMdd conversion as the project dates, but applied to the ENDDATE
                    // column.
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "ENDDATE >= " + DateTime.Parse(searchModel.SearchParameter.ENDDATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.ENDDATE_End.TryParseToString() != "")
                {
                    whereStr += (whereStr == "" ? " WHERE " : " AND ") + "ENDDATE <= " + DateTime.Parse(searchModel.SearchParameter.ENDDATE_End).ToString("yyyyMMdd");
                }
            }

            // The three name filters are ORed with each other inside one EXISTS subquery, and that
            // subquery is ANDed with every other condition.
            if (!string.IsNullOrWhiteSpace(BusinessBrand) || !string.IsNullOrWhiteSpace(MerchantName) || !string.IsNullOrWhiteSpace(ShopName))
            {
                string _whereStr2 = "";
                if (!string.IsNullOrWhiteSpace(BusinessBrand))
                {
                    // Quotes are doubled before commas are replaced, so "A,B" becomes IN
                    // ('A','B'), and a name containing an apostrophe still ends up inside one
                    // quoted literal.
                    _whereStr2 += (_whereStr2 == "" ? "" : " OR ") + "S.BRAND_NAME IN ('" + BusinessBrand.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (!string.IsNullOrWhiteSpace(MerchantName))
                {
                    _whereStr2 += (_whereStr2 == "" ? "" : " OR ") + "S.SELLER_NAME IN ('" + MerchantName.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (!string.IsNullOrWhiteSpace(ShopName))
                {
                    _whereStr2 += (_whereStr2 == "" ? "" : " OR ") + "S.SHOPSHORTNAME IN ('" + ShopName.Replace("'", "''").Replace(",", "','") + "')";
                }
                // This uses the same whole-ID LIKE match against the comma list in
                // A.SERVERPARTSHOP_ID as the shop-ID filter. A warning row qualifies when any one
                // of its shops matches a name.
                whereStr += (whereStr == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP S WHERE (" + _whereStr2 + ") AND ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || S.SERVERPARTSHOP_ID || ',%')";
            }
            //获取预警数据
            DataTable dtPERIODWARNING = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PERIODWARNING A" + whereStr);
            //实例化关键字搜索表达式
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key) && !string.IsNullOrWhiteSpace(searchModel.keyWord.Value))
            {
                // Each comma-separated key is a column name and is inserted as is. The resulting
                // LIKE terms are ORed, so a row passes if any listed column contains the value.
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    // Single quotes are doubled because the value sits inside a DataColumn
                    // expression string literal.
                    whereStr2 += (whereStr2 == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value.Replace("'", "''") + "%'";
                }
            }
            //添加关键字搜索
            if (whereStr2 != "")
            {
                // The filter and the sort on DefaultView take effect only when ToTable copies the
                // view. This is why TotalCount is read after that copy and before paging.
                dtPERIODWARNING.DefaultView.RowFilter = whereStr2;
            }
            //排序
            dtPERIODWARNING.DefaultView.Sort = searchModel.SortStr;
            //获取记录数
            dtPERIODWARNING = dtPERIODWARNING.DefaultView.ToTable();
            // This counts every row that survives the SQL filter and the keyword filter, not just
            // the rows on the requested page. The paging call that follows then keeps only the
            // slice for PageSize and PageIndex.
            TotalCount = dtPERIODWARNING.Rows.Count;
            //分页
            dtPERIODWARNING = CommonHelper.GetDataTableWithPageSize(dtPERIODWARNING, searchModel.PageSize, searchModel.PageIndex);

            //模型赋值
            DateTime endDate = DateTime.Now.AddDays(-1).Date;
            // endDate is midnight of the day before today, so both progress figures measure
            // against yesterday rather than the current day.
            foreach (DataRow drPERIODWARNING in dtPERIODWARNING.Rows)
            {
                PERIODWARNINGModel periodwarningModel = new PERIODWARNINGModel();
                // Binding comes first because both progress formulas below read STARTDATE,
                // ENDDATE, BUSINESS_TYPE, RENTFEE, MINTURNOVER, GUARANTEERATIO and REVENUE_AMOUNT
                // from the bound model.
                BindDataRowToModel(drPERIODWARNING, periodwarningModel);
                //计算期限进度
                if (!string.IsNullOrWhiteSpace(periodwarningModel.STARTDATE) && !string.IsNullOrWhiteSpace(periodwarningModel.ENDDATE))
                {
                    // Both ends of the range count as days. If the end lies 29 days after the
                    // start and yesterday lies 9 days after it, progress is 100 × 10 / 30 = 33.33.
                    // A period that ended before yesterday is fixed at 100.
                    periodwarningModel.PERIOD_PROGRESS = periodwarningModel.ENDDATE.TryParseToDateTime() < endDate ? 100 : (100d * ((endDate - periodwarningModel.STARTDATE.TryParseToDateTime().Value).Days + 1) / ((periodwarningModel.ENDDATE.TryParseToDateTime().Value - periodwarningModel.STARTDATE.TryParseToDateTime().Value).Days + 1)).Round(2);
                }
                //计算租金保底进度
                if (periodwarningModel.BUSINESS_TYPE == 2000)
                {
                    // Business type 2000 measures revenue against rent. Revenue of 5000 against
                    // rent of 20000 gives 25.00. With zero rent, progress is 100 if there is any
                    // revenue and 0 otherwise.
                    periodwarningModel.GUARANTEED_PROGRESS = periodwarningModel.RENTFEE != 0 ? (periodwarningModel.REVENUE_AMOUNT / periodwarningModel.RENTFEE * 100).Value.Round(2) : (periodwarningModel.REVENUE_AMOUNT > 0 ? 100 : 0);
                }
                else
                {
                    // Other types scale revenue by the ratio and divide by the minimum turnover.
                    // Revenue of 300000 × 20 / 100000 gives 60.00. A non-positive MINTURNOVER
                    // falls back to 100 or 0, like the rent case.
                    periodwarningModel.GUARANTEED_PROGRESS = periodwarningModel.MINTURNOVER > 0 ? (periodwarningModel.REVENUE_AMOUNT * periodwarningModel.GUARANTEERATIO / periodwarningModel.MINTURNOVER).TryParseToDouble(0).Round(2) : (periodwarningModel.REVENUE_AMOUNT > 0 ? 100 : 0);
                }
                // Either formula can exceed 100 when revenue passes the target, so the value is
                // capped. Revenue of 40000 against rent of 20000 would give 200, which is stored
                // as 100.
                if (periodwarningModel.GUARANTEED_PROGRESS > 100)
                {
                    periodwarningModel.GUARANTEED_PROGRESS = 100;
                }

                periodwarningList.Add(periodwarningModel);
            }


            // The list holds only the current page, in the sort order of SortStr. The caller
            // learns the full count only through the ref overload.
            return periodwarningList;
        }

        /// <summary>
        /// Splits a comma list and keeps the items that parse as a long once surrounding spaces and
        /// single quotes are trimmed. Valid numbers are re-emitted in invariant form and joined
        /// with commas.
        /// </summary>
        private static string GetNumberList(string values)
        {
            List<string> numbers = new List<string>();
            foreach (string item in values.Split(','))
            {
                long number;
                // Trim removes spaces and quotes only at the ends of an item, so "'7'" parses to
                // 7, while "7 8" fails and is dropped.
                if (long.TryParse(item.Trim(' ', '\''), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    numbers.Add(number.ToString(CultureInfo.InvariantCulture));
                }
            }
            // An empty result yields the literal NULL rather than an empty string, so "IN ()" is
            // never produced. For example, "a,b" gives IN (NULL).
            return numbers.Count > 0 ? string.Join(",", numbers) : "NULL";
        }

        /// <summary>
        /// 将数据库读取出的DataRow绑定到Model
        /// </summary>
        /// <param name="drPERIODWARNING"></param>
        /// <param name="periodwarningModel"></param>
        public static void BindDataRowToModel(DataRow drPERIODWARNING, PERIODWARNINGModel periodwarningModel)
        {
            // A DBNull cell gives "" from ToString, so guarded assignments leave the model's
            // default for NULL columns. The column names must exist in the row, because the
            // DataRow indexer throws ArgumentException for an unknown name.
            if (drPERIODWARNING["PERIODWARNING_ID"].ToString() != "")
            {
                periodwarningModel.PERIODWARNING_ID = drPERIODWARNING["PERIODWARNING_ID"].TryParseToInt(0);
            }
            if (drPERIODWARNING["WARNING_TYPE"].ToString() != "")
            {
                periodwarningModel.WARNING_TYPE = drPERIODWARNING["WARNING_TYPE"].TryParseToShort(0);
            }
            if (drPERIODWARNING["BUSINESSPROJECT_ID"].ToString() != "")
            {
                periodwarningModel.BUSINESSPROJECT_ID = drPERIODWARNING["BUSINESSPROJECT_ID"].TryParseToInt(0);
            }
            periodwarningModel.BUSINESSPROJECT_NAME = drPERIODWARNING["BUSINESSPROJECT_NAME"].ToString();
            if (drPERIODWARNING["SERVERPART_ID"].ToString() != "")
            {
                periodwarningModel.SERVERPART_ID = drPERIODWARNING["SERVERPART_ID"].TryParseToInt(0);
            }
            periodwarningModel.SERVERPART_NAME = drPERIODWARNING["SERVERPART_NAME"].ToString();
            // Kept as raw text, because this column can hold several comma-separated shop IDs, as
            // the EXISTS filters in the list query assume.
            periodwarningModel.SERVERPARTSHOP_ID = drPERIODWARNING["SERVERPARTSHOP_ID"].ToString();
            periodwarningModel.SERVERPARTSHOP_NAME = drPERIODWARNING["SERVERPARTSHOP_NAME"].ToString();
            if (drPERIODWARNING["BUSINESS_STATE"].ToString() != "")
            {
                periodwarningModel.BUSINESS_STATE = drPERIODWARNING["BUSINESS_STATE"].TryParseToInt(0);
            }
            if (drPERIODWARNING["BUSINESS_TRADE"].ToString() != "")
            {
                periodwarningModel.BUSINESS_TRADE = drPERIODWARNING["BUSINESS_TRADE"].TryParseToInt(0);
            }
            if (drPERIODWARNING["MERCHANTS_ID"].ToString() != "")
            {
                periodwarningModel.MERCHANTS_ID = drPERIODWARNING["MERCHANTS_ID"].TryParseToInt(0);
            }
            periodwarningModel.MERCHANTS_NAME = drPERIODWARNING["MERCHANTS_NAME"].ToString();
            // Date text columns are tested with IsNullOrWhiteSpace and converted through
            // TranslateDateTime. The numeric and ID columns around them use a plain empty-string
            // check.
            if (!string.IsNullOrWhiteSpace(drPERIODWARNING["PROJECT_STARTDATE"].ToString()))
            {
                periodwarningModel.PROJECT_STARTDATE = drPERIODWARNING["PROJECT_STARTDATE"].ToString().TranslateDateTime();
            }
            if (!string.IsNullOrWhiteSpace(drPERIODWARNING["PROJECT_ENDDATE"].ToString()))
            {
                periodwarningModel.PROJECT_ENDDATE = drPERIODWARNING["PROJECT_ENDDATE"].ToString().TranslateDateTime();
            }
            if (drPERIODWARNING["GUARANTEE_PRICE"].ToString() != "")
            {
                periodwarningModel.GUARANTEE_PRICE = drPERIODWARNING["GUARANTEE_PRICE"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["SETTLEMENT_MODES"].ToString() != "")
            {
                periodwarningModel.SETTLEMENT_MODES = drPERIODWARNING["SETTLEMENT_MODES"].TryParseToInt(0);
            }
            if (drPERIODWARNING["SHOPROYALTY_ID"].ToString() != "")
            {
                periodwarningModel.SHOPROYALTY_ID = drPERIODWARNING["SHOPROYALTY_ID"].TryParseToInt(0);
            }
            periodwarningModel.BUSINESS_PERIOD = drPERIODWARNING["BUSINESS_PERIOD"].ToString();
            if (drPERIODWARNING["PERIOD_INDEX"].ToString() != "")
            {
                periodwarningModel.PERIOD_INDEX = drPERIODWARNING["PERIOD_INDEX"].TryParseToShort(0);
            }
            if (!string.IsNullOrWhiteSpace(drPERIODWARNING["STARTDATE"].ToString()))
            {
                periodwarningModel.STARTDATE = drPERIODWARNING["STARTDATE"].ToString().TranslateDateTime();
            }
            if (!string.IsNullOrWhiteSpace(drPERIODWARNING["ENDDATE"].ToString()))
            {
                periodwarningModel.ENDDATE = drPERIODWARNING["ENDDATE"].ToString().TranslateDateTime();
            }
            if (drPERIODWARNING["RENTFEE"].ToString() != "")
            {
                periodwarningModel.RENTFEE = drPERIODWARNING["RENTFEE"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["MINTURNOVER"].ToString() != "")
            {
                periodwarningModel.MINTURNOVER = drPERIODWARNING["MINTURNOVER"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["GUARANTEERATIO"].ToString() != "")
            {
                periodwarningModel.GUARANTEERATIO = drPERIODWARNING["GUARANTEERATIO"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["ACTUAL_RATIO"].ToString() != "")
            {
                periodwarningModel.ACTUAL_RATIO = drPERIODWARNING["ACTUAL_RATIO"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["COMMISSION_RATIO"].ToString() != "")
            {
                periodwarningModel.COMMISSION_RATIO = drPERIODWARNING["COMMISSION_RATIO"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["REVENUE_AMOUNT"].ToString() != "")
            {
                periodwarningModel.REVENUE_AMOUNT = drPERIODWARNING["REVENUE_AMOUNT"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["ROYALTY_PRICE"].ToString() != "")
            {
                periodwarningModel.ROYALTY_PRICE = drPERIODWARNING["ROYALTY_PRICE"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["ROYALTY_THEORY"].ToString() != "")
            {
                periodwarningModel.ROYALTY_THEORY = drPERIODWARNING["ROYALTY_THEORY"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["SUBROYALTY_THEORY"].ToString() != "")
            {
                periodwarningModel.SUBROYALTY_THEORY = drPERIODWARNING["SUBROYALTY_THEORY"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["PROFIT_AMOUNT"].ToString() != "")
            {
                periodwarningModel.PROFIT_AMOUNT = drPERIODWARNING["PROFIT_AMOUNT"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["BUSINESS_TYPE"].ToString() != "")
            {
                periodwarningModel.BUSINESS_TYPE = drPERIODWARNING["BUSINESS_TYPE"].TryParseToInt(0);
            }
            if (drPERIODWARNING["COST_AMOUNT"].ToString() != "")
            {
                periodwarningModel.COST_AMOUNT = drPERIODWARNING["COST_AMOUNT"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["COST_RATE"].ToString() != "")
            {
                periodwarningModel.COST_RATE = drPERIODWARNING["COST_RATE"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["LABOURS_COUNT"].ToString() != "")
            {
                periodwarningModel.LABOURS_COUNT = drPERIODWARNING["LABOURS_COUNT"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["LABOURS_WAGE"].ToString() != "")
            {
                periodwarningModel.LABOURS_WAGE = drPERIODWARNING["LABOURS_WAGE"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["DEPRECIATION_EXPENSE"].ToString() != "")
            {
                periodwarningModel.DEPRECIATION_EXPENSE = drPERIODWARNING["DEPRECIATION_EXPENSE"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["OTHER_EXPENSE"].ToString() != "")
            {
                periodwarningModel.OTHER_EXPENSE = drPERIODWARNING["OTHER_EXPENSE"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["DEPRECIATION_YEAR"].ToString() != "")
            {
                periodwarningModel.DEPRECIATION_YEAR = drPERIODWARNING["DEPRECIATION_YEAR"].TryParseToShort(0);
            }
            if (drPERIODWARNING["MONTH_COUNT"].ToString() != "")
            {
                periodwarningModel.MONTH_COUNT = drPERIODWARNING["MONTH_COUNT"].TryParseToDouble(0);
            }
            periodwarningModel.WARNING_CONTENT = drPERIODWARNING["WARNING_CONTENT"].ToString();
            if (drPERIODWARNING["TICKET_COUNT"].ToString() != "")
            {
                periodwarningModel.TICKET_COUNT = drPERIODWARNING["TICKET_COUNT"].TryParseToInt(0);
            }
            if (drPERIODWARNING["CA_COST"].ToString() != "")
            {
                periodwarningModel.CA_COST = drPERIODWARNING["CA_COST"].TryParseToDouble(0);
            }
            if (drPERIODWARNING["STAFF_ID"].ToString() != "")
            {
                periodwarningModel.STAFF_ID = drPERIODWARNING["STAFF_ID"].TryParseToInt(0);
            }
            periodwarningModel.STAFF_NAME = drPERIODWARNING["STAFF_NAME"].ToString();
            if (drPERIODWARNING["RECORD_DATE"].ToString() != "")
            {
                // Unlike the other date columns, RECORD_DATE is parsed with TryParseToDateTime
                // instead of being run through TranslateDateTime.
                periodwarningModel.RECORD_DATE = drPERIODWARNING["RECORD_DATE"].TryParseToDateTime();
            }
        }
        /// <summary>
        /// 获取期限预警明细
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="PERIODWARNINGId">期限预警ID</param>
        /// <returns></returns>
        public static PERIODWARNINGModel GetPERIODWARNINGDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int PERIODWARNINGId)
        {
            // The model is created before the query, so a missing ID returns an unfilled model
            // with default values, never null.
            PERIODWARNINGModel periodwarningModel = new PERIODWARNINGModel();
            //查询条件
            string whereStr = "WHERE PERIODWARNING_ID = " + PERIODWARNINGId;
            // The ID is an int, so the concatenated WHERE clause can only hold a number.
            DataTable dtPERIODWARNING = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_PERIODWARNING " + whereStr);
            if (dtPERIODWARNING.Rows.Count > 0)
            {
                // Only the first row is bound. No progress values are computed here, so
                // PERIOD_PROGRESS and GUARANTEED_PROGRESS keep whatever defaults the model gives
                // them.
                DataRow drPERIODWARNING = dtPERIODWARNING.Rows[0];
                BindDataRowToModel(drPERIODWARNING, periodwarningModel);
            }
            return periodwarningModel;
        }
    }
}
