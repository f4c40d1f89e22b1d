/*
 * Turns contract-period nodes and per-project monthly tables into ContractExcuteModel children of
 * a serverpart node. Each child carries the contract terms plus revenue, confirmed income and
 * bank-receipt totals, both for StatisticsMonth and summed over every row of the tables passed in.
 * BindContractExcuteAnalysis adds one child per period node, but computes the table totals only
 * for the first child of each project. BindHisProjectAnalysis then adds a child for each project
 * in dtSolidAccount that has no child yet, so it relies on the period children already being in
 * the list. Every total is a DataTable.Compute sum over a filter string built by concatenation.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using System;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        /// <summary>
        /// 绑定合同履约情况第三层数据
        /// </summary>
        /// <param name="periodNode"></param>
        /// <param name="serverpartModel"></param>
        /// <param name="StatisticsMonth"></param>
        /// <param name="dtProjectBankAccount"></param>
        public static void BindContractExcuteAnalysis(NestingModel<RevenueRecognitionModel> periodNode, NestingModel<ContractExcuteModel> serverpartModel, string StatisticsMonth, DataTable dtProjectBankAccount, DataTable dtNaturalRevenue, DataTable dtSolidAccount, DataTable dtBankAccount)
        {
            // Only business types below this value also get REFUND_SUPPLEMENT_NOSC, further down.
            int fid = 3000;
            // True only when no child for this project exists yet. The month and table-wide totals
            // are filled once per project, on its first period, so later periods of the same
            // project keep them at zero and are not counted twice.
            var isAddYearTotal = !serverpartModel.children.Exists(o => o.node.BUSINESSPROJECT_ID == periodNode.node.BUSINESSPROJECT_ID);
            string curShopId, yearShopId;
            if (!string.IsNullOrWhiteSpace(periodNode.node.SERVERPARTSHOP_ID))
            {
                // The shop list is pasted unchanged into an IN filter, so it must already be a
                // comma-separated list of numeric ids.
                curShopId = "SERVERPARTSHOP_ID in (" + periodNode.node.SERVERPARTSHOP_ID + ")";
                yearShopId = "";
                // Builds one OR term per shop. For shops "5,7" the result is "RELATE_ID like
                // '%,5,%' or RELATE_ID like '%,7,%'", which matches a RELATE_ID that holds the id
                // between commas.
                foreach (var shopId in periodNode.node.SERVERPARTSHOP_ID.Split(','))
                {
                    yearShopId += (yearShopId == "" ? "" : " or ") + "RELATE_ID like '%," + shopId + ",%'";
                }
            }
            else
            {
                // With no shop ids, both filters become a condition no row meets, so the
                // shop-based sums below find no rows.
                curShopId = "1 = 2";
                yearShopId = "1 = 2";
            }
            var temp = new NestingModel<ContractExcuteModel>()
            {
                node = new ContractExcuteModel()
                {
                    STATISTICS_MONTH = periodNode.node.STATISTICS_MONTH,
                    SPREGIONTYPE_ID = periodNode.node.SPREGIONTYPE_ID,
                    SPREGIONTYPE_NAME = periodNode.node.SPREGIONTYPE_NAME,
                    SERVERPART_ID = periodNode.node.SERVERPART_ID,
                    SERVERPART_NAME = periodNode.node.SERVERPART_NAME,
                    SERVERPARTSHOP_ID = periodNode.node.SERVERPARTSHOP_ID,
                    SERVERPARTSHOP_NAME = periodNode.node.SERVERPARTSHOP_NAME,
                    BUSINESSPROJECT_ID = periodNode.node.BUSINESSPROJECT_ID,
                    BUSINESSPROJECT_NAME = periodNode.node.BUSINESSPROJECT_NAME,
                    REGISTERCOMPACT_ID = periodNode.node.REGISTERCOMPACT_ID,
                    MERCHANTS_ID = periodNode.node.MERCHANTS_ID,
                    MERCHANTS_NAME = periodNode.node.MERCHANTS_NAME,
                    COMPACT_STARTDATE = periodNode.node.COMPACT_STARTDATE,
                    COMPACT_ENDDATE = periodNode.node.COMPACT_ENDDATE,
                    COMPACT_DESC = periodNode.node.COMPACT_DESC,
                    SHOPROYALTY_ID = periodNode.node.ShopRoyaltyId,
                    SETTLEMENT_MODES = periodNode.node.SettlementModes,
                    SWITCH_DATE = periodNode.node.SwitchDate,
                    BUSINESS_TYPE = periodNode.node.BusinessType,
                    PERIOD_INDEX = periodNode.node.Index,
                    PERIOD_INDEXSTR = periodNode.node.IndexStr,
                    PERIOD_INDEXDESC = periodNode.node.IndexDesc,
                    SECURITYDEPOSIT = periodNode.node.SECURITYDEPOSIT,
                    DECORATE_STARTDATE = periodNode.node.DecorateStartDate,
                    DECORATE_ENDDATE = periodNode.node.DecorateEndDate,
                    DECORATE_DESC = periodNode.node.DecorateDesc,                                       
                    GUARANTEERATIO = periodNode.node.GUARANTEERATIO,
                    TAX_RATE = periodNode.node.TaxRate,
                    MINTURNOVER = periodNode.node.MINTURNOVER,
                    RENTFEE = periodNode.node.RENTFEE,
                    REVENUE_AMOUNT = periodNode.node.REVENUEDAILY_AMOUNTTotal,
                    CONFIRM_INCOME = periodNode.node.ROYALTYTHEORYMUST,
                    BANKACCOUNT_AMOUNT = periodNode.node.BANKACCOUNT_AMOUNT
                }
            };
            // The OR chain is wrapped in parentheses so that the month condition applies to every
            // shop term, not only to the last one.
            temp.node.CURNATURAL_REVENUE = !isAddYearTotal ? 0 : dtNaturalRevenue.Compute("sum(REVENUE_AMOUNT)", "(" + yearShopId + ") and STATISTICS_MONTH = " + StatisticsMonth).TryParseToDecimal();
            // Unlike the table-based totals, the month's confirmed income is copied for every
            // period, including later periods of the same project.
            temp.node.CMONTH_COMINCOME = periodNode.node.ROYALTYTHEORYMONTHLYMUST;
            temp.node.CURBANKACCOUNT_AMOUNT = !isAddYearTotal ? 0 : dtBankAccount.Compute("sum(ROYALTY_PRICE)", curShopId + " and STATISTICS_MONTH = " + StatisticsMonth).TryParseToDecimal();
            // Same shop filter as the month revenue but without a month condition, so it sums
            // every matching row in dtNaturalRevenue.
            temp.node.ANNUALNATURAL_REVENUE = !isAddYearTotal ? 0 : dtNaturalRevenue.Compute("sum(REVENUE_AMOUNT)", yearShopId).TryParseToDecimal();
            // Filtered by project rather than by shop, so it adds up every month of this project
            // found in dtSolidAccount.
            temp.node.ANNUALMONTH_COMINCOME = !isAddYearTotal ? 0 : dtSolidAccount.Compute("sum(CMONTH_COMINCOME)", "BUSINESSPROJECT_ID = " + periodNode.node.BUSINESSPROJECT_ID.ToString()).TryParseToDecimal();
            temp.node.ANNUALBANKACCOUNT_AMOUNT = !isAddYearTotal ? 0 : dtBankAccount.Compute("sum(ROYALTY_PRICE)", curShopId).TryParseToDecimal();

            // Falls back to the project bank table only when the period node brought no bank
            // amount and that table was supplied.
            if (temp.node.BANKACCOUNT_AMOUNT == null && dtProjectBankAccount != null)
            {
                // SHOPROYALTY_ID is compared as a quoted string literal, while the project id is
                // compared unquoted.
                temp.node.BANKACCOUNT_AMOUNT = dtProjectBankAccount.Compute("sum(ACCROYALTY_PRICE)", "BUSINESSPROJECT_ID = " + periodNode.node.BUSINESSPROJECT_ID + " and SHOPROYALTY_ID = '" + temp.node.SHOPROYALTY_ID + "'").TryParseToDecimal();

            }
            // 退补差 +
            temp.node.REFUND_SUPPLEMENT = temp.node.BANKACCOUNT_AMOUNT.TryParseToDecimal() - temp.node.CONFIRM_INCOME.TryParseToDecimal();
            // The same difference is repeated in a second field only for business types below fid,
            // so that field leaves out the other types.
            if (temp.node.BUSINESS_TYPE < fid)
            {
                temp.node.REFUND_SUPPLEMENT_NOSC = temp.node.BANKACCOUNT_AMOUNT.TryParseToDecimal() -temp.node.CONFIRM_INCOME.TryParseToDecimal();
            }
            
            if (isAddYearTotal)
            {
                // The month that contains yesterday counts as the current month. On the first day
                // of a month, that is the month just ended.
                if (StatisticsMonth == DateTime.Now.AddDays(-1).ToString("yyyyMM"))
                {
                    // When dtSolidAccount has no row yet for this project and month, the month's
                    // confirmed income is added by hand so the table-wide total includes it.
                    if (dtSolidAccount.Select("BUSINESSPROJECT_ID = " + periodNode.node.BUSINESSPROJECT_ID.ToString() + " and STATISTICS_MONTH = " + StatisticsMonth).Length == 0)
                    {
                        temp.node.ANNUALMONTH_COMINCOME += temp.node.CMONTH_COMINCOME;
                    }
                }
            }
            // For projects that are not the first period this is 0 - 0, because both table-wide
            // totals were left at zero.
            temp.node.ANNUALREFUND_SUPPLEMENT = temp.node.ANNUALBANKACCOUNT_AMOUNT - temp.node.ANNUALMONTH_COMINCOME;
            serverpartModel.children.Add(temp);
        }

        /// <summary>
        /// 绑定历史项目分析第二层数据
        /// </summary>
        /// <param name="serverpartModel"></param>
        /// <param name="StatisticsMonth"></param>
        /// <param name="dtNaturalRevenue"></param>
        /// <param name="dtSolidAccount"></param>
        /// <param name="dtBankAccount"></param>
        public static void BindHisProjectAnalysis(NestingModel<ContractExcuteModel> serverpartModel, string StatisticsMonth, System.Data.DataTable dtNaturalRevenue, System.Data.DataTable dtSolidAccount, System.Data.DataTable dtBankAccount)
        {
            // Distinct project ids in dtSolidAccount. Each one becomes at most one child.
            foreach (DataRow drProjectId in dtSolidAccount.DefaultView.ToTable(true, "BUSINESSPROJECT_ID").Rows)
            {
                // Projects that already have a child, for example from BindContractExcuteAnalysis,
                // are skipped.
                if (!serverpartModel.children.Exists(o => o.node.BUSINESSPROJECT_ID == drProjectId[0].TryParseToInt()))
                {
                    // Takes the newest row of the project, by month and then by split id. Index 0
                    // always exists because the id was read from this same table.
                    var dr = dtSolidAccount.Select("BUSINESSPROJECT_ID = " + drProjectId[0]?.ToString(), "STATISTICS_MONTH desc,PROJECTSPLITMONTH_ID desc")[0];
                    // Rows without shop ids get no child at all.
                    if (dr["SERVERPARTSHOP_ID"].ToString() != "")
                    {
                        string curShopId, yearShopId;
                        var isAddYearTotal = true;
                        curShopId = "SERVERPARTSHOP_ID in (" + dr["SERVERPARTSHOP_ID"].ToString() + ")";
                        yearShopId = "";
                        foreach (var shopId in dr["SERVERPARTSHOP_ID"].ToString().Split(','))
                        {
                            // If any of these shops already belongs to an existing child, the
                            // shop-based totals are turned off so that revenue and bank receipts
                            // are not counted twice. The ?? "" covers children with no shop list.
                            if (serverpartModel.children.Exists(o => (o.node.SERVERPARTSHOP_ID ?? "").Split(',').Contains(shopId)))
                            {
                                isAddYearTotal = false;
                            }
                            yearShopId += (yearShopId == "" ? "" : " or ") + "RELATE_ID like '%," + shopId + ",%'";
                        }
                        // STATISTICS_MONTH comes from the parameter, not from the row, so a
                        // project whose latest row is older is still reported under the requested
                        // month.
                        var temp = new NestingModel<ContractExcuteModel>()
                        {
                            node = new ContractExcuteModel()
                            {
                                STATISTICS_MONTH = StatisticsMonth.TranslateDateTime(),
                                SPREGIONTYPE_ID = serverpartModel.node.SPREGIONTYPE_ID,
                                SPREGIONTYPE_NAME = serverpartModel.node.SPREGIONTYPE_NAME,
                                SERVERPART_ID = serverpartModel.node.SERVERPART_ID,
                                SERVERPART_NAME = serverpartModel.node.SERVERPART_NAME,
                                SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString(),
                                SERVERPARTSHOP_NAME = dr["SERVERPARTSHOP_NAME"].ToString(),
                                BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].TryParseToInt(),
                                BUSINESSPROJECT_NAME = dr["BUSINESSPROJECT_NAME"].ToString(),
                                REGISTERCOMPACT_ID = dr["REGISTERCOMPACT_ID"].TryParseToInt(),
                                MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt(),
                                MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString(),
                                COMPACT_STARTDATE = dr["COMPACT_STARTDATE"].ToString().TranslateDateTime(),
                                COMPACT_ENDDATE = dr["COMPACT_ENDDATE"].ToString().TranslateDateTime(),
                                SETTLEMENT_MODES = dr["SETTLEMENT_MODES"].TryParseToInt(),
                                SWITCH_DATE = dr["SWITCH_DATE"].ToString().TranslateDateTime(),
                                BUSINESS_TYPE = dr["BUSINESS_TYPE"].TryParseToInt(),
                                SECURITYDEPOSIT = dr["SECURITYDEPOSIT"].TryParseToDecimal(),
                                DECORATE_STARTDATE = dr["DECORATE_STARTDATE"].ToString().TranslateDateTime(),
                                DECORATE_ENDDATE = dr["DECORATE_ENDDATE"].ToString().TranslateDateTime(),
                                RENTFEE = dr["MINTURNOVER"].TryParseToDecimal(),
                                CURNATURAL_REVENUE = !isAddYearTotal ? 0 : dtNaturalRevenue.Compute("sum(REVENUE_AMOUNT)", "(" + yearShopId + ") and STATISTICS_MONTH = " + StatisticsMonth).TryParseToDecimal(),
                                ANNUALNATURAL_REVENUE = !isAddYearTotal ? 0 : dtNaturalRevenue.Compute("sum(REVENUE_AMOUNT)", yearShopId).TryParseToDecimal(),
                                ANNUALMONTH_COMINCOME = dtSolidAccount.Compute("sum(CMONTH_COMINCOME)", "BUSINESSPROJECT_ID = " + drProjectId[0]?.ToString()).TryParseToDecimal(),
                                ANNUALBANKACCOUNT_AMOUNT = !isAddYearTotal ? 0 :dtBankAccount.Compute("sum(ROYALTY_PRICE)", curShopId).TryParseToDecimal()
                            }
                        };
                        // Joins start and end date into one range text, with slashes turned into
                        // dots.
                        temp.node.COMPACT_DESC = temp.node.COMPACT_STARTDATE.Replace("/", ".") + "-" + temp.node.COMPACT_ENDDATE.Replace("/", ".");
                        temp.node.DECORATE_DESC = temp.node.DECORATE_STARTDATE.Replace("/", ".") + "-" + (temp.node.DECORATE_ENDDATE ?? "").Replace("/", ".");
                        // An empty GUARANTEERATIO cell leaves the property at its default instead
                        // of parsing an empty value.
                        if (dr["GUARANTEERATIO"].ToString() != "")
                        {
                            temp.node.GUARANTEERATIO = dr["GUARANTEERATIO"].TryParseToDecimal();
                        }
                        // The tax rate is read from the DUTY_PARAGRAPH column, and only when that
                        // cell is not empty.
                        if (dr["DUTY_PARAGRAPH"].ToString() != "")
                        {
                            temp.node.TAX_RATE = dr["DUTY_PARAGRAPH"].TryParseToDecimal();
                        }
                        // Added to the same list it checks on later loop passes, so shops of this
                        // project also count as covered for the projects that follow.
                        serverpartModel.children.Add(temp);
                    }
                }
            }
        }
    }
}
