/*
 * Turns a flat list of period warning rows into a four-level tree: merchant, then SERVERPART, then
 * business project, then one leaf per period row, with numeric totals rolled up at each level. A
 * LINQ query first groups the rows by merchant, then by SERVERPART within each merchant, then by
 * project ID and shop name. Nested loops walk that grouping, build NestingModel nodes and attach
 * each finished node to its parent. Project nodes copy descriptive fields from their period rows
 * and get sums, averages and derived ratios. SERVERPART and merchant nodes are then summed from
 * their children's finished totals, so each level must be complete before its parent is totalled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using System.Web;
using System.Data;
using Newtonsoft.Json;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        /// <summary>
        /// Each input row describes one period of one business project. The result holds one root
        /// per distinct merchant ID and name pair, with the per-period leaves three levels below
        /// each root.
        /// </summary>
        public static List<NestingModel<AccountWarningModel>> GetMPeriodWarningList(Transaction transaction, List<PERIODWARNINGModel> AccountWarningList)
        {
            // This is a deferred three-level grouping: merchants by ID and name, SERVERPART groups
            // inside each merchant, and project keys (BUSINESSPROJECT_ID plus SERVERPARTSHOP_NAME)
            // inside each SERVERPART. GroupBy keeps first-appearance order, so merchants and
            // SERVERPARTs come out in the order their first row appears. An empty input yields no
            // groups and an empty result list.
            var data = from querylist in AccountWarningList.AsEnumerable()
                       group querylist by new { querylist.MERCHANTS_ID, querylist.MERCHANTS_NAME } into groupby
                       select new
                       {
                           // Anonymous-type keys compare by value, so rows with the same merchant
                           // ID but differently spelled names form two separate merchant groups.
                           groupby.Key.MERCHANTS_ID,
                           groupby.Key.MERCHANTS_NAME,
                           ServerpartList = from querylist2 in groupby
                                            group querylist2 by new { querylist2.SERVERPART_ID, querylist2.SERVERPART_NAME } into groupby2
                                            select new
                                            {
                                                groupby2.Key.SERVERPART_ID,
                                                groupby2.Key.SERVERPART_NAME,
                                                projectList = from querylist3 in groupby2
                                                              group querylist3 by new { querylist3.BUSINESSPROJECT_ID, querylist3.SERVERPARTSHOP_NAME } into groupby3
                                                              select new
                                                              {
                                                                  // Only the key is kept here. A project's period rows
                                                                  // are looked up again further down, from the full
                                                                  // input list rather than from this group.
                                                                  groupby3.Key.BUSINESSPROJECT_ID,
                                                                  groupby3.Key.SERVERPARTSHOP_NAME,
                                                              },

                                            }
                       };
            // Receives one root node per merchant group, in grouping order.
            List<NestingModel<AccountWarningModel>> lstNestingModel = new List<NestingModel<AccountWarningModel>>();
            foreach (var modelSheet in data)
            {
                // The merchant root starts with identity fields only. Its totals are filled in
                // after all of its SERVERPART children are built.
                NestingModel<AccountWarningModel> nestingModelFather = new NestingModel<AccountWarningModel>{
                    node = new AccountWarningModel
                    {
                        MERCHANTS_ID = modelSheet.MERCHANTS_ID,
                        MERCHANTS_NAME = modelSheet.MERCHANTS_NAME,
                        MERCHANTS_ID_Encrypted = modelSheet.MERCHANTS_ID.ToEncrypt()
                    },
                    children = new List<NestingModel<AccountWarningModel>>(),
                };

                foreach (var serverpartModel in modelSheet.ServerpartList)
                {
                    // The SERVERPART node repeats the merchant identity so it can be read on its
                    // own. Its totals are summed from its project children once the inner loop
                    // finishes.
                    NestingModel<AccountWarningModel> nestingModelServerPart = new NestingModel<AccountWarningModel>
                    {
                        node = new AccountWarningModel
                        {
                            MERCHANTS_ID = modelSheet.MERCHANTS_ID,
                            MERCHANTS_NAME = modelSheet.MERCHANTS_NAME,
                            MERCHANTS_ID_Encrypted = modelSheet.MERCHANTS_ID.ToEncrypt(),
                            SERVERPART_ID = serverpartModel.SERVERPART_ID,
                            SERVERPART_NAME = serverpartModel.SERVERPART_NAME,
                        },
                        children = new List<NestingModel<AccountWarningModel>>()
                    };
                    // Projects within a SERVERPART are ordered by shop name. Merchants and
                    // SERVERPARTs are not sorted.
                    foreach (var projectIdObj in serverpartModel.projectList.ToList().OrderBy(e => e.SERVERPARTSHOP_NAME))
                    {
                        // Key fields come from the grouping. The remaining descriptive fields are
                        // copied from the matched period rows in the loop below.
                        NestingModel<AccountWarningModel> nestingModelProject = new NestingModel<AccountWarningModel>()
                        {
                            node = new AccountWarningModel
                            {
                                MERCHANTS_ID = modelSheet.MERCHANTS_ID,
                                MERCHANTS_NAME = modelSheet.MERCHANTS_NAME,
                                MERCHANTS_ID_Encrypted = modelSheet.MERCHANTS_ID.ToEncrypt(),
                                SERVERPART_ID = serverpartModel.SERVERPART_ID,
                                SERVERPART_NAME = serverpartModel.SERVERPART_NAME,
                                BUSINESSPROJECT_ID = projectIdObj.BUSINESSPROJECT_ID,
                                SERVERPARTSHOP_NAME = projectIdObj.SERVERPARTSHOP_NAME,
                            },
                            children = new List<NestingModel<AccountWarningModel>>()
                        };
                        // This searches the whole input list, not just the current merchant or
                        // SERVERPART group, converting each row's project ID with ToDecimal before
                        // comparing. Every row with a matching ID is collected. So if one project
                        // ID is grouped under two shop names, two project nodes are produced and
                        // both hold the same rows.
                        var accountinglist1 = AccountWarningList.FindAll(o => o.BUSINESSPROJECT_ID.ToDecimal() == projectIdObj.BUSINESSPROJECT_ID);
                        // Rows are visited in PERIOD_INDEX order, with ties kept in input order.
                        // The overwrites below therefore leave the project node holding the values
                        // of the row that sorts last; for example, with periods 1 to 3 it ends
                        // with period 3's values. This includes replacing the MERCHANTS_ID and
                        // MERCHANTS_NAME set from the grouping.
                        foreach (var s in accountinglist1.OrderBy(e => e.PERIOD_INDEX))
                        {
                            nestingModelProject.node.BUSINESSPROJECT_NAME = s.BUSINESSPROJECT_NAME;
                            nestingModelProject.node.SERVERPARTSHOP_ID = s.SERVERPARTSHOP_ID;
                            nestingModelProject.node.BUSINESS_STATE = s.BUSINESS_STATE;
                            nestingModelProject.node.BUSINESS_TRADE = s.BUSINESS_TRADE;
                            nestingModelProject.node.MERCHANTS_ID = s.MERCHANTS_ID;
                            nestingModelProject.node.MERCHANTS_NAME = s.MERCHANTS_NAME;


                            // Dates, GUARANTEE_PRICE and settlement fields also come from the last
                            // row, not from an aggregate of all periods.
                            nestingModelProject.node.PROJECT_STARTDATE = s.PROJECT_STARTDATE;
                            nestingModelProject.node.PROJECT_ENDDATE = s.PROJECT_ENDDATE;
                            nestingModelProject.node.GUARANTEE_PRICE = (decimal?)s.GUARANTEE_PRICE;
                            nestingModelProject.node.SETTLEMENT_MODES = s.SETTLEMENT_MODES;
                            nestingModelProject.node.BUSINESS_TYPE = s.BUSINESS_TYPE;
                            nestingModelProject.node.ENDDATE = s.ENDDATE;
                            nestingModelProject.node.WARNING_CONTENT = s.WARNING_CONTENT;
                            // Each matched row becomes a leaf carrying that period's own figures.
                            // MINTURNOVER takes RENTFEE instead when BUSINESS_TYPE is 2000.
                            // BUSINESS_ENDDATE is RECORD_DATE formatted as yy/MM/dd HH:mm:ss, and
                            // .Value throws InvalidOperationException when RECORD_DATE is null.
                            nestingModelProject.children.Add(new NestingModel<AccountWarningModel>
                            {
                                node = new AccountWarningModel
                                {
                                    SERVERPART_ID = serverpartModel.SERVERPART_ID,
                                    SERVERPART_NAME = serverpartModel.SERVERPART_NAME,
                                    WARNING_TYPE = (int?)s.WARNING_TYPE,
                                    BUSINESSPROJECT_ID = s.BUSINESSPROJECT_ID,
                                    BUSINESSPROJECT_NAME = s.BUSINESSPROJECT_NAME,
                                    SERVERPARTSHOP_ID = s.SERVERPARTSHOP_ID,
                                    SERVERPARTSHOP_NAME = s.SERVERPARTSHOP_NAME,
                                    BUSINESS_STATE = s.BUSINESS_STATE,
                                    BUSINESS_TRADE = s.BUSINESS_TRADE,
                                    MERCHANTS_ID = s.MERCHANTS_ID,
                                    MERCHANTS_NAME = s.MERCHANTS_NAME,
                                    PROJECT_STARTDATE = s.PROJECT_STARTDATE,
                                    PROJECT_ENDDATE = s.PROJECT_ENDDATE,
                                    GUARANTEE_PRICE = (decimal?)s.GUARANTEE_PRICE,
                                    SETTLEMENT_MODES = s.SETTLEMENT_MODES,
                                    BUSINESS_PERIOD = s.BUSINESS_PERIOD,
                                    PERIOD_INDEX = s.PERIOD_INDEX,
                                    BUSINESS_TYPE = s.BUSINESS_TYPE,
                                    STARTDATE = s.STARTDATE,
                                    ENDDATE = s.ENDDATE,
                                    RENTFEE = (decimal?)s.RENTFEE,
                                    MINTURNOVER = (decimal?)(s.BUSINESS_TYPE == 2000 ? s.RENTFEE : s.MINTURNOVER),

                                    GUARANTEERATIO = (decimal?)s.GUARANTEERATIO,
                                    ACTUAL_RATIO = (decimal?)s.ACTUAL_RATIO,
                                    COMMISSION_RATIO = (decimal?)s.COMMISSION_RATIO,
                                    REVENUE_AMOUNT = (decimal?)s.REVENUE_AMOUNT,
                                    ROYALTY_PRICE = (decimal?)s.ROYALTY_PRICE,
                                    ROYALTY_THEORY = (decimal?)s.ROYALTY_THEORY,
                                    SUBROYALTY_THEORY = (decimal?)s.SUBROYALTY_THEORY,
                                    PROFIT_AMOUNT = (decimal?)s.PROFIT_AMOUNT,
                                    COST_AMOUNT = (decimal?)s.COST_AMOUNT,
                                    COST_RATE = (decimal?)s.COST_RATE,
                                    LABOURS_COUNT = (decimal?)s.LABOURS_COUNT,
                                    LABOURS_WAGE = (decimal?)s.LABOURS_WAGE,
                                    DEPRECIATION_EXPENSE = (decimal?)s.DEPRECIATION_EXPENSE,
                                    DEPRECIATION_YEAR = (int?)s.DEPRECIATION_YEAR,
                                    OTHER_EXPENSE = (decimal?)s.OTHER_EXPENSE,
                                    MONTH_COUNT = (decimal?)s.MONTH_COUNT,
                                    WARNING_CONTENT = s.WARNING_CONTENT,
                                    BUSINESS_ENDDATE = s.RECORD_DATE.Value.ToString("yy/MM/dd HH:mm:ss"),
                                    TICKET_COUNT = s.TICKET_COUNT,
                                    CA_COST = (decimal?)s.CA_COST,
                                    ProjectProgress = (decimal?)s.PERIOD_PROGRESS,
                                    PaymentProgress = (decimal?)s.GUARANTEED_PROGRESS
                                }
                            });
                        }
                        ///核算
                        nestingModelProject.node.MINTURNOVER = nestingModelProject.children.Sum(evt => evt.node.MINTURNOVER);
                        // GUARANTEERATIO is averaged only at project level, skipping null
                        // children, and rounded to two places; for example, 40, 50 and null give
                        // 45.00. The Exists check keeps Average from throwing on an empty
                        // sequence. When no child has a value, the field stays unset, because the
                        // copy loop above never writes it.
                        if (nestingModelProject.children.Exists(o => o.node.GUARANTEERATIO != null))
                        {
                            nestingModelProject.node.GUARANTEERATIO = Math.Round(nestingModelProject.children.Where(o => o.node.GUARANTEERATIO != null).Select(o => o.node.GUARANTEERATIO.Value).Average(), 2);
                        }
                        // ProjectProgress and PaymentProgress use the same null-skipping,
                        // two-place average. SERVERPART and merchant nodes never receive these
                        // three averages.
                        if (nestingModelProject.children.Exists(o => o.node.ProjectProgress != null))
                        {
                            nestingModelProject.node.ProjectProgress = Math.Round(nestingModelProject.children.Where(o => o.node.ProjectProgress != null).Select(o => o.node.ProjectProgress.Value).Average(), 2);
                        }
                        if (nestingModelProject.children.Exists(o => o.node.PaymentProgress != null))
                        {
                            nestingModelProject.node.PaymentProgress = Math.Round(nestingModelProject.children.Where(o => o.node.PaymentProgress != null).Select(o => o.node.PaymentProgress.Value).Average(), 2);
                        }

                        // Sum over nullable decimals skips nulls and returns 0 for no children or
                        // all-null values. These totals are therefore never null, and the != 0
                        // checks below only filter out zero.
                        nestingModelProject.node.REVENUE_AMOUNT = nestingModelProject.children.Sum(evt => evt.node.REVENUE_AMOUNT);
                        nestingModelProject.node.ROYALTY_PRICE = nestingModelProject.children.Sum(evt => evt.node.ROYALTY_PRICE);
                        nestingModelProject.node.ROYALTY_THEORY = nestingModelProject.children.Sum(evt => evt.node.ROYALTY_THEORY);
                        nestingModelProject.node.SUBROYALTY_THEORY = nestingModelProject.children.Sum(evt => evt.node.SUBROYALTY_THEORY);
                        nestingModelProject.node.COST_AMOUNT = nestingModelProject.children.Sum(evt => evt.node.COST_AMOUNT);
                        // TICKET_COUNT is summed the same way and is read by the per-ticket cost
                        // step below.
                        nestingModelProject.node.TICKET_COUNT = nestingModelProject.children.Sum(evt => evt.node.TICKET_COUNT);
                        nestingModelProject.node.PROFIT_AMOUNT = nestingModelProject.children.Sum(evt => evt.node.PROFIT_AMOUNT);
                        // This is Max over the formatted strings. With the fixed-width yy/MM/dd
                        // HH:mm:ss form, the largest string is the latest record time within one
                        // century. Only project nodes get this value.
                        nestingModelProject.node.BUSINESS_ENDDATE = nestingModelProject.children.Max(evt => evt.node.BUSINESS_ENDDATE);

                        // The ratio is rebuilt from the summed totals rather than averaged from
                        // the children, so periods with higher revenue weigh more. For example,
                        // royalty 1,250 over revenue 10,000 gives 12.5, stored as 12.50. When
                        // either total is zero, ACTUAL_RATIO is left unset on the project node.
                        if ((nestingModelProject.node.REVENUE_AMOUNT != 0) && (nestingModelProject.node.ROYALTY_THEORY != 0))
                        {
                            // Math.Round on a decimal with two places uses banker's rounding by
                            // default, so 12.345 becomes 12.34 while 12.355 becomes 12.36.
                            nestingModelProject.node.ACTUAL_RATIO = Math.Round((decimal)(nestingModelProject.node.ROYALTY_THEORY / nestingModelProject.node.REVENUE_AMOUNT) * (decimal)(100), 2);
                        }

                        // PROFIT_RATE is computed the same way: profit 800 over revenue 10,000
                        // gives 8.00. A zero profit leaves the field unset rather than writing 0.
                        if ((nestingModelProject.node.REVENUE_AMOUNT != 0) && (nestingModelProject.node.PROFIT_AMOUNT != 0))
                        {
                            nestingModelProject.node.PROFIT_RATE = Math.Round((decimal)(nestingModelProject.node.PROFIT_AMOUNT / nestingModelProject.node.REVENUE_AMOUNT) * (decimal)(100), 2);
                        }
                        // This is cost per ticket, guarded against dividing by zero. Cost 300 over
                        // 120 tickets gives 2.50, and a null cost counts as 0.
                        if (nestingModelProject.node.TICKET_COUNT > 0)
                        {
                            nestingModelProject.node.CA_COST = Math.Round(nestingModelProject.node.COST_AMOUNT.GetValueOrDefault() / (decimal)nestingModelProject.node.TICKET_COUNT, 2);
                        }
                        // The project node is attached only after its totals are final, because
                        // the SERVERPART sums below read them.
                        nestingModelServerPart.children.Add(nestingModelProject);
                    }
                    // SERVERPART totals are sums of the project nodes' totals. MINTURNOVER
                    // therefore also includes RENTFEE for type-2000 rows.
                    nestingModelServerPart.node.MINTURNOVER = nestingModelServerPart.children.Sum(evt => evt.node.MINTURNOVER);
                    nestingModelServerPart.node.REVENUE_AMOUNT = nestingModelServerPart.children.Sum(evt => evt.node.REVENUE_AMOUNT);
                    nestingModelServerPart.node.ROYALTY_PRICE = nestingModelServerPart.children.Sum(evt => evt.node.ROYALTY_PRICE);
                    nestingModelServerPart.node.ROYALTY_THEORY = nestingModelServerPart.children.Sum(evt => evt.node.ROYALTY_THEORY);
                    nestingModelServerPart.node.SUBROYALTY_THEORY = nestingModelServerPart.children.Sum(evt => evt.node.SUBROYALTY_THEORY);
                    nestingModelServerPart.node.COST_AMOUNT = nestingModelServerPart.children.Sum(evt => evt.node.COST_AMOUNT);
                    nestingModelServerPart.node.TICKET_COUNT = nestingModelServerPart.children.Sum(evt => evt.node.TICKET_COUNT);
                    nestingModelServerPart.node.PROFIT_AMOUNT = nestingModelServerPart.children.Sum(evt => evt.node.PROFIT_AMOUNT);
                    // The SERVERPART ratio is recomputed from its own summed revenue and royalty,
                    // with the same zero guard. It is not an average of the project ratios:
                    // projects at 10% on 1,000 and 20% on 9,000 give 19.00, not 15.00.
                    if ((nestingModelServerPart.node.REVENUE_AMOUNT != 0) && (nestingModelServerPart.node.ROYALTY_THEORY != 0))
                    {
                        nestingModelServerPart.node.ACTUAL_RATIO = Math.Round((decimal)(nestingModelServerPart.node.ROYALTY_THEORY / nestingModelServerPart.node.REVENUE_AMOUNT) * (decimal)(100), 2);
                    }

                    // PROFIT_RATE at SERVERPART level comes from summed profit over summed
                    // revenue, and is left unset when either is zero.
                    if ((nestingModelServerPart.node.REVENUE_AMOUNT != 0) && (nestingModelServerPart.node.PROFIT_AMOUNT != 0))
                    {
                        nestingModelServerPart.node.PROFIT_RATE = Math.Round((decimal)(nestingModelServerPart.node.PROFIT_AMOUNT / nestingModelServerPart.node.REVENUE_AMOUNT) * (decimal)(100), 2);
                    }
                    // Per-ticket cost uses the summed cost and ticket count across all projects of
                    // this SERVERPART.
                    if (nestingModelServerPart.node.TICKET_COUNT > 0)
                    {
                        nestingModelServerPart.node.CA_COST = Math.Round(nestingModelServerPart.node.COST_AMOUNT.GetValueOrDefault() / (decimal)nestingModelServerPart.node.TICKET_COUNT, 2);
                    }
                    // The SERVERPART is attached after its totals are set, because the merchant
                    // sums read them.
                    nestingModelFather.children.Add(nestingModelServerPart);
                }
                //------------核算2，角色汇总------------//
                nestingModelFather.node.MINTURNOVER = nestingModelFather.children.Sum(evt => evt.node.MINTURNOVER);
                // Merchant totals repeat the same pattern one level up. Summing the SERVERPART
                // nodes makes them equal the sums over all project nodes beneath this merchant.
                nestingModelFather.node.REVENUE_AMOUNT = nestingModelFather.children.Sum(evt => evt.node.REVENUE_AMOUNT);
                nestingModelFather.node.ROYALTY_PRICE = nestingModelFather.children.Sum(evt => evt.node.ROYALTY_PRICE);
                nestingModelFather.node.ROYALTY_THEORY = nestingModelFather.children.Sum(evt => evt.node.ROYALTY_THEORY);
                nestingModelFather.node.SUBROYALTY_THEORY = nestingModelFather.children.Sum(evt => evt.node.SUBROYALTY_THEORY);
                nestingModelFather.node.COST_AMOUNT = nestingModelFather.children.Sum(evt => evt.node.COST_AMOUNT);
                nestingModelFather.node.TICKET_COUNT = nestingModelFather.children.Sum(evt => evt.node.TICKET_COUNT);

                // Profit is summed before the ratio checks because PROFIT_RATE below depends on
                // it.
                nestingModelFather.node.PROFIT_AMOUNT = nestingModelFather.children.Sum(evt => evt.node.PROFIT_AMOUNT);
                // The merchant ratio is again taken from summed totals with the zero guard, so it
                // weights each SERVERPART by its revenue.
                if ((nestingModelFather.node.REVENUE_AMOUNT != 0) && (nestingModelFather.node.ROYALTY_THEORY != 0))
                {
                    nestingModelFather.node.ACTUAL_RATIO = Math.Round((decimal)(nestingModelFather.node.ROYALTY_THEORY / nestingModelFather.node.REVENUE_AMOUNT) * (decimal)(100), 2);
                }

                // Merchant PROFIT_RATE follows the same rule and stays unset for zero revenue or
                // zero profit.
                if ((nestingModelFather.node.REVENUE_AMOUNT != 0) && (nestingModelFather.node.PROFIT_AMOUNT != 0))
                {
                    nestingModelFather.node.PROFIT_RATE = Math.Round((decimal)(nestingModelFather.node.PROFIT_AMOUNT / nestingModelFather.node.REVENUE_AMOUNT) * (decimal)(100), 2);
                }

                // Merchant per-ticket cost is rounded to two places and is skipped when no tickets
                // were summed.
                if (nestingModelFather.node.TICKET_COUNT > 0)
                {
                    nestingModelFather.node.CA_COST = Math.Round(nestingModelFather.node.COST_AMOUNT.GetValueOrDefault() / (decimal)nestingModelFather.node.TICKET_COUNT, 2);
                }
                // The root is added only after its whole subtree and all totals are complete.
                lstNestingModel.Add(nestingModelFather);
            }
            // Returns one fully totalled root per merchant group, or an empty list for empty
            // input.
            return lstNestingModel;
        }
    
    }
}
