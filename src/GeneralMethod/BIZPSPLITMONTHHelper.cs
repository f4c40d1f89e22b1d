/*
 * Stores, reads and aggregates the monthly split records held in
 * PLATFORM_DASHBOARD.T_BIZPSPLITMONTH, and moves monthly settlements through their approval
 * workflow. GetBIZPSPLITMONTHList builds a SQL WHERE clause, then filters, sorts and pages the
 * rows in memory and maps each row with BindDataRowToModel. SynchroBIZPSPLITMONTH either inserts a
 * record under a new sequence ID or updates an existing one, and the workflow and expense methods
 * reuse it for every write. GetAnnualSplit and GetMerchantSplit roll the monthly rows up into one
 * summary per period keyed by SHOPROYALTY_ID, where -1, 0 and -2 stand for the before-start,
 * decoration and after-end periods. The apply, approve and reject methods change a
 * BUSINESSAPPROVAL record's state; final approval calls CreateShopExpense and rewrites the
 * cumulative correction figures. Every query runs on the Transaction the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.Common.Enums;
using GARNETO.Common.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BIZPSPLITMONTHHelper
    {
        #region 经营项目月度拆分

        /// <summary>
        /// 获取BIZPSPLITMONTH集合
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BIZPSPLITMONTHModel> GetBIZPSPLITMONTHList(Transaction transaction,
            SearchModel<BIZPSPLITMONTHModel> searchModel)
        {
            // The count is thrown away; this overload serves callers that need only the page of
            // models and not the total.
            int TotalCount = 0;
            return GetBIZPSPLITMONTHList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取BIZPSPLITMONTH集合
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BIZPSPLITMONTHModel> GetBIZPSPLITMONTHList(Transaction transaction, ref int TotalCount,
            SearchModel<BIZPSPLITMONTHModel> searchModel)
        {
            List<BIZPSPLITMONTHModel> BIZPSPLITMONTHList = new List<BIZPSPLITMONTHModel>();
            #region 查询条件
            // These are two separate filters. where is SQL sent to the database. keyWhere is a
            // DataView RowFilter expression applied afterward to the rows already fetched, so
            // keyword matching never reaches the database query.
            string where = "";
            string keyWhere = "";
            // With no SearchParameter no SQL filter is built at all and every row of the table is
            // loaded before keyword filtering and paging.
            if (searchModel.SearchParameter != null)
            {
                where = OperationDataHelper<BIZPSPLITMONTHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    "BIZPSPLITMONTH_IDS", "STATISTICS_MONTH_Start", "STATISTICS_MONTH_End", "SHOPROYALTY_IDS", "Approvalstate");
                // GetWhereSQL is given the five search-only property names so that it leaves them
                // out. They have no matching column and are turned into clauses by hand below. "
                // WHERE " is prefixed only when the generated text is not empty.
                if (where != "")
                {
                    where = " WHERE " + where;
                }

                // Each hand-built clause checks whether where is still empty to choose between "
                // WHERE " and " AND ". This way the clauses are valid in any order and whether or
                // not GetWhereSQL produced anything.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.BIZPSPLITMONTH_IDS) != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") + GARNETO.Common.Common.Common.GetInString("BIZPSPLITMONTH_ID",
                        (searchModel.SearchParameter.BIZPSPLITMONTH_IDS).Split(',').ToList<string>());
                }
                // STATISTICS_MONTH is compared as a six-digit year-month number. The parsed date
                // is formatted "yyyyMM", so its day is dropped and the lower bound takes in the
                // whole starting month. Text that DateTime.Parse cannot read throws
                // FormatException before any query runs.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.STATISTICS_MONTH_Start) != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
                }
                // The upper bound is also cut to "yyyyMM", so any day in the end month includes
                // that entire month.
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.STATISTICS_MONTH_End) != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
                }
                // GetSafeIdList keeps only the comma-separated items that parse as numbers, so an
                // input of "3, x ,5" becomes "IN (3,5)".
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SHOPROYALTY_IDS) != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") + "SHOPROYALTY_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SHOPROYALTY_IDS) + ")";
                }
            }

            // The whole matching result set is fetched. Keyword filtering, sorting and paging all
            // happen afterward in memory on this DataTable.
            DataTable dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH" + where, null, 0, 0);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated column name in keyWord.Key becomes one bracketed LIKE term,
                // and the terms are joined with " or ". For example, Key "A,B" with Value "x"
                // gives "[A] like '%x%' or [B] like '%x%'". Backslashes and ']' in the column name
                // are escaped for the bracket syntax, and the value goes through EscapeLikeValue.
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    keyWhere += (keyWhere == "" ? "" : " or ") + "[" + key.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]" +
                        " like '%" + EscapeLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }
            if (keyWhere != "")
            {
                // The DataView, not the database, evaluates this expression. A column name that is
                // not in the result set makes the RowFilter assignment throw.
                dt.DefaultView.RowFilter = keyWhere;
            }
            // SortStr is a DataView sort expression such as "STATISTICS_MONTH desc". It must name
            // columns of the fetched table.
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the visible rows, in sorted order, into a new table. This is why
            // the count and the paging below see the keyword-filtered, ordered rows rather than
            // the raw result.
            dt = dt.DefaultView.ToTable();
            // The total is taken before paging, so it is the number of all matching rows, not the
            // size of the returned page.
            TotalCount = dt.Rows.Count;
            // The table is then cut down with PageSize and PageIndex, and only the rows left are
            // turned into models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            #endregion

            // Each remaining row becomes a fresh model. Properties whose columns are blank keep
            // the model's default values.
            foreach (DataRow drBIZPSPLITMONTH in dt.Rows)
            {
                BIZPSPLITMONTHModel bizpsplitmonthModel = new BIZPSPLITMONTHModel();
                BindDataRowToModel(drBIZPSPLITMONTH, bizpsplitmonthModel);
                BIZPSPLITMONTHList.Add(bizpsplitmonthModel);
            }

            return BIZPSPLITMONTHList;
        }


        /// <summary>
        /// DataRow转BIZPSPLITMONTH模型
        /// </summary>
        /// <param name="drBIZPSPLITMONTH"></param>
        /// <param name="bizpsplitmonthModel"></param>
        public static void BindDataRowToModel(DataRow drBIZPSPLITMONTH, BIZPSPLITMONTHModel bizpsplitmonthModel)
        {
            //经营项目月度拆分ID
            if (drBIZPSPLITMONTH["BIZPSPLITMONTH_ID"].ToString() != "")
            {
                // Every column is read by name, so the row must carry all of these columns; the
                // SELECT * queries here supply them, and a missing column throws
                // ArgumentException. A blank cell leaves the property untouched instead of writing
                // 0. The 0 fallback applies only when non-empty text fails to parse.
                bizpsplitmonthModel.BIZPSPLITMONTH_ID = (drBIZPSPLITMONTH["BIZPSPLITMONTH_ID"].ToString().TryParseToInt(0));
            }

            //统计月份
            if (!string.IsNullOrWhiteSpace(drBIZPSPLITMONTH["STATISTICS_MONTH"].ToString()))
            {
                // The stored yyyyMM value is turned into text by TranslateDateTime.
                // ApproveMonthAccountProinst treats this text as slash-separated: it strips "/" to
                // get a yyyyMM number and compares it against a "yyyy/MM" string.
                bizpsplitmonthModel.STATISTICS_MONTH = drBIZPSPLITMONTH["STATISTICS_MONTH"].ToString().TranslateDateTime();
            }

            //商户分成ID
            if (drBIZPSPLITMONTH["SHOPROYALTY_ID"].ToString() != "")
            {
                // SHOPROYALTY_ID can also hold the values -1, 0 and -2. GetAnnualSplit and
                // GetMerchantSplit read these as the before-start, decoration-period and after-end
                // rows rather than as real royalty records.
                bizpsplitmonthModel.SHOPROYALTY_ID = (drBIZPSPLITMONTH["SHOPROYALTY_ID"].ToString().TryParseToInt(0));
            }

            //租外登记ID
            if (drBIZPSPLITMONTH["REGISTERCOMPACT_ID"].ToString() != "")
            {
                bizpsplitmonthModel.REGISTERCOMPACT_ID = (drBIZPSPLITMONTH["REGISTERCOMPACT_ID"].ToString().TryParseToInt(0));
            }

            //经营项目登记ID
            if (drBIZPSPLITMONTH["BUSINESSPROJECT_ID"].ToString() != "")
            {
                bizpsplitmonthModel.BUSINESSPROJECT_ID = (drBIZPSPLITMONTH["BUSINESSPROJECT_ID"].ToString().TryParseToInt(0));
            }

            //经营户ID
            if (drBIZPSPLITMONTH["MERCHANTS_ID"].ToString() != "")
            {
                bizpsplitmonthModel.MERCHANTS_ID = (drBIZPSPLITMONTH["MERCHANTS_ID"].ToString().TryParseToInt(0));
            }

            //服务区ID
            bizpsplitmonthModel.SERVERPART_ID = (drBIZPSPLITMONTH["SERVERPART_ID"].ToString());

            //服务区名称
            bizpsplitmonthModel.SERVERPART_NAME = (drBIZPSPLITMONTH["SERVERPART_NAME"].ToString());

            //服务区商铺ID
            bizpsplitmonthModel.SERVERPARTSHOP_ID = (drBIZPSPLITMONTH["SERVERPARTSHOP_ID"].ToString());

            //服务区商铺名称
            bizpsplitmonthModel.SERVERPARTSHOP_NAME = (drBIZPSPLITMONTH["SERVERPARTSHOP_NAME"].ToString());

            //经营类型[LOV]
            if (drBIZPSPLITMONTH["BUSINESS_TYPE"].ToString() != "")
            {
                // BUSINESS_TYPE 2000 marks a leasing project. The summary methods below use the
                // rent fee for it instead of the minimum turnover and guarantee ratio.
                bizpsplitmonthModel.BUSINESS_TYPE = (drBIZPSPLITMONTH["BUSINESS_TYPE"].ToString().TryParseToInt(0));
            }

            //开始日期
            if (!string.IsNullOrWhiteSpace(drBIZPSPLITMONTH["STARTDATE"].ToString()))
            {
                bizpsplitmonthModel.STARTDATE = drBIZPSPLITMONTH["STARTDATE"].ToString().TranslateDateTime();
            }

            //结束日期
            if (!string.IsNullOrWhiteSpace(drBIZPSPLITMONTH["ENDDATE"].ToString()))
            {
                bizpsplitmonthModel.ENDDATE = drBIZPSPLITMONTH["ENDDATE"].ToString().TranslateDateTime();
            }

            //总营业额
            if (drBIZPSPLITMONTH["REVENUE_AMOUNT"].ToString() != "")
            {
                // Amounts are parsed as double here. AnnualSplitModel, in contrast, is filled with
                // decimals computed directly from the DataTable.
                bizpsplitmonthModel.REVENUE_AMOUNT = (drBIZPSPLITMONTH["REVENUE_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //总卷烟销售
            if (drBIZPSPLITMONTH["CIGARETTE_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.CIGARETTE_AMOUNT = (drBIZPSPLITMONTH["CIGARETTE_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //每日总营业额
            if (drBIZPSPLITMONTH["REVENUEDAILY_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.REVENUEDAILY_AMOUNT = (drBIZPSPLITMONTH["REVENUEDAILY_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //营业额差异
            if (drBIZPSPLITMONTH["DIFDAILY_REVENUE"].ToString() != "")
            {
                bizpsplitmonthModel.DIFDAILY_REVENUE = (drBIZPSPLITMONTH["DIFDAILY_REVENUE"].ToString().TryParseToDouble(0.0));
            }

            //销售分成
            if (drBIZPSPLITMONTH["ROYALTY_PRICE"].ToString() != "")
            {
                bizpsplitmonthModel.ROYALTY_PRICE = (drBIZPSPLITMONTH["ROYALTY_PRICE"].ToString().TryParseToDouble(0.0));
            }

            //卷烟销售分成
            if (drBIZPSPLITMONTH["SUBROYALTY_PRICE"].ToString() != "")
            {
                bizpsplitmonthModel.SUBROYALTY_PRICE = (drBIZPSPLITMONTH["SUBROYALTY_PRICE"].ToString().TryParseToDouble(0.0));
            }

            //卷烟销售费配额
            if (drBIZPSPLITMONTH["TICKET_FEE"].ToString() != "")
            {
                bizpsplitmonthModel.TICKET_FEE = (drBIZPSPLITMONTH["TICKET_FEE"].ToString().TryParseToDouble(0.0));
            }

            //理论销售分成
            if (drBIZPSPLITMONTH["ROYALTY_THEORY"].ToString() != "")
            {
                bizpsplitmonthModel.ROYALTY_THEORY = (drBIZPSPLITMONTH["ROYALTY_THEORY"].ToString().TryParseToDouble(0.0));
            }

            //理论卷烟销售分成
            if (drBIZPSPLITMONTH["SUBROYALTY_THEORY"].ToString() != "")
            {
                bizpsplitmonthModel.SUBROYALTY_THEORY = (drBIZPSPLITMONTH["SUBROYALTY_THEORY"].ToString().TryParseToDouble(0.0));
            }

            //保底营业额
            if (drBIZPSPLITMONTH["MINTURNOVER"].ToString() != "")
            {
                bizpsplitmonthModel.MINTURNOVER = (drBIZPSPLITMONTH["MINTURNOVER"].ToString().TryParseToDouble(0.0));
            }

            //保底比例（%）
            if (drBIZPSPLITMONTH["GUARANTEERATIO"].ToString() != "")
            {
                bizpsplitmonthModel.GUARANTEERATIO = (drBIZPSPLITMONTH["GUARANTEERATIO"].ToString().TryParseToDouble(0.0));
            }

            //卷烟销售比例（%）
            if (drBIZPSPLITMONTH["SMOKERATIO"].ToString() != "")
            {
                bizpsplitmonthModel.SMOKERATIO = (drBIZPSPLITMONTH["SMOKERATIO"].ToString().TryParseToDouble(0.0));
            }

            //自然天数
            if (drBIZPSPLITMONTH["NATUREDAY"].ToString() != "")
            {
                // Day counts are parsed as integers. GetAnnualSplit and GetMerchantSplit sum
                // BUSINESSDAYS across months to get a period's total business days.
                bizpsplitmonthModel.NATUREDAY = (drBIZPSPLITMONTH["NATUREDAY"].ToString().TryParseToInt(0));
            }

            //营业天数
            if (drBIZPSPLITMONTH["BUSINESSDAYS"].ToString() != "")
            {
                bizpsplitmonthModel.BUSINESSDAYS = (drBIZPSPLITMONTH["BUSINESSDAYS"].ToString().TryParseToInt(0));
            }

            //当前移动支付
            if (drBIZPSPLITMONTH["MOBILEPAY_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.MOBILEPAY_AMOUNT = (drBIZPSPLITMONTH["MOBILEPAY_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //当前现金支付
            if (drBIZPSPLITMONTH["CASHPAY_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.CASHPAY_AMOUNT = (drBIZPSPLITMONTH["CASHPAY_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //当前其它收入
            if (drBIZPSPLITMONTH["OTHERPAY_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.OTHERPAY_AMOUNT = (drBIZPSPLITMONTH["OTHERPAY_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //分账差异
            if (drBIZPSPLITMONTH["DIFFERENT_AMOUNT"].ToString() != "")
            {
                // DIFFERENT_AMOUNT and CORRECT_AMOUNT are mapped the same way as the other
                // amounts. GetRevenueDPCompare reads CORRECT_AMOUNT from the daily split rows, not
                // from this monthly model.
                bizpsplitmonthModel.DIFFERENT_AMOUNT = (drBIZPSPLITMONTH["DIFFERENT_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //调整收入
            if (drBIZPSPLITMONTH["CORRECT_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.CORRECT_AMOUNT = (drBIZPSPLITMONTH["CORRECT_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //累计总营业额
            if (drBIZPSPLITMONTH["ACCREVENUE_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.ACCREVENUE_AMOUNT = (drBIZPSPLITMONTH["ACCREVENUE_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //累计卷烟销售
            if (drBIZPSPLITMONTH["ACCCIGARETTE_AMOUNT"].ToString() != "")
            {
                bizpsplitmonthModel.ACCCIGARETTE_AMOUNT = (drBIZPSPLITMONTH["ACCCIGARETTE_AMOUNT"].ToString().TryParseToDouble(0.0));
            }

            //累计销售分成
            if (drBIZPSPLITMONTH["ACCROYALTY_PRICE"].ToString() != "")
            {
                bizpsplitmonthModel.ACCROYALTY_PRICE = (drBIZPSPLITMONTH["ACCROYALTY_PRICE"].ToString().TryParseToDouble(0.0));
            }

            //累计卷烟销售分成
            if (drBIZPSPLITMONTH["ACCSUBROYALTY_PRICE"].ToString() != "")
            {
                bizpsplitmonthModel.ACCSUBROYALTY_PRICE = (drBIZPSPLITMONTH["ACCSUBROYALTY_PRICE"].ToString().TryParseToDouble(0.0));
            }

            //累计卷烟销售费配额
            if (drBIZPSPLITMONTH["ACCTICKET_FEE"].ToString() != "")
            {
                bizpsplitmonthModel.ACCTICKET_FEE = (drBIZPSPLITMONTH["ACCTICKET_FEE"].ToString().TryParseToDouble(0.0));
            }

            //累计理论销售分成
            if (drBIZPSPLITMONTH["ACCROYALTY_THEORY"].ToString() != "")
            {
                bizpsplitmonthModel.ACCROYALTY_THEORY = (drBIZPSPLITMONTH["ACCROYALTY_THEORY"].ToString().TryParseToDouble(0.0));
            }

            //累计理论卷烟销售分成
            if (drBIZPSPLITMONTH["ACCSUBROYALTY_THEORY"].ToString() != "")
            {
                bizpsplitmonthModel.ACCSUBROYALTY_THEORY = (drBIZPSPLITMONTH["ACCSUBROYALTY_THEORY"].ToString().TryParseToDouble(0.0));
            }

            //调整后本月移动支付
            if (drBIZPSPLITMONTH["MOBILEPAY_CORRECT"].ToString() != "")
            {
                // These correction fields are what ApproveMonthAccountProinst copies forward and
                // accumulates. GetBIZPSPLITMONTHDetail also uses a non-null MOBILEPAY_CORRECT to
                // set Approvalstate 9.
                bizpsplitmonthModel.MOBILEPAY_CORRECT = (drBIZPSPLITMONTH["MOBILEPAY_CORRECT"].ToString().TryParseToDouble(0.0));
            }

            //调整后本月现金支付
            if (drBIZPSPLITMONTH["CASHPAY_CORRECT"].ToString() != "")
            {
                bizpsplitmonthModel.CASHPAY_CORRECT = (drBIZPSPLITMONTH["CASHPAY_CORRECT"].ToString().TryParseToDouble(0.0));
            }

            //累计调整后移动支付
            if (drBIZPSPLITMONTH["ACCMOBILEPAY_CORRECT"].ToString() != "")
            {
                bizpsplitmonthModel.ACCMOBILEPAY_CORRECT = (drBIZPSPLITMONTH["ACCMOBILEPAY_CORRECT"].ToString().TryParseToDouble(0.0));
            }

            //累计调整后现金支付
            if (drBIZPSPLITMONTH["ACCCASHPAY_CORRECT"].ToString() != "")
            {
                bizpsplitmonthModel.ACCCASHPAY_CORRECT = (drBIZPSPLITMONTH["ACCCASHPAY_CORRECT"].ToString().TryParseToDouble(0.0));
            }

            //账目类型：1000 收入信息，2000 其他收入 ，3000 费用信息，9000 商户缴款
            if (drBIZPSPLITMONTH["ACCOUNT_TYPE"].ToString() != "")
            {
                // Besides the listed codes, rows with ACCOUNT_TYPE 4000, 5000, 9999 and other
                // codes are written by CreateShopExpense. GetAnnualSplit groups 4000, 5000 and
                // 9999 together as other expense.
                bizpsplitmonthModel.ACCOUNT_TYPE = (drBIZPSPLITMONTH["ACCOUNT_TYPE"].ToString().TryParseToInt(0));
            }

            //月度拆分状态[LOV,1 有效，0 无效]
            if (drBIZPSPLITMONTH["BIZPSPLITMONTH_STATE"].ToString() != "")
            {
                // The state is parsed as a short. DeleteBIZPSPLITMONTH writes 0,
                // ApplyMonthAccountProinst and CreateShopExpense write 2, and the summary queries
                // read only rows in state 1.
                bizpsplitmonthModel.BIZPSPLITMONTH_STATE = (drBIZPSPLITMONTH["BIZPSPLITMONTH_STATE"].ToString().TryParseToShort(0));
            }

            //记录日期
            if (drBIZPSPLITMONTH["RECORD_DATE"].ToString() != "")
            {
                // Unlike the other date columns, RECORD_DATE is parsed from the raw cell value
                // into a DateTime instead of being translated to text.
                bizpsplitmonthModel.RECORD_DATE = (drBIZPSPLITMONTH["RECORD_DATE"].TryParseToDateTime());
            }

            //描述
            bizpsplitmonthModel.BIZPSPLITMONTH_DESC = (drBIZPSPLITMONTH["BIZPSPLITMONTH_DESC"].ToString());

            //合同操作审批ID
            if (drBIZPSPLITMONTH["BUSINESSAPPROVAL_ID"].ToString() != "")
            {
                // The approval ID links a split row back to the approval that produced it.
                // CreateShopExpense stamps it on every expense row it generates.
                bizpsplitmonthModel.BUSINESSAPPROVAL_ID = (drBIZPSPLITMONTH["BUSINESSAPPROVAL_ID"].ToString().TryParseToInt(0));
            }
        }

        /// <summary>
        /// 根据ID获取BIZPSPLITMONTH对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BIZPSPLITMONTHId"></param>
        /// <returns></returns>
        public static BIZPSPLITMONTHModel GetBIZPSPLITMONTHDetail(Transaction transaction, int BIZPSPLITMONTHId)
        {
            // A new model is returned even when the ID matches no row. In that case every field
            // stays at its default and only Approvalstate is set, so callers check
            // BIZPSPLITMONTH_ID for null to detect a miss.
            BIZPSPLITMONTHModel bizpsplitmonthModel = new BIZPSPLITMONTHModel();

            // The ID is an int, so concatenating it always yields a bare numeric literal in the
            // filter.
            var netFilter = "WHERE BIZPSPLITMONTH_ID = " + BIZPSPLITMONTHId;
            DataTable dtBIZPSPLITMONTH = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH " + netFilter, null, 0, 0);
            if (dtBIZPSPLITMONTH.Rows.Count > 0)
            {
                // Only the first row is mapped; BIZPSPLITMONTH_ID is the table's key, so at most
                // one row is expected.
                BindDataRowToModel(dtBIZPSPLITMONTH.Rows[0], bizpsplitmonthModel);
            }

            // The second query looks for an in-progress approval of this record: operation type 12
            // with a state strictly between 0 and 3000. A state of 9000 falls outside that range
            // and so does not count as in progress.
            string sql = string.Format(@"SELECT 
                        A.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.STATISTICS_MONTH,
                        A.MOBILEPAY_CORRECT,A.CASHPAY_CORRECT 
                    FROM 
                        PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,
                        PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                    WHERE 
                        A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND 
                        B.OPERATION_TYPE = 12 AND B.BUSINESSAPPROVAL_STATE > 0 AND 
                        B.BUSINESSAPPROVAL_STATE < 3000 AND A.BIZPSPLITMONTH_ID = {0}", BIZPSPLITMONTHId);
            var dt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(sql, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                // Approvalstate gets one of three values. It is 1 when an in-progress approval
                // exists, 9 when there is none but MOBILEPAY_CORRECT has a value, and 0 otherwise.
                bizpsplitmonthModel.Approvalstate = 1;
            }
            else
            {
                bizpsplitmonthModel.Approvalstate = bizpsplitmonthModel.MOBILEPAY_CORRECT != null ? 9 : 0;
            }

            return bizpsplitmonthModel;
        }

        /// <summary>
        /// 数据初始化、修改、审批、解析入库
        /// </summary>
        /// <param name="transaction">执行事务的对象</param>
        /// <param name="bizpsplitmonthModel">经营项目月度拆分对象</param>
        /// <returns></returns>
        public static bool SynchroBIZPSPLITMONTH(Transaction transaction, BIZPSPLITMONTHModel bizpsplitmonthModel)
        {
            // The result stays true on every path except an update whose target row is missing,
            // which returns false directly.
            bool result = true;
            var TableName = "PLATFORM_DASHBOARD.T_BIZPSPLITMONTH";
            var PrimaryKey = "BIZPSPLITMONTH_ID";
            var SequenceName = "SEQ_BIZPSPLITMONTH";
            // One business object runs all the statements below, so the existence check, the
            // sequence read and the write share the caller's transaction.
            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN sysf = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            //不加入生成的更新或插入语句中的属性列表
            List<string> NoIncludeFields = new List<string>() { "BIZPSPLITMONTH_IDS", "STATISTICS_MONTH_Start", "STATISTICS_MONTH_End", "SHOPROYALTY_IDS", "Approvalstate" };
            //插入或更新需要特殊处理的字段
            Dictionary<string, string> SpecialFieldList = new Dictionary<string, string>();
            //统计月份
            if (!string.IsNullOrWhiteSpace(bizpsplitmonthModel.STATISTICS_MONTH))
            {
                // SpecialFieldList overrides how the date properties are written. STATISTICS_MONTH
                // is stored as six digits "yyyyMM", STARTDATE and ENDDATE as eight digits
                // "yyyyMMdd", and blank values as the literal NULL. Each key is added exactly
                // once, so Dictionary.Add never meets a duplicate. Unparsable text throws before
                // any SQL runs.
                SpecialFieldList.Add("STATISTICS_MONTH", DateTime.Parse(bizpsplitmonthModel.STATISTICS_MONTH).ToString("yyyyMM"));
            }
            else
            {
                SpecialFieldList.Add("STATISTICS_MONTH", "NULL");
            }
            //开始日期
            if (!string.IsNullOrWhiteSpace(bizpsplitmonthModel.STARTDATE))
            {
                SpecialFieldList.Add("STARTDATE", DateTime.Parse(bizpsplitmonthModel.STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                SpecialFieldList.Add("STARTDATE", "NULL");
            }
            //结束日期
            if (!string.IsNullOrWhiteSpace(bizpsplitmonthModel.ENDDATE))
            {
                SpecialFieldList.Add("ENDDATE", DateTime.Parse(bizpsplitmonthModel.ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                SpecialFieldList.Add("ENDDATE", "NULL");
            }
            // searchStr stays empty on the insert path. It is only a WHERE clause when an existing
            // row is being updated.
            var searchStr = "";
            //设置了经营项目拆分ID，则认为是修改
            if (bizpsplitmonthModel.BIZPSPLITMONTH_ID != null)
            {
                // The row is checked before updating. When an ID is set but no row has it, the
                // method returns false instead of inserting, so a caller cannot create a row under
                // an ID of its own choosing.
                searchStr = " WHERE BIZPSPLITMONTH_ID = " + bizpsplitmonthModel.BIZPSPLITMONTH_ID;
                var dtBIZPSPLITMONTH = sysf.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH" + searchStr, null, 0, 0);
                if (dtBIZPSPLITMONTH.Rows.Count > 0)
                {
                    // Flag 1 together with searchStr builds the update statement. Properties in
                    // NoIncludeFields are left out, and the date columns take their
                    // SpecialFieldList values.
                    sysf.ExecuteNonQuery(OperationDataHelper<BIZPSPLITMONTHModel>.GetTableExcuteSQL(bizpsplitmonthModel, 1, TableName, PrimaryKey, SequenceName, SpecialFieldList, NoIncludeFields, searchStr), null);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new key is drawn from SEQ_BIZPSPLITMONTH before the insert and written back
                // into the model. ApplyMonthAccountProinst relies on this to read the assigned
                // BIZPSPLITMONTH_ID after the call. CreateShopExpense inserts each expense row
                // this way.
                DataTable dt = sysf.ExecuteDataTable("SELECT " + SequenceName + ".NEXTVAL FROM DUAL", null, 0, 0);
                bizpsplitmonthModel.BIZPSPLITMONTH_ID = dt.Rows[0][0].TryParseToInt(0);
                sysf.ExecuteNonQuery(OperationDataHelper<BIZPSPLITMONTHModel>.GetTableExcuteSQL(bizpsplitmonthModel, 0, TableName, PrimaryKey, SequenceName, SpecialFieldList, NoIncludeFields, searchStr), null);
            }

            return result;
        }

        /// <summary>
        /// 删除ID
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BIZPSPLITMONTHId"></param>
        /// <returns></returns>
        public static bool DeleteBIZPSPLITMONTH(Transaction transaction, int? BIZPSPLITMONTHId)
        {
            // Deletion is a soft delete: BIZPSPLITMONTH_STATE is set to 0 and the row stays. A
            // null ID returns false without touching the database.
            bool result = false;

            if (BIZPSPLITMONTHId != null)
            {
                var sql = "UPDATE PLATFORM_DASHBOARD.T_BIZPSPLITMONTH SET BIZPSPLITMONTH_STATE = 0 WHERE BIZPSPLITMONTH_ID = " + BIZPSPLITMONTHId;
                // True only when at least one row was updated, so an unknown ID also yields false.
                if (new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(sql, null) > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 获取年度拆分
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="DataType"></param>
        /// <param name="BusinessProjectId"></param>
        /// <param name="ShopRoyaltyId"></param>
        /// <param name="BusinessDate"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="LogList"></param>
        /// <returns></returns>
        public static List<AnnualSplitModel> GetAnnualSplit(Transaction transaction, int DataType, int BusinessProjectId,
            string ShopRoyaltyId, string BusinessDate, string StartDate, string EndDate, ref List<BusinessLogModel> LogList)
        {
            // The project supplies the name, merchant and business type for every output row. A
            // missing project returns an empty list and leaves LogList unchanged.
            var projectModel = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, BusinessProjectId);
            if (projectModel == null || projectModel.BUSINESSPROJECT_ID == null)
            {
                return new List<AnnualSplitModel>();
            }

            // Log entries are appended to the caller's list, not written into a new one, so
            // repeated calls keep adding to it.
            if (projectModel.SwitchLogList != null)
            {
                foreach (var log in projectModel.SwitchLogList)
                {
                    // Dates are converted to long numbers. Operate_Date always uses the 14-digit
                    // "yyyyMMddHHmmss" form. Statistics_Date uses the 14-digit form only when its
                    // text contains a space (that is, a time part) and otherwise the 8-digit
                    // "yyyyMMdd" form. Unparsable text throws from DateTime.Parse.
                    LogList.Add(new BusinessLogModel()
                    {
                        BusinessLog_ID = log.BUSINESSLOG_ID,
                        BusinessLog_Type = log.BUSINESSTYPE,
                        Business_ID = log.BUSINESS_ID,
                        Table_Name = log.TABLE_NAME,
                        Owner_Name = log.OWNER_NAME,
                        BusinessLog_Content = log.BUSINESSLOG_CONTENT,
                        Operate_Date = long.Parse(DateTime.Parse(log.OPERATE_DATE).ToString("yyyyMMddHHmmss")),
                        Data_Consistency = log.DATA_CONSISTENCY,
                        Check_State = log.CHECK_STATE,
                        UniqueCode = log.UNIQUECODE,
                        ServerpartCode = log.SERVERPARTCODE,
                        ShopCode = log.SHOPCODE,
                        MachineCode = log.MACHINECODE,
                        BusinessType = log.BUSINESSTYPE,
                        Sale_Amount = log.SALE_AMOUNT,
                        Cashpay_Amount = log.CASHPAY_AMOUNT,
                        Daily_Amount = log.DAILY_AMOUNT,
                        Channel_Amount = log.CHANNEL_AMOUNT,
                        Endaccount_ID = log.ENDACCOUNT_ID,
                        Statistics_Date = long.Parse(DateTime.Parse(log.STATISTICS_DATE).ToString(log.STATISTICS_DATE.Contains(" ") ? "yyyyMMddHHmmss" : "yyyyMMdd"))
                    });
                }
            }

            // The fragment starts with " AND " so that it can follow a fixed WHERE condition. Case
            // 2 appends the same fragment to both the split query and the T_SHOPROYALTY query.
            var selectSql = " AND BUSINESSPROJECT_ID = " + BusinessProjectId;
            if (!string.IsNullOrWhiteSpace(ShopRoyaltyId))
            {
                selectSql += " AND SHOPROYALTY_ID IN (" + GetSafeIdList(ShopRoyaltyId) + ")";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                selectSql += " AND STATISTICS_MONTH >= " + DateTime.Parse(StartDate).ToString("yyyyMM");
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                selectSql += " AND STATISTICS_MONTH <= " + DateTime.Parse(EndDate).ToString("yyyyMM");
            }

            var AnnualSplitModels = new List<AnnualSplitModel>();
            // DataType 1 returns one row per month and royalty period; DataType 2 returns one row
            // per royalty period, plus the pseudo-periods. Any other value returns an empty list.
            switch (DataType)
            {
                case 1:
                    var sql = @"SELECT 
                            * 
                        FROM 
                            PLATFORM_DASHBOARD.T_BIZPSPLITMONTH 
                        WHERE 
                            BIZPSPLITMONTH_STATE = 1" + selectSql;
                    // Only valid rows (state 1) are loaded. All aggregation below runs in memory
                    // through DataTable.Select and Compute.
                    var money_dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
                    // Output is produced only when revenue rows (ACCOUNT_TYPE 1000) exist. A month
                    // that holds only expense rows therefore yields no entry.
                    if (money_dt.Select("ACCOUNT_TYPE = 1000").Length > 0)
                    {
                        money_dt.DefaultView.RowFilter = "ACCOUNT_TYPE = 1000";
                        // ToTable(true, ...) keeps distinct combinations of month, royalty ID,
                        // start date and end date from the revenue rows, ordered newest month
                        // first. Each combination becomes one output row.
                        foreach (DataRow dr in money_dt.DefaultView.ToTable(true, new string[] { "STATISTICS_MONTH", "SHOPROYALTY_ID", "STARTDATE", "ENDDATE" }).Select("", "STATISTICS_MONTH desc,STARTDATE desc,ENDDATE desc"))
                        {
                            // The filter keys on month and royalty ID only. It therefore spans
                            // every account type of that month and period, and each sum below adds
                            // its own ACCOUNT_TYPE condition.
                            var _filter = "STATISTICS_MONTH = " + dr[0] + " and SHOPROYALTY_ID = " + dr[1];
                            // Revenue figures sum ACCOUNT_TYPE 1000 rows. The expense columns sum
                            // ROYALTY_PRICE of 3000 (water and electricity), 2000 (property),
                            // 4000/5000/9999 (other) and 9000 (merchant payment). When no row
                            // matches, Compute returns DBNull, which TryParseToDecimal turns into
                            // 0.
                            AnnualSplitModels.Add(new AnnualSplitModel
                            {
                                STATISTICS_MONTH = dr[0].ToString().TranslateDateTime(),
                                SHOPROYALTY_ID = (dr["SHOPROYALTY_ID"].TryParseToInt(0)),
                                REGISTERCOMPACT_ID = (money_dt.Select(_filter)[0]["REGISTERCOMPACT_ID"].TryParseToInt(0)),
                                BUSINESSPROJECT_ID = (projectModel.BUSINESSPROJECT_ID),
                                BUSINESSPROJECT_NAME = (projectModel.BUSINESSPROJECT_NAME),
                                MERCHANTS_ID = (projectModel.MERCHANTS_ID),
                                MERCHANTS_NAME = (projectModel.MERCHANTS_NAME),
                                BUSINESS_TYPE = (projectModel.BUSINESS_TYPE),
                                SERVERPART_ID = (money_dt.Select(_filter)[0]["SERVERPART_ID"].ToString()),
                                SERVERPART_NAME = (money_dt.Select(_filter)[0]["SERVERPART_NAME"].ToString()),
                                SERVERPARTSHOP_ID = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_ID"].ToString()),
                                SERVERPARTSHOP_NAME = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_NAME"].ToString()),
                                STARTDATE = dr["STARTDATE"].ToString().TranslateDateTime(),
                                ENDDATE = dr["ENDDATE"].ToString().TranslateDateTime(),
                                REVENUE_AMOUNT = (money_dt.Compute("sum(REVENUE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                REVENUEDAILY_AMOUNT = (money_dt.Compute("sum(REVENUEDAILY_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                DIFDAILY_REVENUE = (money_dt.Compute("sum(DIFDAILY_REVENUE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                CIGARETTE_AMOUNT = (money_dt.Compute("sum(CIGARETTE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                ROYALTY_PRICE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                SUBROYALTY_PRICE = (money_dt.Compute("sum(SUBROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                TICKET_FEE = (money_dt.Compute("sum(TICKET_FEE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                ROYALTY_THEORY = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                SUBROYALTY_THEORY = (money_dt.Compute("sum(SUBROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                BUSINESSDAYS = (money_dt.Compute("sum(BUSINESSDAYS)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToInt(0)),
                                WATERELECTRIC_EXPENSE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 3000")).TryParseToDecimal(0)),
                                PROPERTY_FEE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 2000")).TryParseToDecimal(0)),
                                OTHER_EXPENSE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE in (4000,5000,9999)")).TryParseToDecimal(0)),
                                MERCHANT_PAYMENT = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 9000")).TryParseToDecimal(0)),
                                BIZPSPLITMONTH_DESC = (money_dt.Compute("max(BIZPSPLITMONTH_DESC)", (_filter + " and ACCOUNT_TYPE = 1000")).ToString())
                            });
                        }
                    }
                    // Case 1 ends here. The locals declared in it, sql and money_dt, live in the
                    // switch's shared scope, which is why case 2 can assign them without declaring
                    // them.
                    break;
                case 2:
                    // Case 2 lets the database group rows by royalty period, contract, shop, dates
                    // and account type. money_dt then holds one summed row per combination instead
                    // of one row per month, with RECORD_DATE reduced to its latest value.
                    sql = string.Format(@"SELECT 
                            SHOPROYALTY_ID,REGISTERCOMPACT_ID,BUSINESSPROJECT_ID,MERCHANTS_ID,
	                        SERVERPART_ID,SERVERPART_NAME,SERVERPARTSHOP_ID,SERVERPARTSHOP_NAME,
	                        BUSINESS_TYPE,STARTDATE,ENDDATE,ACCOUNT_TYPE,
	                        SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                            SUM(REVENUEDAILY_AMOUNT) AS REVENUEDAILY_AMOUNT,
                            SUM(DIFDAILY_REVENUE) AS DIFDAILY_REVENUE,
	                        SUM(CIGARETTE_AMOUNT) AS CIGARETTE_AMOUNT,
                            SUM(ROYALTY_PRICE) AS ROYALTY_PRICE,
	                        SUM(SUBROYALTY_PRICE) AS SUBROYALTY_PRICE,
                            SUM(TICKET_FEE) AS TICKET_FEE,
                            SUM(ROYALTY_THEORY) AS ROYALTY_THEORY,
                            SUM(SUBROYALTY_THEORY) AS SUBROYALTY_THEORY,
                            SUM(BUSINESSDAYS) AS BUSINESSDAYS,
                            MAX(RECORD_DATE) AS RECORD_DATE 
                        FROM 
                            PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A 
                        WHERE 
                            BIZPSPLITMONTH_STATE = 1{0} 
                        GROUP BY 
                            SHOPROYALTY_ID,REGISTERCOMPACT_ID,BUSINESSPROJECT_ID,MERCHANTS_ID,
	                        SERVERPART_ID,SERVERPART_NAME,SERVERPARTSHOP_ID,SERVERPARTSHOP_NAME,
	                        BUSINESS_TYPE,STARTDATE,ENDDATE,ACCOUNT_TYPE", selectSql);
                    money_dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
                    // royalty_dt lists the project's royalty periods. Sorting it by STARTDATE
                    // defines the period numbering below, and its first row after that sort
                    // supplies the guarantee ratio for the pseudo-periods.
                    var royalty_dt = new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction).ExecuteDataTable("SELECT * FROM T_SHOPROYALTY WHERE 1 = 1" + selectSql, null, 0, 0);
                    // When revenue rows exist for the pseudo-periods -1 or 0, their output is
                    // built from the stored split data. Otherwise a before-start row is made from
                    // daily revenue only when such revenue can be found.
                    if (money_dt.Select("SHOPROYALTY_ID in (0,-1) and ACCOUNT_TYPE = 1000").Length > 0)
                    {
                        if (money_dt.Select("SHOPROYALTY_ID = -1 and ACCOUNT_TYPE = 1000").Length > 0)
                        {
                            //项目开始前
                            var _filter = "SHOPROYALTY_ID = -1 and ACCOUNT_TYPE = 1000";
                            // The descriptive fields come from the first matching row; the amounts
                            // are summed over all rows the filter matches. The description records
                            // the latest change time as "数据变更时间：" followed by the maximum
                            // RECORD_DATE.
                            var beforeModel = new AnnualSplitModel
                            {
                                SHOPROYALTY_ID = (-1),
                                BUSINESS_PERIOD = "项目开始前",
                                REGISTERCOMPACT_ID = (money_dt.Select(_filter)[0]["REGISTERCOMPACT_ID"].TryParseToInt(0)),
                                BUSINESSPROJECT_ID = (projectModel.BUSINESSPROJECT_ID),
                                BUSINESSPROJECT_NAME = (projectModel.BUSINESSPROJECT_NAME),
                                MERCHANTS_ID = (projectModel.MERCHANTS_ID),
                                MERCHANTS_NAME = (projectModel.MERCHANTS_NAME),
                                BUSINESS_TYPE = (projectModel.BUSINESS_TYPE),
                                SERVERPART_ID = (money_dt.Select(_filter)[0]["SERVERPART_ID"].ToString()),
                                SERVERPART_NAME = (money_dt.Select(_filter)[0]["SERVERPART_NAME"].ToString()),
                                SERVERPARTSHOP_ID = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_ID"].ToString()),
                                SERVERPARTSHOP_NAME = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_NAME"].ToString()),
                                STARTDATE = money_dt.Select(_filter)[0]["STARTDATE"].ToString().TranslateDateTime(),
                                ENDDATE = money_dt.Select(_filter)[0]["ENDDATE"].ToString().TranslateDateTime(),
                                REVENUE_AMOUNT = (money_dt.Compute("sum(REVENUE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                REVENUEDAILY_AMOUNT = (money_dt.Compute("sum(REVENUEDAILY_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                DIFDAILY_REVENUE = (money_dt.Compute("sum(DIFDAILY_REVENUE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                CIGARETTE_AMOUNT = (money_dt.Compute("sum(CIGARETTE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                ROYALTY_PRICE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                SUBROYALTY_PRICE = (money_dt.Compute("sum(SUBROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                TICKET_FEE = (money_dt.Compute("sum(TICKET_FEE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                ROYALTY_THEORY = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                SUBROYALTY_THEORY = (money_dt.Compute("sum(SUBROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                BUSINESSDAYS = (money_dt.Compute("sum(BUSINESSDAYS)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToInt(0)),
                                WATERELECTRIC_EXPENSE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 3000")).TryParseToDecimal(0)),
                                PROPERTY_FEE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 2000")).TryParseToDecimal(0)),
                                OTHER_EXPENSE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE in (4000,5000,9999)")).TryParseToDecimal(0)),
                                MERCHANT_PAYMENT = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 9000")).TryParseToDecimal(0)),
                                BIZPSPLITMONTH_DESC = "数据变更时间：" + money_dt.Compute("max(RECORD_DATE)", (_filter + " and ACCOUNT_TYPE = 1000")).ToString(),
                            };
                            // Leasing projects (type 2000) get no guarantee ratio. Other types
                            // borrow the ratio of the earliest royalty period, and the Rows.Count
                            // check makes sure that index [0] exists.
                            if (beforeModel.BUSINESS_TYPE != 2000 && royalty_dt.Rows.Count > 0)
                            {
                                beforeModel.GUARANTEERATIO = royalty_dt.Select("", "STARTDATE")[0]["GUARANTEERATIO"].TryParseToDecimal(0);
                            }
                            AnnualSplitModels.Add(beforeModel);
                        }
                        // The decoration free-rent period (royalty ID 0) is built the same way as
                        // the before-start row and, when both exist, is added after it.
                        if (money_dt.Select("SHOPROYALTY_ID = 0 and ACCOUNT_TYPE = 1000").Length > 0)
                        {
                            //装修免租期
                            var _filter = "SHOPROYALTY_ID = 0 and ACCOUNT_TYPE = 1000";
                            var decorateModel = new AnnualSplitModel
                            {
                                SHOPROYALTY_ID = (0),
                                BUSINESS_PERIOD = "装修免租期",
                                REGISTERCOMPACT_ID = (money_dt.Select(_filter)[0]["REGISTERCOMPACT_ID"].TryParseToInt(0)),
                                BUSINESSPROJECT_ID = (projectModel.BUSINESSPROJECT_ID),
                                BUSINESSPROJECT_NAME = (projectModel.BUSINESSPROJECT_NAME),
                                MERCHANTS_ID = (projectModel.MERCHANTS_ID),
                                MERCHANTS_NAME = (projectModel.MERCHANTS_NAME),
                                BUSINESS_TYPE = (projectModel.BUSINESS_TYPE),
                                SERVERPART_ID = (money_dt.Select(_filter)[0]["SERVERPART_ID"].ToString()),
                                SERVERPART_NAME = (money_dt.Select(_filter)[0]["SERVERPART_NAME"].ToString()),
                                SERVERPARTSHOP_ID = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_ID"].ToString()),
                                SERVERPARTSHOP_NAME = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_NAME"].ToString()),
                                STARTDATE = money_dt.Select(_filter)[0]["STARTDATE"].ToString().TranslateDateTime(),
                                ENDDATE = money_dt.Select(_filter)[0]["ENDDATE"].ToString().TranslateDateTime(),
                                REVENUE_AMOUNT = (money_dt.Compute("sum(REVENUE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                REVENUEDAILY_AMOUNT = (money_dt.Compute("sum(REVENUEDAILY_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                DIFDAILY_REVENUE = (money_dt.Compute("sum(DIFDAILY_REVENUE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                CIGARETTE_AMOUNT = (money_dt.Compute("sum(CIGARETTE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                ROYALTY_PRICE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                SUBROYALTY_PRICE = (money_dt.Compute("sum(SUBROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                TICKET_FEE = (money_dt.Compute("sum(TICKET_FEE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                ROYALTY_THEORY = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                SUBROYALTY_THEORY = (money_dt.Compute("sum(SUBROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                                BUSINESSDAYS = (money_dt.Compute("sum(BUSINESSDAYS)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToInt(0)),
                                WATERELECTRIC_EXPENSE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 3000")).TryParseToDecimal(0)),
                                PROPERTY_FEE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 2000")).TryParseToDecimal(0)),
                                OTHER_EXPENSE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE in (4000,5000,9999)")).TryParseToDecimal(0)),
                                MERCHANT_PAYMENT = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 9000")).TryParseToDecimal(0)),
                                BIZPSPLITMONTH_DESC = "数据变更时间：" + money_dt.Compute("max(RECORD_DATE)", (_filter + " and ACCOUNT_TYPE = 1000")).ToString(),
                            };
                            if (decorateModel.BUSINESS_TYPE != 2000 && royalty_dt.Rows.Count > 0)
                            {
                                decorateModel.GUARANTEERATIO = royalty_dt.Select("", "STARTDATE")[0]["GUARANTEERATIO"].TryParseToDecimal(0);
                            }
                            AnnualSplitModels.Add(decorateModel);
                        }
                    }
                    else
                    {
                        // This fallback finds the earliest valid daily revenue date, before the
                        // project start, among the daily revenue of shops that match the project's
                        // shops by area and trade. It runs only when the caller passed no
                        // BusinessDate. PROJECT_STARTDATE must have a value, otherwise .Value
                        // throws InvalidOperationException.
                        if (string.IsNullOrWhiteSpace(BusinessDate) && !string.IsNullOrWhiteSpace(projectModel.SERVERPARTSHOP_ID))
                        {
                            sql = string.Format(@"SELECT 
                                        MIN(STATISTICS_DATE),MAX(STATISTICS_DATE) 
                                    FROM 
                                        PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                                    WHERE 
                                        EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.SHOPTRADE AND 
                                            B.SERVERPARTSHOP_ID IN ({0})) AND REVENUEDAILY_STATE = 1 AND 
                                        STATISTICS_DATE < {1}", projectModel.SERVERPARTSHOP_ID, (projectModel.PROJECT_STARTDATE.Value.ToString("yyyyMMdd")));
                            var day_dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
                            // MIN over no rows still returns one row holding null, so the
                            // empty-string check is what detects "no earlier revenue".
                            if (day_dt.Rows.Count > 0 && day_dt.Rows[0][0].ToString() != "")
                            {
                                BusinessDate = day_dt.Rows[0][0].ToString().TranslateDateTime();
                            }
                        }
                        // This synthesized row carries only identity and dates, and all its
                        // amounts stay at their defaults. Its end date is the day before the
                        // project start, written with the current culture's short date format.
                        if (!string.IsNullOrWhiteSpace(BusinessDate))
                        {
                            var preModel = new AnnualSplitModel
                            {
                                SHOPROYALTY_ID = (-1),
                                BUSINESS_PERIOD = "项目开始前",
                                BUSINESSPROJECT_ID = (projectModel.BUSINESSPROJECT_ID),
                                BUSINESSPROJECT_NAME = (projectModel.BUSINESSPROJECT_NAME),
                                MERCHANTS_ID = (projectModel.MERCHANTS_ID),
                                MERCHANTS_NAME = (projectModel.MERCHANTS_NAME),
                                BUSINESS_TYPE = (projectModel.BUSINESS_TYPE),
                                REGISTERCOMPACT_ID = (projectModel.REGISTERCOMPACT_ID),
                                SERVERPARTSHOP_ID = (projectModel.SERVERPARTSHOP_ID),
                                SERVERPARTSHOP_NAME = (projectModel.SERVERPARTSHOP_NAME),
                                STARTDATE = (BusinessDate),
                                ENDDATE = (projectModel.PROJECT_STARTDATE.Value.AddDays(-1).ToShortDateString())
                            };
                            if (preModel.BUSINESS_TYPE != 2000 && royalty_dt.Rows.Count > 0)
                            {
                                preModel.GUARANTEERATIO = royalty_dt.Select("", "STARTDATE")[0]["GUARANTEERATIO"].TryParseToDecimal(0);
                            }
                            AnnualSplitModels.Add(preModel);
                        }
                    }

                    // Numbering starts at 1 and rises once per royalty row in start-date order.
                    // The first period is labelled "第1期", and PERIOD_INDEX carries the same
                    // number.
                    var royalty_count = 1;
                    foreach (DataRow dr in royalty_dt.Select("", "STARTDATE"))
                    {
                        // Unlike the pseudo-periods, the expense columns here sum ROYALTY_THEORY.
                        // Rows written by CreateShopExpense store the same value in both columns
                        // for expenses, but a 9000 payment of 500 has ROYALTY_PRICE 500 and
                        // ROYALTY_THEORY -500, so MERCHANT_PAYMENT here sums to -500.
                        var _filter = "SHOPROYALTY_ID = " + dr["SHOPROYALTY_ID"];
                        var model = new AnnualSplitModel
                        {
                            SHOPROYALTY_ID = (dr["SHOPROYALTY_ID"].TryParseToInt(0)),
                            BUSINESS_PERIOD = string.Format("第{0}期", royalty_count),
                            PERIOD_INDEX = Convert.ToInt16(royalty_count),
                            REGISTERCOMPACT_ID = (dr["REGISTERCOMPACT_ID"].TryParseToInt(0)),
                            BUSINESSPROJECT_ID = (projectModel.BUSINESSPROJECT_ID),
                            BUSINESSPROJECT_NAME = (projectModel.BUSINESSPROJECT_NAME),
                            MERCHANTS_ID = (projectModel.MERCHANTS_ID),
                            MERCHANTS_NAME = (projectModel.MERCHANTS_NAME),
                            BUSINESS_TYPE = (projectModel.BUSINESS_TYPE),
                            STARTDATE = dr["STARTDATE"].ToString().Split(' ')[0],
                            ENDDATE = dr["ENDDATE"].ToString().Split(' ')[0],
                            DAILY_AMOUNT = (dr["DAILY_AMOUNT"].TryParseToDecimal(0)),
                            REVENUE_AMOUNT = (money_dt.Compute("sum(REVENUE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            REVENUEDAILY_AMOUNT = (money_dt.Compute("sum(REVENUEDAILY_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            DIFDAILY_REVENUE = (money_dt.Compute("sum(DIFDAILY_REVENUE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            CIGARETTE_AMOUNT = (money_dt.Compute("sum(CIGARETTE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            ROYALTY_PRICE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            SUBROYALTY_PRICE = (money_dt.Compute("sum(SUBROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            TICKET_FEE = (money_dt.Compute("sum(TICKET_FEE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            ROYALTY_THEORY = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            SUBROYALTY_THEORY = (money_dt.Compute("sum(SUBROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            BUSINESSDAYS = (money_dt.Compute("sum(BUSINESSDAYS)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToInt(0)),
                            WATERELECTRIC_EXPENSE = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 3000")).TryParseToDecimal(0)),
                            PROPERTY_FEE = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 2000")).TryParseToDecimal(0)),
                            OTHER_EXPENSE = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE in (4000,5000,9999)")).TryParseToDecimal(0)),
                            MERCHANT_PAYMENT = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 9000")).TryParseToDecimal(0)),
                        };
                        // The grouped rows carry one RECORD_DATE each. The description takes the
                        // one from the first revenue row of the period rather than a maximum.
                        if (money_dt.Select(_filter + " and ACCOUNT_TYPE = 1000").Length > 0)
                        {
                            model.BIZPSPLITMONTH_DESC = "数据变更时间：" + money_dt.Select(_filter + " and ACCOUNT_TYPE = 1000")[0]["RECORD_DATE"].ToString();
                        }
                        // Location fields fall back in three steps. First a split row of this
                        // period, then the first split row of any period, and finally only the
                        // shop fields of the royalty record itself, leaving SERVERPART_ID and
                        // SERVERPART_NAME unset.
                        if (money_dt.Select(_filter).Length > 0)
                        {
                            model.SERVERPART_ID = money_dt.Select(_filter)[0]["SERVERPART_ID"].ToString();
                            model.SERVERPART_NAME = money_dt.Select(_filter)[0]["SERVERPART_NAME"].ToString();
                            model.SERVERPARTSHOP_ID = money_dt.Select(_filter)[0]["SERVERPARTSHOP_ID"].ToString();
                            model.SERVERPARTSHOP_NAME = money_dt.Select(_filter)[0]["SERVERPARTSHOP_NAME"].ToString();
                        }
                        else if (money_dt.Rows.Count > 0)
                        {
                            model.SERVERPART_ID = money_dt.Rows[0]["SERVERPART_ID"].ToString();
                            model.SERVERPART_NAME = money_dt.Rows[0]["SERVERPART_NAME"].ToString();
                            model.SERVERPARTSHOP_ID = money_dt.Rows[0]["SERVERPARTSHOP_ID"].ToString();
                            model.SERVERPARTSHOP_NAME = money_dt.Rows[0]["SERVERPARTSHOP_NAME"].ToString();
                        }
                        else
                        {
                            model.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString();
                            model.SERVERPARTSHOP_NAME = dr["SERVERPARTSHOP_NAME"].ToString();
                        }
                        // The stored figure is multiplied by 10000, so 12.5 becomes 125000.
                        // Non-leasing projects use MINTURNOVER and always take the guarantee ratio
                        // of the earliest period, not of this row. Leasing projects use RENTFEE
                        // instead.
                        if (projectModel.BUSINESS_TYPE != 2000)
                        {
                            model.MINTURNOVER = (dr["MINTURNOVER"].TryParseToDecimal(0)) * 10000;
                            model.GUARANTEERATIO = (royalty_dt.Select("", "STARTDATE")[0]["GUARANTEERATIO"].TryParseToDecimal(0));
                        }
                        else
                        {
                            model.MINTURNOVER = (dr["RENTFEE"].TryParseToDecimal(0)) * 10000;
                        }
                        AnnualSplitModels.Add(model);
                        royalty_count++;
                    }

                    // The after-end row is added last, so output runs -1, 0, the numbered periods
                    // by start date, then -2.
                    if (money_dt.Select("SHOPROYALTY_ID = -2 and ACCOUNT_TYPE = 1000").Length > 0)
                    {
                        //项目结束后
                        var _filter = "SHOPROYALTY_ID = -2 and ACCOUNT_TYPE = 1000";
                        AnnualSplitModels.Add(new AnnualSplitModel
                        {
                            SHOPROYALTY_ID = (-2),
                            BUSINESS_PERIOD = "项目结束后",
                            REGISTERCOMPACT_ID = (money_dt.Select(_filter)[0]["REGISTERCOMPACT_ID"].TryParseToInt(0)),
                            BUSINESSPROJECT_ID = (projectModel.BUSINESSPROJECT_ID),
                            BUSINESSPROJECT_NAME = (projectModel.BUSINESSPROJECT_NAME),
                            MERCHANTS_ID = (projectModel.MERCHANTS_ID),
                            MERCHANTS_NAME = (projectModel.MERCHANTS_NAME),
                            BUSINESS_TYPE = (projectModel.BUSINESS_TYPE),
                            SERVERPART_ID = (money_dt.Select(_filter)[0]["SERVERPART_ID"].ToString()),
                            SERVERPART_NAME = (money_dt.Select(_filter)[0]["SERVERPART_NAME"].ToString()),
                            SERVERPARTSHOP_ID = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_ID"].ToString()),
                            SERVERPARTSHOP_NAME = (money_dt.Select(_filter)[0]["SERVERPARTSHOP_NAME"].ToString()),
                            STARTDATE = money_dt.Select(_filter)[0]["STARTDATE"].ToString().TranslateDateTime(),
                            ENDDATE = money_dt.Select(_filter)[0]["ENDDATE"].ToString().TranslateDateTime(),
                            REVENUE_AMOUNT = (money_dt.Compute("sum(REVENUE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            REVENUEDAILY_AMOUNT = (money_dt.Compute("sum(REVENUEDAILY_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            DIFDAILY_REVENUE = (money_dt.Compute("sum(DIFDAILY_REVENUE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            CIGARETTE_AMOUNT = (money_dt.Compute("sum(CIGARETTE_AMOUNT)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            ROYALTY_PRICE = (money_dt.Compute("sum(ROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            SUBROYALTY_PRICE = (money_dt.Compute("sum(SUBROYALTY_PRICE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            TICKET_FEE = (money_dt.Compute("sum(TICKET_FEE)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            ROYALTY_THEORY = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            SUBROYALTY_THEORY = (money_dt.Compute("sum(SUBROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToDecimal(0)),
                            BUSINESSDAYS = (money_dt.Compute("sum(BUSINESSDAYS)", (_filter + " and ACCOUNT_TYPE = 1000")).TryParseToInt(0)),
                            WATERELECTRIC_EXPENSE = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 3000")).TryParseToDecimal(0)),
                            PROPERTY_FEE = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 2000")).TryParseToDecimal(0)),
                            OTHER_EXPENSE = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE in (4000,5000,9999)")).TryParseToDecimal(0)),
                            MERCHANT_PAYMENT = (money_dt.Compute("sum(ROYALTY_THEORY)", (_filter + " and ACCOUNT_TYPE = 9000")).TryParseToDecimal(0)),
                            BIZPSPLITMONTH_DESC = "数据变更时间：" + money_dt.Compute("max(RECORD_DATE)", (_filter + " and ACCOUNT_TYPE = 1000")).ToString(),
                        });
                    }

                    break;
            }

            // With DataType outside 1 and 2 the list is still empty here.
            return AnnualSplitModels;
        }

        /// <summary>
        /// 获取年度拆分
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="MerchantId"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public static List<AnnualSplitModel> GetMerchantSplit(Transaction transaction, string MerchantId, string ServerpartId,
            string StartDate, string EndDate)
        {
            // The merchant IDs pass through GetSafeIdList, so only numeric items reach the IN
            // list. This condition is always applied, whatever ServerpartId holds.
            var selectSql = " AND B.MERCHANTS_ID IN (" + GetSafeIdList(MerchantId) + ")";
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                // The service-area restriction goes through the contract table: a split row is
                // kept when its REGISTERCOMPACT_ID belongs to a contract in one of the listed
                // areas.
                selectSql += " AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT C WHERE A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND C.SERVERPART_ID IN (" + GetSafeIdList(ServerpartId) + "))";
            }
            
            var AnnualSplitModels = new List<AnnualSplitModel>();
            // Only revenue rows (ACCOUNT_TYPE 1000) in state 1 are grouped, per royalty period,
            // contract and project. Each group reports the earliest STARTDATE, the latest ENDDATE
            // and summed amounts, along with the project's dates and shop fields.
            var sql = string.Format(@"SELECT 
                    A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,A.BUSINESSPROJECT_ID,
                    B.BUSINESSPROJECT_NAME,B.MERCHANTS_ID,B.MERCHANTS_NAME,B.BUSINESS_TYPE,
                    MAX(A.SERVERPART_ID) AS SERVERPART_ID,MAX(A.SERVERPART_NAME) AS SERVERPART_NAME,
                    B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                    B.CLOSED_DATE,MIN(A.STARTDATE) AS STARTDATE,MAX(A.ENDDATE) AS ENDDATE,
                    SUM(A.REVENUE_AMOUNT) AS REVENUE_AMOUNT,SUM(A.ROYALTY_PRICE) AS ROYALTY_PRICE,
                    SUM(A.SUBROYALTY_PRICE) AS SUBROYALTY_PRICE,SUM(A.TICKET_FEE) AS TICKET_FEE,
                    SUM(A.ROYALTY_THEORY) AS ROYALTY_THEORY,SUM(A.SUBROYALTY_THEORY) AS SUBROYALTY_THEORY,
                    SUM(A.BUSINESSDAYS) AS BUSINESSDAYS 
                FROM 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    A.BIZPSPLITMONTH_STATE = 1 AND A.ACCOUNT_TYPE = 1000{0} 
                GROUP BY 
                    A.SHOPROYALTY_ID,A.REGISTERCOMPACT_ID,A.BUSINESSPROJECT_ID,B.PROJECT_STARTDATE,B.PROJECT_ENDDATE,
                    B.BUSINESSPROJECT_NAME,B.MERCHANTS_ID,B.MERCHANTS_NAME,B.BUSINESS_TYPE,B.CLOSED_DATE,
                    B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME", selectSql);
            var dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
            // The project IDs found drive two further lookups. holiday_dt holds the
            // T_BUSINESSANALYSIS rows with HOLIDAY_TYPE 0, whose BUSINESS_STARTDATE and
            // BUSINESS_ENDDATE take priority as a project's business dates.
            var businessIds = CommonHelper.JoinListFromDataTable(dt, "BUSINESSPROJECT_ID");
            sql = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSANALYSIS WHERE " + GARNETO.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", businessIds) + " AND HOLIDAY_TYPE = 0";
            var holiday_dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                // royalty_dt holds every royalty period of the found projects. shop_dt holds the
                // shop records; their IDs are split apart first, since one project's
                // SERVERPARTSHOP_ID can be a comma-separated list.
                var royalty_dt = new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction).FillDataTable("WHERE " + GARNETO.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", businessIds), null, 0, 0);
                var shopIds = CommonHelper.JoinStrFromDataTable(dt, "SERVERPARTSHOP_ID", ",").Split(',').ToList();
                var shopfilter = "WHERE " + GARNETO.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", shopIds);
                var shop_dt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable(shopfilter, null, 0, 0);
                // One pass per distinct project, shop and project-date combination. Projects with
                // the latest end date come first, and ties are broken by earliest start.
                foreach (DataRow tmpDr in dt.DefaultView.ToTable(true, new string[] { "BUSINESSPROJECT_ID", "SERVERPARTSHOP_ID", "PROJECT_STARTDATE", "PROJECT_ENDDATE" }).Select("", "PROJECT_ENDDATE desc,PROJECT_STARTDATE"))
                {
                    // These values are reset for each project. royalty_count numbers its periods,
                    // and the shop state defaults to 1000 until the shop lookup below changes it.
                    var royalty_count = 0;
                    var shopBusinessState = 1000;
                    var shopBusinessDate = "";
                    var closedate = "";
                    var _filter = "BUSINESSPROJECT_ID = " + tmpDr[0];
                    // A holiday-table row gives the business dates directly. Otherwise, for a
                    // project with shops and non-zero revenue, the whole project is skipped unless
                    // some row overlaps the StartDate and EndDate window, compared as "yyyyMMdd"
                    // numbers. A project with neither keeps empty business dates.
                    if (holiday_dt.Select(_filter).Length > 0)
                    {
                        shopBusinessDate = holiday_dt.Select(_filter)[0]["BUSINESS_STARTDATE"].ToString().TranslateDateTime();
                        closedate = holiday_dt.Select(_filter)[0]["BUSINESS_ENDDATE"].ToString().TranslateDateTime();
                    }
                    else if (tmpDr[1].ToString() != "" && dt.Compute("sum(REVENUE_AMOUNT)", _filter).TryParseToDecimal(0) != 0)
                    {
                        if (!string.IsNullOrWhiteSpace(StartDate))
                        {
                            if (dt.Select(_filter + " and ENDDATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd")).Length <= 0)
                            {
                                continue;
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(EndDate))
                        {
                            if (dt.Select(_filter + " and STARTDATE <= " + DateTime.Parse(EndDate).ToString("yyyyMMdd")).Length <= 0)
                            {
                                continue;
                            }
                        }
                        // The helper returns a pair whose label is used as the business start date
                        // and whose value as the closing date.
                        var date_model = RevenueHelper.GetBusinessStartDate(transaction, "", tmpDr[1].ToString());
                        shopBusinessDate = date_model.label;
                        closedate = date_model.value;
                    }

                    //系统中已经删除该业态，设为停业
                    if (shop_dt.Select("SERVERPARTSHOP_ID in (" + tmpDr[1] + ")").Length > 0)
                    {
                        // The state changes only when shop records exist but none is in state
                        // 1000. State 2000 is chosen ahead of 3000, and any other state becomes
                        // 1010. A project with no shop record keeps 1000.
                        if (shop_dt.Select("SERVERPARTSHOP_ID in (" + tmpDr[1] + ") and BUSINESS_STATE = 1000").Length <= 0)
                        {
                            if (shop_dt.Select("SERVERPARTSHOP_ID in (" + tmpDr[1] + ") and BUSINESS_STATE = 2000").Length > 0)
                            {
                                shopBusinessState = 2000;
                            }
                            else if (shop_dt.Select("SERVERPARTSHOP_ID in (" + tmpDr[1] + ") and BUSINESS_STATE = 3000").Length > 0)
                            {
                                shopBusinessState = 3000;
                            }
                            else
                            {
                                shopBusinessState = 1010;
                            }
                        }
                    }

                    // The project's rows are processed in start-date order, which is the order
                    // royalty_count follows.
                    foreach (DataRow dr in dt.Select(_filter, "STARTDATE,ENDDATE"))
                    {
                        DataRow royalty_dr = null;
                        var startdate = dr["STARTDATE"].ToString().TranslateDateTime();
                        var enddate = dr["ENDDATE"].ToString().TranslateDateTime();
                        // A row that matches a royalty record increments royalty_count before the
                        // window check. A period outside the window still consumes its number, so
                        // the numbering of later periods does not depend on the requested dates.
                        if (royalty_dt.Select(_filter + " and SHOPROYALTY_ID = " + dr["SHOPROYALTY_ID"]).Length > 0)
                        {
                            royalty_dr = royalty_dt.Select(_filter + " and SHOPROYALTY_ID = " + dr["SHOPROYALTY_ID"])[0];
                            royalty_count++;
                            if (!string.IsNullOrWhiteSpace(StartDate))
                            {
                                // A matched period is dropped when its royalty end date falls
                                // before StartDate, or when its start date falls after EndDate.
                                if (Convert.ToDateTime(royalty_dr["ENDDATE"]) < DateTime.Parse(StartDate))
                                {
                                    continue;
                                }
                            }
                            if (!string.IsNullOrWhiteSpace(EndDate))
                            {
                                if (Convert.ToDateTime(royalty_dr["STARTDATE"]) > DateTime.Parse(EndDate))
                                {
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            bool IsExistsRoy = false;
                            // A decoration row (royalty ID 0) is kept regardless of the window
                            // when its start is on or after the first royalty period's start and
                            // the requested window lies inside that first period. This lookup
                            // needs at least one royalty record for the project.
                            if (dr["SHOPROYALTY_ID"].ToString() == "0")
                            {
                                var tmp_startdate = Convert.ToDateTime(royalty_dt.Select(_filter, "STARTDATE")[0]["STARTDATE"]);
                                var tmp_enddate = Convert.ToDateTime(royalty_dt.Select(_filter, "STARTDATE")[0]["ENDDATE"]);
                                if (DateTime.Parse(startdate) >= tmp_startdate)
                                {
                                    if (string.IsNullOrWhiteSpace(StartDate) || Convert.ToDateTime(StartDate) >= tmp_startdate)
                                    {
                                        if (string.IsNullOrWhiteSpace(EndDate) || Convert.ToDateTime(EndDate) <= tmp_enddate)
                                        {
                                            IsExistsRoy = true;
                                        }
                                    }
                                }
                            }
                            // A row not kept by that rule is checked against the window using its
                            // own aggregated dates. It is skipped when it ends before StartDate or
                            // starts after EndDate.
                            if ((!IsExistsRoy && !string.IsNullOrWhiteSpace(StartDate) && Convert.ToDateTime(enddate) < DateTime.Parse(StartDate))
                                || (!IsExistsRoy && !string.IsNullOrWhiteSpace(EndDate) && Convert.ToDateTime(startdate) > DateTime.Parse(EndDate)))
                            {
                                continue;
                            }
                        }
                        var _period = new AnnualSplitModel();
                        // PERIOD_INDEX is set only for rows tied to a real royalty record;
                        // pseudo-period rows get null.
                        _period.PERIOD_INDEX = royalty_dr != null ? (short)royalty_count : (short?)null;
                        _period.SHOPROYALTY_ID = (dr["SHOPROYALTY_ID"].TryParseToInt(0));
                        _period.REGISTERCOMPACT_ID = (dr["REGISTERCOMPACT_ID"].TryParseToInt(0));
                        _period.BUSINESSPROJECT_ID = (dr["BUSINESSPROJECT_ID"].TryParseToInt(0));
                        _period.BUSINESSPROJECT_NAME = (dr["BUSINESSPROJECT_NAME"].ToString());
                        _period.MERCHANTS_ID = (dr["MERCHANTS_ID"].TryParseToInt(0));
                        _period.MERCHANTS_NAME = (dr["MERCHANTS_NAME"].ToString());
                        _period.SERVERPART_ID = (dr["SERVERPART_ID"].ToString());
                        _period.SERVERPART_NAME = (dr["SERVERPART_NAME"].ToString());
                        _period.SERVERPARTSHOP_ID = (dr["SERVERPARTSHOP_ID"].ToString());
                        _period.SERVERPARTSHOP_NAME = (dr["SERVERPARTSHOP_NAME"].ToString());
                        _period.BUSINESS_TYPE = (dr["BUSINESS_TYPE"].TryParseToInt(0));
                        _period.BUSINESS_STATE = (short)shopBusinessState;

                        // The royalty record's own dates, with the time part cut off, take
                        // priority over the aggregated split dates when a record matched.
                        _period.STARTDATE = royalty_dr == null ? startdate : royalty_dr["STARTDATE"].ToString().Split(' ')[0];
                        _period.ENDDATE = royalty_dr == null ? enddate : royalty_dr["ENDDATE"].ToString().Split(' ')[0];

                        _period.CLOSED_DATE = dr["CLOSED_DATE"].ToString().TranslateDateTime();

                        _period.REVENUE_AMOUNT = (dr["REVENUE_AMOUNT"].TryParseToDecimal(0));
                        _period.ROYALTY_PRICE = (dr["ROYALTY_PRICE"].TryParseToDecimal(0));
                        _period.SUBROYALTY_PRICE = (dr["SUBROYALTY_PRICE"].TryParseToDecimal(0));
                        _period.TICKET_FEE = (dr["TICKET_FEE"].TryParseToDecimal(0));
                        _period.ROYALTY_THEORY = (dr["ROYALTY_THEORY"].TryParseToDecimal(0));
                        _period.SUBROYALTY_THEORY = (dr["SUBROYALTY_THEORY"].TryParseToDecimal(0));
                        _period.BUSINESSDAYS = (dr["BUSINESSDAYS"].TryParseToInt(0));

                        _period.BUSINESS_STARTDATE = (shopBusinessDate);
                        _period.BUSINESS_ENDDATE = (closedate);
                        // Label for each row: -1 is "项目开始前", 0 is "装修免租期", -2 is "项目结束后", and any
                        // other ID becomes "第N期" using the running royalty_count.
                        switch (_period.SHOPROYALTY_ID)
                        {
                            case -1: _period.BUSINESS_PERIOD = "项目开始前"; break;
                            case 0: _period.BUSINESS_PERIOD = "装修免租期"; break;
                            case -2: _period.BUSINESS_PERIOD = "项目结束后"; break;
                            default: _period.BUSINESS_PERIOD = "第" + royalty_count + "期"; break;
                        }

                        // Leasing rows take MINTURNOVER from the rent fee times 10000 and get no
                        // guarantee ratio. Rows without a royalty record get no MINTURNOVER in
                        // either branch.
                        if (dr["BUSINESS_TYPE"].ToString() == "2000")
                        {
                            //租赁项目
                            if (royalty_dr != null)
                            {
                                _period.MINTURNOVER = (royalty_dr["RENTFEE"].TryParseToDecimal(0)) * 10000;
                            }
                        }
                        else
                        {
                            if (royalty_dr != null)
                            {
                                _period.MINTURNOVER = (royalty_dr["MINTURNOVER"].TryParseToDecimal(0)) * 10000;
                                _period.GUARANTEERATIO = (royalty_dr["GUARANTEERATIO"].TryParseToDecimal(0));
                            }
                            else
                            {
                                // This condition covers -1, 0 and -2, and gives all unmatched
                                // pseudo-period rows the guarantee ratio of the project's earliest
                                // royalty period.
                                if (_period.SHOPROYALTY_ID <= 0)
                                {
                                    _period.GUARANTEERATIO = (royalty_dt.Select(_filter, "STARTDATE")[0]["GUARANTEERATIO"].TryParseToDecimal(0));
                                }
                                else if (_period.SHOPROYALTY_ID == -2)
                                {
                                    _period.GUARANTEERATIO = (royalty_dt.Select(_filter, "ENDDATE desc")[0]["GUARANTEERATIO"].TryParseToDecimal(0));
                                }
                            }
                        }

                        AnnualSplitModels.Add(_period);
                    }
                }
            }
            return AnnualSplitModels;
        }

        /// <summary>
        /// 月度结算审批并启动操作审批
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="approvalModel"></param>
        /// <param name="bizpsplitMonthModel"></param>
        /// <param name="nextApproveState"></param>
        /// <param name="SourcePlatform"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool ApplyMonthAccountProinst(Transaction transaction, BUSINESSAPPROVALModel approvalModel,
            BIZPSPLITMONTHModel bizpsplitMonthModel, int? nextApproveState, string SourcePlatform, ref string errorMsg)
        {
            // An approval that already has an ID is a resubmission. Only then is an application
            // record added to the approval history below.
            var isUpdateOper = approvalModel.BUSINESSAPPROVAL_ID.HasValue ? true : false;
            // The split record is set to state 2 and saved first. A new record gets its sequence
            // ID here, and that ID then becomes the approval's BUSINESSPROCESS_ID. A failed save
            // stops the method before any approval data is touched.
            bizpsplitMonthModel.BIZPSPLITMONTH_STATE = 2;
            if (!SynchroBIZPSPLITMONTH(transaction, bizpsplitMonthModel))
            {
                return false;
            }

            approvalModel.BUSINESSPROCESS_ID = bizpsplitMonthModel.BIZPSPLITMONTH_ID;
            // The accept code joins operation type and process ID, so type 12 and process 345 give
            // "12-345".
            approvalModel.ACCEPT_CODE = string.Format("{0}-{1}", approvalModel.OPERATION_TYPE, approvalModel.BUSINESSPROCESS_ID);
            // A missing start date is filled with the current time in the current culture's
            // default format.
            if (string.IsNullOrWhiteSpace(approvalModel.BUSINESS_STARTDATE))
            {
                approvalModel.BUSINESS_STARTDATE = DateTime.Now.ToString();
            }

            // The route lookup asks for valid routes of this operation type in the apply state.
            // The first route found supplies the next state and the route name.
            var searchModel = new SearchModel<APPROVALROUTEModel>()
            {
                SearchParameter = new APPROVALROUTEModel()
                {
                    OPERATION_TYPE = approvalModel.OPERATION_TYPE,
                    APPROVALROUTE_STATE = (int)BizProinstState.ApplyState,
                    APPROVALROUTE_VALID = (int)BuzTrueOrFalse.True,
                }
            };
            var routeList = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, searchModel);
            if (routeList.Count > 0)
            {
                // An explicit nextApproveState overrides the route's NEXT_STATE. The reject fields
                // are cleared so that a resubmitted flow carries no earlier rejection reason.
                approvalModel.BUSINESSAPPROVAL_STATE = nextApproveState == null ? routeList[0].NEXT_STATE : nextApproveState;
                approvalModel.REJECTSTAFF_NAME = "";
                approvalModel.REJECT_INFO = "";
                approvalModel.REJECT_TYPE = null;

                // When the caller named no approvers, they come from the detailed route for this
                // area and shop. IDs and names are joined into two comma lists in the same order.
                // Without such a route nothing is written to the approval, although the split
                // record has already been saved in state 2 within the transaction.
                if (string.IsNullOrWhiteSpace(approvalModel.APPOVED_IDS))
                {
                    var routeModel = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, approvalModel.OPERATION_TYPE,
                        (int)BizProinstState.ApplyState, (int)BuzTrueOrFalse.True, true,
                        approvalModel.SERVERPART_IDS, approvalModel.SERVERPARTSHOP_ID);
                    if (routeModel != null && routeModel.APPROVALROUTE_ID != null)
                    {
                        approvalModel.APPOVED_IDS = "";
                        approvalModel.APPOVED_NAME = "";
                        foreach (var user in routeModel.UserList)
                        {
                            approvalModel.APPOVED_IDS += (approvalModel.APPOVED_IDS == "" ? "" : ",") + user.USER_ID;
                            approvalModel.APPOVED_NAME += (approvalModel.APPOVED_NAME == "" ? "" : ",") + user.USER_NAME;
                        }
                        BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approvalModel);
                    }
                    else
                    {
                        errorMsg = "下一环节信息不存在，请配置后再审批！";
                        return false;
                    }
                }
                else
                {
                    BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approvalModel);
                }

                // The history record has type 1000. MOBILE_APPROVE is true only when
                // SourcePlatform equals "minProgram" exactly, a case-sensitive comparison.
                if (isUpdateOper)
                {
                    var applyModel = new APPLYAPPROVEModel
                    {
                        TABLE_ID = approvalModel.BUSINESSAPPROVAL_ID,
                        TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                        APPLYAPPROVE_TYPE = 1000,
                        APPLYAPPROVE_NAME = routeList[0].APPROVALROUTE_NAME,
                        APPLYAPPROVE_INFO = approvalModel.BUSINESSAPPROVAL_DESC,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        STAFF_ID = approvalModel.STAFF_ID,
                        STAFF_NAME = approvalModel.STAFF_NAME,
                        MOBILE_APPROVE = (short)(SourcePlatform == "minProgram" ? BuzTrueOrFalse.True : BuzTrueOrFalse.False)
                    };
                    if (!APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyModel))
                    {
                        return false;
                    }
                }

                // The message call casts BUSINESSAPPROVAL_ID, OPERATION_TYPE,
                // BUSINESSAPPROVAL_STATE and STAFF_ID to int. Any of them still null at this point
                // throws InvalidOperationException.
                FinanceHelper.PushMessage((int)approvalModel.BUSINESSAPPROVAL_ID, approvalModel.BUSINESSPROCESS_NAME, 1,
                        (int)approvalModel.OPERATION_TYPE, false, (int)approvalModel.BUSINESSAPPROVAL_STATE, (int)approvalModel.STAFF_ID,
                        approvalModel.STAFF_NAME, approvalModel.APPOVED_IDS, (int)approvalModel.STAFF_ID, approvalModel.STAFF_NAME, approvalModel.ACCEPT_CODE);
            }
            else
            {
                errorMsg = "业务环节信息不存在，请配置后再审批！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 月度结算审批通过
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="errorMsg"></param>
        /// <param name="businessApprovalID"></param>
        /// <param name="curProinstState"></param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="approveedInfo"></param>
        /// <param name="nextStaffId"></param>
        /// <param name="nextApproveState"></param>
        /// <param name="SourcePlatform"></param>
        /// <returns></returns>
        public static bool ApproveMonthAccountProinst(Transaction transaction, ref string errorMsg, int businessApprovalID,
            int curProinstState, int? approveedStaffId, string approveedStaffName, string approveedInfo, int? nextStaffId, int? nextApproveState, string SourcePlatform)
        {
            var approvalModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (approvalModel != null && approvalModel.BUSINESSAPPROVAL_ID != null)
            {
                // This rejects stale requests. If the stored state has already moved past the
                // state the caller acted on, another approver got there first.
                if (approvalModel.BUSINESSAPPROVAL_STATE > curProinstState)
                {
                    errorMsg = "流程环节已发生变化，请重新打开流程！";
                    return false;
                }
                // BUSINESSPROCESS_ID holds the split record's ID, written there by
                // ApplyMonthAccountProinst.
                var model = GetBIZPSPLITMONTHDetail(transaction, approvalModel.BUSINESSPROCESS_ID.Value);

                //检查月度拆分在此环节之前的数据是否还存在审批中状态
                var sql = string.Format(@"SELECT 
	                    A.BIZPSPLITMONTH_ID,A.STATISTICS_MONTH,B.BUSINESSAPPROVAL_STATE 
                    FROM PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                    WHERE A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND B.OPERATION_TYPE = 12 AND 
                        A.BIZPSPLITMONTH_STATE = 2 AND B.BUSINESSAPPROVAL_STATE NOT IN (0,3000) AND 
                        A.BUSINESSPROJECT_ID = {0} AND A.SHOPROYALTY_ID = {1} AND A.STATISTICS_MONTH <= {2}",
                        model.BUSINESSPROJECT_ID, model.SHOPROYALTY_ID, model.STATISTICS_MONTH.Replace("/", ""));
                // The query finds all in-progress split records of the same project and royalty
                // period up to this month. These are records in split state 2 whose operation-12
                // approval is in neither state 0 nor 3000.
                var month_dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
                // The earliest such month at or below the current route state must be this
                // record's own month. Otherwise an earlier pending month is named in the error and
                // has to be settled first. The month is compared as "yyyy/MM" text.
                var pendingMonth = DateTime.Parse(month_dt.Select("BUSINESSAPPROVAL_STATE <= " + curProinstState.ToString(), "STATISTICS_MONTH")[0]["STATISTICS_MONTH"].ToString().TranslateDateTime()).ToString("yyyy/MM");
                if (pendingMonth != model.STATISTICS_MONTH)
                {
                    errorMsg = "请先完成" + pendingMonth + "月度结算审批！";
                    return false;
                }

                // The history record's type is the state being approved, so
                // RejectMonthAccountProinst can later find who acted at that state.
                var applyModel = new APPLYAPPROVEModel
                {
                    TABLE_ID = approvalModel.BUSINESSAPPROVAL_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                    APPLYAPPROVE_TYPE = curProinstState,
                    APPLYAPPROVE_INFO = approveedInfo,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = approveedStaffId,
                    STAFF_NAME = approveedStaffName,
                    MOBILE_APPROVE = (short)(SourcePlatform == "minProgram" ? BuzTrueOrFalse.True : BuzTrueOrFalse.False)
                };
                var searchModel = new SearchModel<APPROVALROUTEModel>()
                {
                    SearchParameter = new APPROVALROUTEModel()
                    {
                        OPERATION_TYPE = approvalModel.OPERATION_TYPE,
                        APPROVALROUTE_STATE = curProinstState,
                        APPROVALROUTE_VALID = (int)BuzTrueOrFalse.True,
                    }
                };
                var routeList = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, searchModel);
                if (routeList.Count > 0)
                {
                    // Both the route name and the default next state come from the first route
                    // found for the current state.
                    applyModel.APPLYAPPROVE_NAME = routeList[0].APPROVALROUTE_NAME;
                    //审批通过，转入到下一环节
                    approvalModel.BUSINESSAPPROVAL_STATE = nextApproveState == null ? routeList[0].NEXT_STATE : nextApproveState;
                    approvalModel.REJECTSTAFF_NAME = "";
                    approvalModel.REJECT_INFO = "";
                    approvalModel.REJECT_TYPE = null;
                    // NEXT_STATE 9000 is the route's final step. The check reads the route's value
                    // even when nextApproveState replaced the state that was saved.
                    if (routeList[0].NEXT_STATE == 9000)
                    {
                        //修改月度数据审批结束时间
                        approvalModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                        BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approvalModel);
                        APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyModel);

                        if (model != null && model.BIZPSPLITMONTH_ID != null)
                        {
                            // Final approval turns this month's shop expenses into split rows
                            // (CreateBIZData true) and marks those expenses as cleared.
                            CreateShopExpense(transaction, model, (int)approvalModel.BUSINESSAPPROVAL_ID,
                                approvalModel.STAFF_ID, approvalModel.STAFF_NAME, SourcePlatform, true);

                            //如果该商户在一个月内累计审批了多次月度结算，则后面的会自动冲抵前面的月度结算
                            var monthModels = GetBIZPSPLITMONTHList(transaction, new SearchModel<BIZPSPLITMONTHModel>()
                            {
                                SearchParameter = new BIZPSPLITMONTHModel()
                                {
                                    BUSINESSPROJECT_ID = (model.BUSINESSPROJECT_ID),
                                    SHOPROYALTY_ID = (model.SHOPROYALTY_ID),
                                    STATISTICS_MONTH_End = (model.STATISTICS_MONTH),
                                    BIZPSPLITMONTH_STATE = 1
                                },
                                PageIndex = 1,
                                PageSize = 100,
                                SortStr = "STATISTICS_MONTH desc"
                            });
                            // The newest of those records receives this model's correction
                            // figures. Its cumulative fields are recomputed over the fetched
                            // records up to this month; for example, mobile corrections of 100, 50
                            // and 20 give an ACCMOBILEPAY_CORRECT of 170. The updated record is
                            // then saved.
                            if (monthModels.Count > 0)
                            {
                                var curMonth = TypeParseExtenions.TryParseToInt(model.STATISTICS_MONTH.Replace("/", ""), 0);
                                monthModels[0].MOBILEPAY_CORRECT = model.MOBILEPAY_CORRECT;
                                monthModels[0].CASHPAY_CORRECT = model.CASHPAY_CORRECT;
                                monthModels[0].ACCMOBILEPAY_CORRECT = (double)monthModels.Where(o => o.STATISTICS_MONTH.Replace("/", "").TryParseToInt(0) <= curMonth).Sum(o => o.MOBILEPAY_CORRECT.TryParseToDecimal(0));
                                monthModels[0].ACCCASHPAY_CORRECT = (double)monthModels.Where(o => o.STATISTICS_MONTH.Replace("/", "").TryParseToInt(0) <= curMonth).Sum(o => o.CASHPAY_CORRECT.TryParseToDecimal(0));
                                SynchroBIZPSPLITMONTH(transaction, monthModels[0]);

                                //月度结算完成后，直接执行一次经营项目拆分，否则容易导致项目拆分无法合账和判断开业商户是否立即执行月度结算
                                if (model.ENDDATE.StartsWith(model.STATISTICS_MONTH))
                                {
                                    BUSINESSPROJECTSPLITHelper.CreateSingleProjectSplit(transaction, "", "", model.BUSINESSPROJECT_ID.ToString(), model.ENDDATE, model.ENDDATE, "", "");
                                }
                            }
                            else
                            {
                                errorMsg = "经营项目月度拆分数据不存在，请重新生成后再审批！";
                                return false;
                            }
                        }
                        else
                        {
                            errorMsg = "经营项目月度拆分数据不存在，请重新生成后再审批！";
                            return false;
                        }
                    }
                    else
                    {
                        // For intermediate steps, an explicit next staff member takes precedence.
                        // If that user is not found, the approvers stay as they were but the
                        // approval and history are still saved.
                        if (nextStaffId != null)
                        {
                            var userModel = USERHelper.GetUSERDetail(transaction, nextStaffId.Value, false);
                            if (userModel != null && userModel.USER_ID != null)
                            {
                                approvalModel.APPOVED_IDS = userModel.USER_ID.ToString();
                                approvalModel.APPOVED_NAME = userModel.USER_NAME;
                            }
                            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approvalModel);
                            APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyModel);
                        }
                        else if (approvalModel.UserList != null && approvalModel.UserList.Count > 0)
                        {
                            //更新下一环节的审批人
                            approvalModel.APPOVED_IDS = "";
                            approvalModel.APPOVED_NAME = "";
                            foreach (var user in approvalModel.UserList)
                            {
                                approvalModel.APPOVED_IDS += (approvalModel.APPOVED_IDS == "" ? "" : ",") + user.USER_ID;
                                approvalModel.APPOVED_NAME += (approvalModel.APPOVED_NAME == "" ? "" : ",") + user.USER_NAME;
                            }
                            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approvalModel);
                            APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyModel);
                        }
                        else
                        {
                            errorMsg = "下一环节信息不存在，请配置后再审批！";
                            return false;
                        }
                    }

                    // The approvers' messages go out after every successful step, whether final or
                    // intermediate.
                    FinanceHelper.PushMessage(businessApprovalID, approvalModel.BUSINESSPROCESS_NAME, 1,
                        (int)approvalModel.OPERATION_TYPE, true, (int)approvalModel.BUSINESSAPPROVAL_STATE,
                        (int)approvalModel.STAFF_ID, approvalModel.STAFF_NAME, approvalModel.APPOVED_IDS,
                        approveedStaffId, approveedStaffName, approvalModel.ACCEPT_CODE);
                }
                else
                {
                    errorMsg = "业务环节信息不存在，请配置后再审批！";
                    return false;
                }
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 月度结算退回
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="errorMsg"></param>
        /// <param name="rejectType"></param>
        /// <param name="businessApprovalID"></param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="approveedInfo"></param>
        /// <param name="targetProinstState"></param>
        /// <param name="endReject"></param>
        /// <param name="SourcePlatform"></param>
        /// <returns></returns>
        public static bool RejectMonthAccountProinst(Transaction transaction, ref string errorMsg, int rejectType, int businessApprovalID,
            int? approveedStaffId, string approveedStaffName, string approveedInfo, int targetProinstState, bool endReject, string SourcePlatform)
        {
            var approvalModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (approvalModel != null && approvalModel.BUSINESSAPPROVAL_ID != null)
            {
                // The guards run in a fixed order. First, rejecting to the state the flow is
                // already in is refused as a stale request.
                if (approvalModel.BUSINESSAPPROVAL_STATE == targetProinstState)
                {
                    errorMsg = "流程环节已变更，请刷新后再操作！";
                    return false;
                }

                // A finished flow (state 9000) can be rejected only to state 0 or with endReject
                // set.
                if (approvalModel.BUSINESSAPPROVAL_STATE == 9000 && targetProinstState > 0 && !endReject)
                {
                    errorMsg = "流程已办结，无法进行此操作！";
                    return false;
                }

                // State 3000 means already rejected, so a second rejection is refused.
                if (approvalModel.BUSINESSAPPROVAL_STATE == 3000)
                {
                    errorMsg = "流程已驳回，请勿重复操作！";
                    return false;
                }

                // The source route is read before the state is overwritten, because its name is
                // needed for the history record. It is looked up under the fixed MonthAccountSplit
                // operation type.
                var _fromProinstModel = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null,
                    (int)OperationType.MonthAccountSplit, approvalModel.BUSINESSAPPROVAL_STATE, (int)BuzTrueOrFalse.True, false, "", "");
                // The old state is kept for the BackTo history record's REJECT_TYPE.
                var curProinstState = (int)approvalModel.BUSINESSAPPROVAL_STATE;

                #region 审批数据更新
                approvalModel.BUSINESSAPPROVAL_STATE = targetProinstState;
                approvalModel.REJECT_TYPE = (short)rejectType;
                // Target 0 ends the flow. It stamps the end date, stores RejectState as the state
                // instead of 0, and clears the approvers.
                if (targetProinstState == 0)
                {
                    approvalModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                    approvalModel.BUSINESSAPPROVAL_STATE = (int)BizProinstState.RejectState;

                    //清空审批人
                    approvalModel.APPOVED_IDS = "";
                    approvalModel.APPOVED_NAME = "";
                }
                //直接驳回到审批开始环节
                else if (targetProinstState == (int)BizProinstState.ApplyState)
                {
                    //设置申请人为审批人
                    approvalModel.APPOVED_IDS = (approvalModel.STAFF_ID.TryParseToString());
                    approvalModel.APPOVED_NAME = (approvalModel.STAFF_NAME);
                }
                else
                {
                    // For an intermediate target state, the latest history record of that state
                    // names the person who acted there, and that person becomes the approver. With
                    // no such record the approvers stay unchanged.
                    var applySearch = new SearchModel<APPLYAPPROVEModel>()
                    {
                        SearchParameter = new APPLYAPPROVEModel()
                        {
                            TABLE_ID = approvalModel.BUSINESSAPPROVAL_ID,
                            TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                            APPLYAPPROVE_TYPE = targetProinstState
                        },
                        PageIndex = 1,
                        PageSize = 9999,
                        SortStr = "APPLYAPPROVE_DATE desc"
                    };
                    var approveList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, applySearch);
                    if (approveList.Count > 0)
                    {
                        approvalModel.APPOVED_IDS = (approveList[0].STAFF_ID).ToString();
                        approvalModel.APPOVED_NAME = (approveList[0].STAFF_NAME);
                    }
                }
                // Whoever rejected and why is stored on the approval itself, in addition to the
                // history record below.
                approvalModel.REJECTSTAFF_NAME = approveedStaffName;
                approvalModel.REJECT_INFO = approveedInfo;
                if (!BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approvalModel))
                {
                    return true;
                }
                #endregion

                #region 驳回审批记录新增
                // The history record is typed RejectState and named after the source route with
                // "驳回" appended.
                var applyModel = new APPLYAPPROVEModel
                {
                    TABLE_ID = approvalModel.BUSINESSAPPROVAL_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                    APPLYAPPROVE_TYPE = (int)BizProinstState.RejectState,
                    APPLYAPPROVE_NAME = _fromProinstModel.APPROVALROUTE_NAME + "驳回",
                    APPLYAPPROVE_INFO = approveedInfo,
                    APPLYAPPROVE_DATE = (DateTime.Now.ToString()),
                    STAFF_ID = approveedStaffId,
                    STAFF_NAME = approveedStaffName,
                    MOBILE_APPROVE = (short)(SourcePlatform == "minProgram" ? BuzTrueOrFalse.True : BuzTrueOrFalse.False)
                };
                // Only a BackTo rejection records who rejected and from which state and route, so
                // the flow can be returned to that point.
                if (rejectType == (int)RejectType.BackTo)
                {
                    applyModel.REJECT_ID = approveedStaffId;
                    applyModel.REJECT_STAFF = approveedStaffName;
                    applyModel.REJECT_TYPE = curProinstState;
                    applyModel.REJECT_NAME = _fromProinstModel.APPROVALROUTE_NAME;
                }
                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyModel);
                #endregion

                #region 消息提示
                //重走流程
                if (targetProinstState > 0)
                {
                    //审批开始环节
                    if (targetProinstState == (int)BizProinstState.ApplyState)
                    {
                        FinanceHelper.PushMessage(businessApprovalID, approvalModel.BUSINESSPROCESS_NAME, 2,
                        (int)approvalModel.OPERATION_TYPE, false, (int)approvalModel.BUSINESSAPPROVAL_STATE,
                        (int)approvalModel.STAFF_ID, approvalModel.STAFF_NAME, approvalModel.STAFF_ID.ToString(), approveedStaffId, approveedStaffName, approvalModel.ACCEPT_CODE);
                    }
                    //审批中
                    else
                    {
                        FinanceHelper.PushMessage(businessApprovalID, approvalModel.BUSINESSPROCESS_NAME, 2,
                        (int)approvalModel.OPERATION_TYPE, true, (int)approvalModel.BUSINESSAPPROVAL_STATE,
                        (int)approvalModel.STAFF_ID, approvalModel.STAFF_NAME, approvalModel.APPOVED_IDS,
                        approveedStaffId, approveedStaffName, approvalModel.ACCEPT_CODE);
                    }
                }
                #endregion
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 根据月度拆分信息生成商户费用
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bizpsplitMonthModel"></param>
        /// <param name="businessApprovalId"></param>
        /// <param name="approveedStaffId"></param>
        /// <param name="approveedStaffName"></param>
        /// <param name="SourcePlatform"></param>
        /// <param name="CreateBIZData">创建月度拆分数据</param>
        public static void CreateShopExpense(Transaction transaction, BIZPSPLITMONTHModel bizpsplitMonthModel, int businessApprovalId,
            int? approveedStaffId, string approveedStaffName, string SourcePlatform, bool CreateBIZData)
        {
            // The expenses selected are the valid ones (state 1) of this shop in exactly this
            // statistics month.
            var searchModel = new SearchModel<SHOPEXPENSEModel>()
            {
                SearchParameter = new SHOPEXPENSEModel()
                {
                    SHOPEXPENSE_STATE = 1,
                    SERVERPARTSHOP_IDS = bizpsplitMonthModel.SERVERPARTSHOP_ID,
                    STATISTICS_MONTH_Start = bizpsplitMonthModel.STATISTICS_MONTH,
                    STATISTICS_MONTH_End = bizpsplitMonthModel.STATISTICS_MONTH
                },
                PageIndex = 1,
                PageSize = 999999,
                SortStr = "STATISTICS_MONTH"
            };
            var shopExpenseList = SHOPEXPENSEHelper.GetSHOPEXPENSEList(transaction, searchModel);
            if (shopExpenseList.Count > 0)
            {
                // With CreateBIZData set, one new split row in state 2 is inserted per distinct
                // expense type, in ascending type order. ROYALTY_PRICE is the type's total, and
                // the description lists the expense IDs. A null expense type makes .Value throw.
                if (CreateBIZData)
                {
                    //按费用类型统计本月费用，并生成月度结算对应账目数据
                    var monthModel = new BIZPSPLITMONTHModel();
                    foreach (var expenseType in shopExpenseList.Select(o => o.SHOPEXPENSE_TYPE).Distinct().OrderBy(o => o.Value).ToList())
                    {
                        monthModel = new BIZPSPLITMONTHModel()
                        {
                            STATISTICS_MONTH = bizpsplitMonthModel.STATISTICS_MONTH,
                            SHOPROYALTY_ID = bizpsplitMonthModel.SHOPROYALTY_ID,
                            REGISTERCOMPACT_ID = bizpsplitMonthModel.REGISTERCOMPACT_ID,
                            BUSINESSPROJECT_ID = bizpsplitMonthModel.BUSINESSPROJECT_ID,
                            MERCHANTS_ID = bizpsplitMonthModel.MERCHANTS_ID,
                            SERVERPART_ID = bizpsplitMonthModel.SERVERPART_ID,
                            SERVERPART_NAME = bizpsplitMonthModel.SERVERPART_NAME,
                            SERVERPARTSHOP_ID = bizpsplitMonthModel.SERVERPARTSHOP_ID,
                            SERVERPARTSHOP_NAME = bizpsplitMonthModel.SERVERPARTSHOP_NAME,
                            BUSINESS_TYPE = bizpsplitMonthModel.BUSINESS_TYPE,
                            STARTDATE = bizpsplitMonthModel.STARTDATE,
                            ENDDATE = bizpsplitMonthModel.ENDDATE,
                            ROYALTY_PRICE = shopExpenseList.FindAll(o => o.SHOPEXPENSE_TYPE == expenseType).Sum(o => o.SHOPEXPENSE_AMOUNT),
                            BIZPSPLITMONTH_STATE = 2,
                            BIZPSPLITMONTH_DESC = string.Join(",", shopExpenseList.FindAll(o => o.SHOPEXPENSE_TYPE == expenseType).Select(o => o.SHOPEXPENSE_ID)),
                            RECORD_DATE = DateTime.Now,
                            BUSINESSAPPROVAL_ID = (businessApprovalId)
                        };
                        //按费用类型确定账目类型：3000 水电费，2000 物业费，4000/5000/9999 其他费用，9000 商户缴款
                        switch (expenseType)
                        {
                            // Example for the switch below: an expense of type 3000 totalling 800
                            // becomes ACCOUNT_TYPE 4000, with REVENUEDAILY_AMOUNT -800 and
                            // ROYALTY_THEORY 800. Expenses reduce daily revenue, while merchant
                            // payments carry the opposite signs.
                            case 1000:
                            case 2000:
                                monthModel.REVENUEDAILY_AMOUNT = -monthModel.ROYALTY_PRICE;
                                monthModel.ROYALTY_THEORY = monthModel.ROYALTY_PRICE;
                                monthModel.ACCOUNT_TYPE = 3000;
                                break;
                            case 3000:
                                monthModel.REVENUEDAILY_AMOUNT = -monthModel.ROYALTY_PRICE;
                                monthModel.ROYALTY_THEORY = monthModel.ROYALTY_PRICE;
                                monthModel.ACCOUNT_TYPE = 4000;
                                break;
                            case 4000:
                                monthModel.REVENUEDAILY_AMOUNT = -monthModel.ROYALTY_PRICE;
                                monthModel.ROYALTY_THEORY = monthModel.ROYALTY_PRICE;
                                monthModel.ACCOUNT_TYPE = 5000;
                                break;
                            case 5000:
                                monthModel.REVENUEDAILY_AMOUNT = -monthModel.ROYALTY_PRICE;
                                monthModel.ROYALTY_THEORY = monthModel.ROYALTY_PRICE;
                                monthModel.ACCOUNT_TYPE = 2000;
                                break;
                            //商户缴款
                            case 9000:
                                monthModel.REVENUEDAILY_AMOUNT = monthModel.ROYALTY_PRICE;
                                monthModel.ROYALTY_THEORY = -monthModel.ROYALTY_PRICE;
                                monthModel.ACCOUNT_TYPE = 9000;
                                break;
                            // Unlisted types below 9000, and 9999, keep their own code as the
                            // account type. Any other type above 9000 is booked as a merchant
                            // payment with account type 9000.
                            default:
                                if (expenseType < 9000 || expenseType == 9999)
                                {
                                    //其他费用保留原费用类型
                                    monthModel.REVENUEDAILY_AMOUNT = -monthModel.ROYALTY_PRICE;
                                    monthModel.ROYALTY_THEORY = monthModel.ROYALTY_PRICE;
                                    monthModel.ACCOUNT_TYPE = expenseType;
                                }
                                else
                                {
                                    monthModel.REVENUEDAILY_AMOUNT = monthModel.ROYALTY_PRICE;
                                    monthModel.ROYALTY_THEORY = -monthModel.ROYALTY_PRICE;
                                    monthModel.ACCOUNT_TYPE = 9000;
                                }
                                break;
                        }
                        // No ID is set, so every call inserts new rows under fresh sequence
                        // values.
                        SynchroBIZPSPLITMONTH(transaction, monthModel);
                    }
                }

                //更新商户费用状态及生成审批记录
                foreach (var model in shopExpenseList)
                {
                    // Only expenses not yet cleared are updated and receive an approval record, so
                    // calling again adds no further records for them. Here the platform check
                    // ignores case, unlike the approval methods.
                    if (model.PAY_STATUS != (int)ShopExpensePayStatus.Cleared)
                    {
                        model.PAY_STATUS = (short)ShopExpensePayStatus.Cleared;
                        SHOPEXPENSEHelper.SynchroSHOPEXPENSE(transaction, model);

                        var approveModel = new Model.Contract.APPROVEDModel
                        {
                            TABLE_ID = model.SHOPEXPENSE_ID,
                            TABLE_NAME = "T_SHOPEXPENSE",
                            APPROVED_TYPE = (int)ZBTLogType.UpdataGroup,
                            APPROVED_INFO = "同意",
                            APPROVED_STAFFID = approveedStaffId,
                            APPROVED_STAFF = approveedStaffName,
                            APPROVED_DATE = DateTime.Now.ToString(),
                            APPROVED_NAME = "月度结算审批",
                            DEPARTMENT_NAME = "服务区",
                            APPROVED_MARK = (short)(TypeParseExtenions.TryParseToString(SourcePlatform).ToLower() == "minprogram"? 
                            (short)APPROVED_MARKTYPE.middleperson:(short)APPROVED_MARKTYPE.surface)
                        };
                        Common.GeneralMethod.Contract.APPROVEDHelper.SynchroAPPROVED(transaction, approveModel);
                    }
                }
            }
        }

        /// <summary>
        /// 获取月度账目审批流程数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static List<MonthAccountProinstModel> GetMonthAccountProinst(Transaction transaction, ref int TotalCount,
            SearchModel<BusinessProcessModel> searchModel, int? UserId)
        {
            var proinstList = new List<MonthAccountProinstModel>();

            //获取全部业务审批信息
            var applyList = BusinessProcessHelper.GetBusinessProcessList(transaction, ref TotalCount, searchModel, UserId);
            if (applyList.Count > 0)
            {
                // The approval IDs of MonthAccountConfirm processes select their revenue
                // confirmations. Only confirmations with a blank BUSINESS_MONTH are kept for the
                // sums below.
                var bizproject_ids = string.Join(",", applyList.Where(o => o.Operation_Type == ((int)OperationType.MonthAccountConfirm).ToString()).Select(o => o.BusinessApproval_ID));
                List<REVENUECONFIRMModel> revenueConfirmModels = null;
                if (bizproject_ids != "")
                {
                    //查询月度结算审批收入确认信息（及月度总营业额汇总）
                    revenueConfirmModels = REVENUECONFIRMHelper.GetREVENUECONFIRMList(transaction, new SearchModel<REVENUECONFIRMModel>()
                    {
                        SearchParameter = new REVENUECONFIRMModel()
                        {
                            BUSINESSAPPROVAL_IDS = bizproject_ids
                        },
                        PageIndex = 1,
                        PageSize = 99999
                    });
                    if (revenueConfirmModels.Count > 0)
                    {
                        revenueConfirmModels = revenueConfirmModels.FindAll(o => string.IsNullOrWhiteSpace(o.BUSINESS_MONTH));
                    }
                }

                //查询经营户营业额及费用拆分月度数据
                var bizbusiness_ids = string.Join(",", applyList.Select(o => o.Operation_Type == ((int)OperationType.MonthAccountConfirm).ToString() ? o.BusinessProcess_ID : o.Proinst_ID));
                var businessModel = GARNETO.Common.TypeParseExtenions.TryParseToString(bizbusiness_ids).Split(',').ToList();
                var projectList = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).FillCollection("WHERE" + GARNETO.Common.Common.Common.GetInString("BUSINESSPROJECT_ID", businessModel), null);
                // Split records are loaded for MonthAccountSplit processes, with the page size
                // equal to the ID count so that all of them land on page 1.
                var bizmonth_ids = string.Join(",", applyList.Where(o => o.Operation_Type == ((int)OperationType.MonthAccountSplit).ToString()).Select(o => o.BusinessProcess_ID));
                List<BIZPSPLITMONTHModel> BIZPSPLITMONTHList = null;
                if (bizmonth_ids != "")
                {
                    var bizsearch = new SearchModel<BIZPSPLITMONTHModel>();
                    bizsearch.SearchParameter = new BIZPSPLITMONTHModel() { BIZPSPLITMONTH_IDS = bizmonth_ids };
                    bizsearch.PageIndex = 1;
                    bizsearch.PageSize = bizmonth_ids.Split(',').Length;
                    BIZPSPLITMONTHList = GetBIZPSPLITMONTHList(transaction, bizsearch);
                }

                foreach (var processModel in applyList)
                {
                    var proinstModel = new MonthAccountProinstModel
                    {
                        BusinessApproval_ID = processModel.BusinessApproval_ID,
                        BusinessProcess_ID = processModel.BusinessProcess_ID,
                        BusinessProcess_Name = processModel.BusinessProcess_Name,
                        Accept_Code = processModel.Accept_Code,
                        Operation_Type = processModel.Operation_Type,
                        Proinst_ID = processModel.Proinst_ID,
                        Serverpart_ID = processModel.Serverpart_ID,
                        Serverpart_Name = processModel.Serverpart_Name,
                        ServerpartShop_ID = processModel.ServerpartShop_ID,
                        ServerpartShop_Name = processModel.ServerpartShop_Name,
                        Staff_ID = processModel.Staff_ID,
                        Staff_Name = processModel.Staff_Name,
                        ApproveStaff_ID = processModel.ApproveStaff_ID,
                        ApproveStaff_Name = processModel.ApproveStaff_Name,
                        RejectStaff_Name = processModel.RejectStaff_Name,
                        Reject_Info = processModel.Reject_Info,
                        BusinessProcess_StartDate = processModel.BusinessProcess_StartDate,
                        BusinessProcess_EndDate = processModel.BusinessProcess_EndDate,
                        BusinessProcess_State = processModel.BusinessProcess_State,
                        BusinessProcess_Desc = processModel.BusinessProcess_Desc,
                        BillState = processModel.BillState,
                        PendState = processModel.PendState,
                        NextState = processModel.NextState
                    };
                    // A process marked 0 stays 0 for this user only when the user is its approver,
                    // or when it is in the apply state and the user is its applicant. Otherwise it
                    // becomes 1.
                    if (processModel.PendState == 0)
                    {
                        proinstModel.PendState = (processModel.ApproveStaff_ID == UserId ||
                            (processModel.BusinessProcess_State == (int)BizProinstState.ApplyState && processModel.Staff_ID == UserId)) ? 0 : 1;
                    }

                    //检测搜索条件是否匹配
                    if (searchModel != null && searchModel.SearchParameter != null)
                    {
                        //月度结算查询直接转为判断是否待办
                        if (searchModel.SearchParameter.PendState < 2)
                        {
                            // A search PendState of 0 keeps only the user's own to-dos. A search
                            // PendState of 1 drops processes whose original PendState was 2.
                            if (searchModel.SearchParameter.PendState == 0 && proinstModel.PendState != 0)
                            {
                                continue;
                            }
                            if (searchModel.SearchParameter.PendState == 1 && processModel.PendState == 2)
                            {
                                continue;
                            }
                        }
                    }

                    if (processModel.Operation_Type == ((int)OperationType.MonthAccountSplit).ToString())
                    {
                        // For a split approval the record's IDs and dates are copied, and the
                        // cumulative revenue is reported as REVENUE_AMOUNT.
                        if (BIZPSPLITMONTHList != null && BIZPSPLITMONTHList.Exists(o => o.BIZPSPLITMONTH_ID == processModel.BusinessProcess_ID))
                        {
                            //月度结算审批获取商铺的详细信息
                            var monthModel = BIZPSPLITMONTHList.Find(o => o.BIZPSPLITMONTH_ID == processModel.BusinessProcess_ID);
                            proinstModel.REGISTERCOMPACT_ID = (monthModel.REGISTERCOMPACT_ID);
                            proinstModel.BUSINESSPROJECT_ID = (monthModel.BUSINESSPROJECT_ID);
                            proinstModel.SHOPROYALTY_ID = (monthModel.SHOPROYALTY_ID);
                            proinstModel.STARTDATE = (monthModel.STARTDATE);
                            proinstModel.ENDDATE = (monthModel.ENDDATE);
                            proinstModel.REVENUE_AMOUNT = ((monthModel.ACCREVENUE_AMOUNT) == null ? null : (decimal?)(monthModel.ACCREVENUE_AMOUNT));
                        }
                    }
                    else if (processModel.Operation_Type == ((int)OperationType.MonthAccountConfirm).ToString())
                    {
                        //月度总营业额审批需要自己获取经营项目ID和拆分规则ID
                        proinstModel.BUSINESSPROJECT_ID = (processModel.BusinessProcess_ID);
                        proinstModel.SHOPROYALTY_ID = (processModel.Proinst_ID);
                        // The dates are cut from the process name between "【" and "】", split at
                        // "-". A name shaped "X【A-B】" yields A and B. A name without those
                        // brackets throws IndexOutOfRangeException.
                        proinstModel.STARTDATE = (processModel.BusinessProcess_Name.Split('【')[1].Split('-')[0]);
                        proinstModel.ENDDATE = (processModel.BusinessProcess_Name.Split('】')[0].Split('-')[1]);
                        if (revenueConfirmModels != null && revenueConfirmModels.Exists(o => o.BUSINESSAPPROVAL_ID == proinstModel.BusinessApproval_ID))
                        {
                            //确认月度总营业额
                            proinstModel.Liquidation_Amount = ((decimal)revenueConfirmModels
                                .Where(o => o.BUSINESSAPPROVAL_ID == proinstModel.BusinessApproval_ID).Sum(o => o.LIQUIDATION_AMOUNT));
                            //检测商户是否存在必须缴纳的款项（物业费、水电费、广告费）
                            proinstModel.PaymentTerms = proinstModel.Liquidation_Amount > 0 ? 0 : (int)PaymentTerms.Paid;
                        }
                    }

                    if (projectList.Exists(o => o.BUSINESSPROJECT_ID == proinstModel.BUSINESSPROJECT_ID))
                    {
                        //获取经营项目详细整体信息
                        var projectModel = projectList.Find(o => o.BUSINESSPROJECT_ID == proinstModel.BUSINESSPROJECT_ID);
                        proinstModel.BUSINESSPROJECT_NAME = (projectModel.BUSINESSPROJECT_NAME);
                        proinstModel.MERCHANTS_ID = (projectModel.MERCHANTS_ID);
                        proinstModel.MERCHANTS_NAME = (projectModel.MERCHANTS_NAME);
                    }

                    proinstList.Add(proinstModel);
                }
                // Each OrderBy re-sorts the whole list, and the LINQ sorts are stable, so the last
                // call is the primary key. The result is PendState ascending, then end date
                // descending, start date descending and approval ID descending.
                proinstList = proinstList.OrderByDescending(o => o.BusinessApproval_ID).OrderByDescending(o => o.BusinessProcess_StartDate)
                    .OrderByDescending(o => o.BusinessProcess_EndDate).OrderBy(o => o.PendState).ToList();
            }

            return proinstList;
        }

        /// <summary>
        /// 营业额与POS确认对比
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="SHOPROYALTY_ID"></param>
        /// <param name="BUSINESSPROJECT_ID"></param>
        /// <returns></returns>
        public static RevenueDPCompareModel GetRevenueDPCompare(Transaction transaction, string StartDate, string EndDate,
            int SHOPROYALTY_ID, int BUSINESSPROJECT_ID, int ACCOUNT_TYPE, string SERVERPARTSHOP_ID, int DataSourceType,
            string SERVERPART_ID, string STATISTICS_MONTH)
        {
            int total = 0;
            var bizsearch = new BUSINESSPROJECTSPLITModel();
            var searchModel = new SearchModel<BUSINESSPROJECTSPLITModel>()
            {
                PageIndex = 1,
                PageSize = 9999999,
                SortStr = "STATISTICS_DATE",
                SearchParameter = new BUSINESSPROJECTSPLITModel()
                {
                    STATISTICS_DATE_Start = StartDate,
                    STATISTICS_DATE_End = EndDate,
                    SHOPROYALTY_ID = (SHOPROYALTY_ID),
                    BUSINESSPROJECT_ID = (BUSINESSPROJECT_ID),
                    ACCOUNT_TYPE = (ACCOUNT_TYPE),
                    BUSINESSPROJECTSPLIT_STATE = (short)GlobalDict.BUSINESSPROJECTSPLIT_STATE.valid
                }
            };
            // The daily project split rows for this period and account type are loaded, valid ones
            // only, sorted by date. The page size is large enough to take all of them in one page.
            var __list = BUSINESSPROJECTSPLITHelper.GetBUSINESSPROJECTSPLITList(transaction, ref total, searchModel, ref bizsearch);
            var projectModel = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, BUSINESSPROJECT_ID);
            // The shop's daily revenue report is flattened from the children of its first node.
            // When the report is empty the list is empty instead of null.
            var shopLists = (RevenueHelper.GetRevenueReportByDate(transaction, "", SERVERPARTSHOP_ID, StartDate, EndDate, 2, false, "", "", "").FirstOrDefault()?.children
                ?? new List<NestingModel<RevenueStatisticsModel>>()).Select(s => s.node).ToList();

            // For a real royalty period (ID not 0), the report days inside the contract's
            // decoration window are removed. Both window dates must be present.
            if (SHOPROYALTY_ID != 0)
            {
                DateTime? DECORATE_STARTDATE = null;
                DateTime? DECORATE_ENDDATE = null;

                var reginfo = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(transaction, null, projectModel.REGISTERCOMPACT_ID);
                if (reginfo != null)
                {
                    if (reginfo.DECORATE_STARTDATE != null && reginfo.DECORATE_ENDDATE != null)
                    {
                        DECORATE_STARTDATE = reginfo.DECORATE_STARTDATE;
                        DECORATE_ENDDATE = reginfo.DECORATE_ENDDATE;
                        shopLists = shopLists.WhereIf(DECORATE_STARTDATE != null && (DECORATE_ENDDATE != null), s => Convert.ToDateTime(s.Statistics_Date) < DECORATE_STARTDATE || Convert.ToDateTime(s.Statistics_Date) > DECORATE_ENDDATE).ToList();
                    }
                }
            }

            var Compares = new List<CompareModel>();
            // Each day from StartDate to EndDate inclusive is examined. A day is kept when either
            // source has data, and the missing side counts as 0. Every difference is report minus
            // split, so cash of 1000 against 950 gives DifferenceCash 50.
            for (var curDate = DateTime.Parse(StartDate); curDate <= DateTime.Parse(EndDate); curDate = curDate.AddDays(1))
            {
                var liquid_model = shopLists.Find(o => TypeParseExtenions.TryParseToDateTime(o.Statistics_Date) == curDate);
                var split_model = __list.FirstOrDefault(s => TypeParseExtenions.TryParseToDateTime(s.STATISTICS_DATE) == curDate);
                if (liquid_model != null || split_model != null)
                {
                    var model = new CompareModel();
                    model.STATISTICS_DATE = (curDate.ToString("yyyy-MM-dd"));
                    model.MobilePay_Amount = (liquid_model?.TotalRevenue?.MobilePay_Amount ?? 0);
                    model.CashPay_Amount = (liquid_model?.TotalRevenue?.CashPay_Amount ?? 0);
                    model.Correct_Amount = (liquid_model?.TotalRevenue?.Correct_Amount ?? 0);
                    model.Mobile_Correct = (liquid_model?.TotalRevenue?.Mobile_Correct ?? 0);
                    model.Cash_Correct = (liquid_model?.TotalRevenue?.Cash_Correct ?? 0);
                    model.DailyRowSum = (liquid_model?.TotalRevenue?.Revenue_Amount ?? 0);
                    model.CURMOBILEPAY_AMOUNT = (split_model?.CURMOBILEPAY_AMOUNT ?? 0);
                    model.CURCASHPAY_AMOUNT = (split_model?.CURCASHPAY_AMOUNT ?? 0);
                    model.ProjectRowSum = (split_model?.REVENUEDAILY_AMOUNT ?? 0);

                    model.DifferenceCash = (model.CashPay_Amount - model.CURCASHPAY_AMOUNT);
                    model.DifferenceMobile = (model.MobilePay_Amount - model.CURMOBILEPAY_AMOUNT);
                    model.DifferenceRowSum = (model.DailyRowSum - model.ProjectRowSum);
                    Compares.Add(model);
                }
            }

            // The total row sums every kept day, before the ShowDate trimming below.
            // Correct_Amount is not summed: it is the CORRECT_AMOUNT of the last split row, which
            // is the latest day.
            var __modelCompare = new CompareModel
            {
                STATISTICS_DATE = "合计",
                MobilePay_Amount = Compares.Sum(s => s.MobilePay_Amount),
                CashPay_Amount = Compares.Sum(s => s.CashPay_Amount),
                Mobile_Correct = Compares.Sum(s => s.Mobile_Correct),
                Cash_Correct = Compares.Sum(s => s.Cash_Correct),
                DailyRowSum = Compares.Sum(s => s.DailyRowSum),
                CURMOBILEPAY_AMOUNT = Compares.Sum(s => s.CURMOBILEPAY_AMOUNT),
                CURCASHPAY_AMOUNT = Compares.Sum(s => s.CURCASHPAY_AMOUNT),
                ProjectRowSum = Compares.Sum(s => s.ProjectRowSum),
                DifferenceCash = Compares.Sum(s => s.DifferenceCash),
                DifferenceMobile = Compares.Sum(s => s.DifferenceMobile),
                DifferenceRowSum = Compares.Sum(s => s.DifferenceRowSum),
                Correct_Amount = __list.Count > 0 ? __list[__list.Count - 1].CORRECT_AMOUNT : 0
            };


            // ShowDate marks where the visible comparison starts. By default it is StartDate; it
            // moves to the day after the latest earlier month that has a live or finished
            // settlement approval, unless StartDate already lies in that month.
            var ShowDate = DateTime.Parse(StartDate);
            var sql = string.Format(@"SELECT 
                    A.STATISTICS_MONTH,B.BUSINESSAPPROVAL_ID,B.BUSINESSAPPROVAL_STATE 
                FROM 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,
                    PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                WHERE 
                    A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND B.OPERATION_TYPE = 12 AND 
                    B.BUSINESSAPPROVAL_STATE NOT IN (0,3000) AND A.STATISTICS_MONTH < {0} AND 
                    A.BUSINESSPROJECT_ID = {1} AND A.SHOPROYALTY_ID = {2}", GetSafeIdList(STATISTICS_MONTH), BUSINESSPROJECT_ID, SHOPROYALTY_ID);
            var month_dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
            if (month_dt.Rows.Count > 0)
            {
                var curMonth = month_dt.Compute("max(STATISTICS_MONTH)", "").ToString();
                if (ShowDate.ToString("yyyyMM") != curMonth)
                {
                    ShowDate = DateTime.Parse(CommonHelper.GetLastDayOfMonth(curMonth, true)).AddDays(1);
                }
            }
            //获取项目上次月度拆分月份
            sql = "SELECT STATISTICS_MONTH FROM PLATFORM_DASHBOARD.T_PROJECTSPLITMONTH WHERE " +
                "BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID + " AND SHOPROYALTY_ID = " + SHOPROYALTY_ID + " AND STATISTICS_MONTH < " + GetSafeIdList(STATISTICS_MONTH);
            // The latest earlier project split month can push ShowDate forward to the day after
            // that month, but never back.
            var split_dt = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql, null, 0, 0);
            if (split_dt.Rows.Count > 0)
            {
                //项目月度拆分只会根据商铺拆分情况生成，当前商户如果从当前营业日开始一直没有月度账目产生营业额，则无法找到最近一次月度结算日期
                var lastsMonth = TypeParseExtenions.TryParseToInt(split_dt.Compute("max(STATISTICS_MONTH)", ""), 0);
                if (TypeParseExtenions.TryParseToInt(ShowDate.ToString("yyyyMM"), 0) < lastsMonth)
                {
                    ShowDate = DateTime.Parse(CommonHelper.GetLastDayOfMonth(lastsMonth.ToString(), true)).AddDays(1);
                }
            }

            // Compares holds only the days from ShowDate on. UnCompares narrows these further to
            // days with any difference or a non-zero correction, while the totals still cover
            // every day.
            var result = new RevenueDPCompareModel()
            {
                BUSINESSPROJECT = projectModel,
                CompareTotal = __modelCompare,
                Compares = Compares.Where(o => DateTime.Parse(o.STATISTICS_DATE) >= ShowDate).ToList(),
                UnCompares = (Compares.Where(o => DateTime.Parse(o.STATISTICS_DATE) >= ShowDate && (o.DifferenceCash != 0 ||
                o.DifferenceMobile != 0 || o.DifferenceRowSum != 0 || o.Mobile_Correct.TryParseToInt(0) != 0 || o.Cash_Correct.TryParseToInt(0) != 0))).ToList()
            };
            // Revenue recognition is attached only when both the service area and the month are
            // given. It descends through the first child twice to find the node for this project
            // and royalty period, and is null when none matches.
            if (!string.IsNullOrWhiteSpace(SERVERPART_ID) && !string.IsNullOrWhiteSpace(STATISTICS_MONTH))
            {
                var valid = "";
                var revenueRecognition = FinanceHelper.GetRevenueRecognition(transaction, SERVERPART_ID, "", STATISTICS_MONTH, STATISTICS_MONTH, null, "", "", false, false, false, ref valid);
                if (revenueRecognition.Any())
                {
                    result.RevenueRecognition = revenueRecognition.FirstOrDefault().children.FirstOrDefault().children
                    .FirstOrDefault(s => s.node.BUSINESSPROJECT_ID == BUSINESSPROJECT_ID && s.node.ShopRoyaltyId == SHOPROYALTY_ID)?.node;
                }
            }


            return result;
        }

        /// <summary>
        /// 转义DataView过滤表达式中LIKE匹配的文本值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeLikeValue(string value)
        {
            // Wildcard and bracket characters are wrapped in brackets so that the DataView LIKE
            // treats them as literals, and a single quote is doubled. "50%" becomes "50[%]", "O'K"
            // becomes "O''K", and null becomes an empty string.
            var sb = new System.Text.StringBuilder();
            foreach (var c in value ?? "")
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 过滤逗号分隔的ID列表，只保留数字项
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            // Blank input gives an empty string. Otherwise items are trimmed and only those that
            // parse as long are kept, so " 12, ab ,-7" becomes "12,-7". GetRevenueDPCompare also
            // passes its month value through this.
            if (string.IsNullOrWhiteSpace(ids))
            {
                return "";
            }
            return string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => long.TryParse(s, out _)));
        }

        #endregion
    }
}
