/*
 * Builds a three-level tree of period warning rows for one business trade: service area nodes,
 * shop project nodes under them, and one leaf per business period under each project.
 * BindTradeAccountItem filters the flat warning list by trade and groups the rows. It copies each
 * period row into a leaf, then rolls leaf values up into project totals and project totals up into
 * service area totals. Ratios at each level are recomputed from the summed amounts rather than
 * added. The finished service area nodes are appended to the children of the node the caller
 * passes in.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        /// <summary>
        /// Reads tradeItem and AccountWarningList without changing them; its only output is new
        /// nodes added to nestingModel.children, which must already exist. Calling it twice for the
        /// same trade adds the service areas twice.
        /// </summary>
        public static void BindTradeAccountItem(AUTOSTATISTICSModel tradeItem, List<PERIODWARNINGModel> AccountWarningList, NestingModel<AccountWarningModel> nestingModel)
        {
            // Keeps the rows whose BUSINESS_TRADE equals the trade's AUTOSTATISTICS_ID; the
            // service area and project grouping below starts from this list.
            var tradeList = AccountWarningList.FindAll(o => tradeItem?.AUTOSTATISTICS_ID == o.BUSINESS_TRADE);

            // Distinct on an anonymous type compares all three members by value, so a service area
            // ID that appears with two different names yields two nodes.
            foreach (var serverpart in tradeList.Select(o => new { BUSINESS_TRADE = o.BUSINESS_TRADE, SERVERPART_ID = o.SERVERPART_ID, SERVERPART_NAME = o.SERVERPART_NAME }).Distinct())
            {
                NestingModel<AccountWarningModel> nesting = new NestingModel<AccountWarningModel>
                {
                    node = new AccountWarningModel()
                    {
                        BUSINESS_TRADE = serverpart.BUSINESS_TRADE,
                        SERVERPART_ID = serverpart.SERVERPART_ID,
                        SERVERPART_NAME = serverpart.SERVERPART_NAME
                    },
                    children = new List<NestingModel<AccountWarningModel>>()
                };

                // Projects are keyed by ID plus shop name, deduplicated, and listed in shop-name
                // order.
                foreach (var projectIdObj in tradeList.FindAll(x => x.SERVERPART_ID == serverpart.SERVERPART_ID).Select(o => new { BUSINESSPROJECT_ID = o.BUSINESSPROJECT_ID, SERVERPARTSHOP_NAME = o.SERVERPARTSHOP_NAME }).Distinct().ToList().OrderBy(o => o.SERVERPARTSHOP_NAME))
                {
                    NestingModel<AccountWarningModel> nest = new NestingModel<AccountWarningModel>
                    {
                        node = new AccountWarningModel()
                        {
                            BUSINESS_TRADE = serverpart.BUSINESS_TRADE,
                            SERVERPART_ID = serverpart.SERVERPART_ID,
                            SERVERPART_NAME = serverpart.SERVERPART_NAME,
                            BUSINESSPROJECT_ID = projectIdObj.BUSINESSPROJECT_ID,
                            SERVERPARTSHOP_NAME = projectIdObj.SERVERPARTSHOP_NAME
                        },
                        children = new List<NestingModel<AccountWarningModel>>()
                    };

                    // The period rows are taken from the whole AccountWarningList by project ID,
                    // not from the trade-filtered list. A project always has at least one period,
                    // because its ID came from a subset of that list.
                    var list = AccountWarningList.FindAll(x => x.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID);
                    // Periods are added in PERIOD_INDEX order, so each pass overwrites the project
                    // node's descriptive fields and the last period wins. With indexes 1, 2 and 3,
                    // the project shows period 3's merchant, dates and warning text.
                    foreach (var model in list.OrderBy(o => o.PERIOD_INDEX))
                    {
                        NestingModel<AccountWarningModel> dic = new NestingModel<AccountWarningModel>();
                        nest.node.BUSINESSPROJECT_NAME = model.BUSINESSPROJECT_NAME;
                        nest.node.SERVERPARTSHOP_ID = model.SERVERPARTSHOP_ID;
                        nest.node.BUSINESS_STATE = model.BUSINESS_STATE;
                        nest.node.BUSINESS_TRADE = model.BUSINESS_TRADE;
                        nest.node.MERCHANTS_ID = model.MERCHANTS_ID;
                        nest.node.MERCHANTS_NAME = model.MERCHANTS_NAME;
                        nest.node.PROJECT_STARTDATE = model.PROJECT_STARTDATE;
                        nest.node.PROJECT_ENDDATE = model.PROJECT_ENDDATE;
                        nest.node.GUARANTEE_PRICE = (decimal?)model.GUARANTEE_PRICE;
                        nest.node.SETTLEMENT_MODES = model.SETTLEMENT_MODES;
                        nest.node.BUSINESS_TYPE = model.BUSINESS_TYPE;
                        nest.node.ENDDATE = model.ENDDATE;
                        nest.node.WARNING_CONTENT = model.WARNING_CONTENT;


                        // MINTURNOVER takes RENTFEE when BUSINESS_TYPE is 2000 and MINTURNOVER
                        // otherwise. BUSINESS_ENDDATE is RECORD_DATE formatted as yy/MM/dd
                        // HH:mm:ss; reading Value throws if RECORD_DATE is null, so every period
                        // row needs a record date.
                        dic.node = new AccountWarningModel() { SERVERPART_ID = serverpart.SERVERPART_ID, SERVERPART_NAME = serverpart.SERVERPART_NAME, WARNING_TYPE = model.WARNING_TYPE, BUSINESSPROJECT_ID = model.BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME = model.BUSINESSPROJECT_NAME, SERVERPARTSHOP_ID = model.SERVERPARTSHOP_ID, SERVERPARTSHOP_NAME = model.SERVERPARTSHOP_NAME, BUSINESS_STATE = model.BUSINESS_STATE, BUSINESS_TRADE = model.BUSINESS_TRADE, MERCHANTS_ID = model.MERCHANTS_ID, MERCHANTS_NAME = model.MERCHANTS_NAME, PROJECT_STARTDATE = model.PROJECT_STARTDATE, PROJECT_ENDDATE = model.PROJECT_ENDDATE, GUARANTEE_PRICE = (decimal?)model.GUARANTEE_PRICE, SETTLEMENT_MODES = model.SETTLEMENT_MODES, BUSINESS_PERIOD = model.BUSINESS_PERIOD, PERIOD_INDEX = model.PERIOD_INDEX, BUSINESS_TYPE = model.BUSINESS_TYPE, STARTDATE = model.STARTDATE, ENDDATE = model.ENDDATE, RENTFEE = (decimal?)model.RENTFEE, MINTURNOVER = (decimal?)(model.BUSINESS_TYPE == 2000 ? model.RENTFEE : model.MINTURNOVER), GUARANTEERATIO = (decimal?)model.GUARANTEERATIO, ACTUAL_RATIO = (decimal?)model.ACTUAL_RATIO, COMMISSION_RATIO = (decimal?)model.COMMISSION_RATIO, REVENUE_AMOUNT = (decimal?)model.REVENUE_AMOUNT, ROYALTY_PRICE = (decimal?)model.ROYALTY_PRICE, ROYALTY_THEORY = (decimal?)model.ROYALTY_THEORY, SUBROYALTY_THEORY = (decimal?)model.SUBROYALTY_THEORY, PROFIT_AMOUNT = (decimal?)model.PROFIT_AMOUNT, COST_AMOUNT = (decimal?)model.COST_AMOUNT, COST_RATE = (decimal?)model.COST_RATE, LABOURS_COUNT = (decimal?)model.LABOURS_COUNT, LABOURS_WAGE = (decimal?)model.LABOURS_WAGE, DEPRECIATION_EXPENSE = (decimal?)model.DEPRECIATION_EXPENSE, DEPRECIATION_YEAR = model.DEPRECIATION_YEAR, OTHER_EXPENSE = (decimal?)model.OTHER_EXPENSE, MONTH_COUNT = (decimal?)model.MONTH_COUNT, WARNING_CONTENT = model.WARNING_CONTENT, BUSINESS_ENDDATE = model.RECORD_DATE.Value.ToString("yy/MM/dd HH:mm:ss"), TICKET_COUNT = model.TICKET_COUNT, CA_COST = (decimal?)model.CA_COST, ProjectProgress = (decimal?)model.PERIOD_PROGRESS, PaymentProgress = (decimal?)model.GUARANTEED_PROGRESS };

                        nest.children.Add(dic);
                    }
                    // Sum over nullable decimals skips nulls and gives 0 when every child value is
                    // null.
                    nest.node.MINTURNOVER = nest.children.Sum(o => o.node.MINTURNOVER);
                    if(list.Exists(o=>o.GUARANTEERATIO >0))
                    {
                        // Only positive ratios are averaged, and the Exists guard keeps Average
                        // off an empty sequence, which would throw. Ratios 10, 20 and 0 give
                        // 15.00.
                        nest.node.GUARANTEERATIO =Math.Round(list.Where(o => o.GUARANTEERATIO > 0).Select(o => o.GUARANTEERATIO.TryParseToDecimal()).Average(), 2);
                    }
                    if(nest.children.Exists(o=>o.node.ProjectProgress > 0))
                    {
                        // Same pattern: progress is the mean of the periods whose progress is
                        // above zero, rounded to two places.
                        nest.node.ProjectProgress = Math.Round(nest.children.Where(o => o.node.ProjectProgress > 0).Select(o => o.node.ProjectProgress.Value).Average(), 2);
                    }
                    if(nest.children.Exists(o=>o.node.GUARANTEERATIO >0 && o.node.PaymentProgress > 0))
                    {
                        // Payment progress counts only the periods that have both a positive
                        // guarantee ratio and positive payment progress.
                        nest.node.PaymentProgress = Math.Round(nest.children.Where(o => o.node.GUARANTEERATIO > 0 && o.node.PaymentProgress > 0).Select(o => o.node.PaymentProgress.Value).Average(), 2);
                    }
                    nest.node.REVENUE_AMOUNT = nest.children.Sum(o => o.node.REVENUE_AMOUNT);
                    nest.node.ROYALTY_PRICE = nest.children.Sum(o => o.node.ROYALTY_PRICE);
                    nest.node.ROYALTY_THEORY = nest.children.Sum(o => o.node.ROYALTY_THEORY);
                    nest.node.SUBROYALTY_THEORY = nest.children.Sum(o => o.node.SUBROYALTY_THEORY);
                    nest.node.COST_AMOUNT = nest.children.Sum(o => o.node.COST_AMOUNT);
                    nest.node.TICKET_COUNT = nest.children.Sum(o => o.node.TICKET_COUNT);
                    nest.node.PROFIT_AMOUNT = nest.children.Sum(o => o.node.PROFIT_AMOUNT);
                    // Max compares the formatted strings; the fixed-width yy/MM/dd HH:mm:ss layout
                    // makes string order match time order within one century.
                    nest.node.BUSINESS_ENDDATE = nest.children.Max(o => o.node.BUSINESS_ENDDATE);

                    // The actual ratio is theory royalty over revenue as a percentage. It is set
                    // only when revenue and royalty are nonzero and the averaged guarantee ratio
                    // is positive; 3000 over 20000 gives 15.00. Otherwise it stays unset.
                    if (nest.node.REVENUE_AMOUNT != 0)
                    {
                        if (nest.node.ROYALTY_THEORY != 0)
                        {
                            if (nest.node.GUARANTEERATIO > 0)
                            {
                                nest.node.ACTUAL_RATIO = Math.Round(((decimal?)(nest.node.ROYALTY_THEORY / nest.node.REVENUE_AMOUNT) ?? 0M) * 100, 2);
                            }
                        }
                    }

                    if (nest.node.REVENUE_AMOUNT != 0)
                    {
                        if (nest.node.PROFIT_AMOUNT != 0)
                        {
                            // Profit rate is profit over revenue in percent, and the revenue check
                            // keeps the division off zero; 2000 over 20000 gives 10.00.
                            nest.node.PROFIT_RATE = Math.Round(((decimal?)(nest.node.PROFIT_AMOUNT / nest.node.REVENUE_AMOUNT) ?? 0M) * 100, 2);
                        }
                    }

                    // Cost per ticket is set only when there are tickets; a cost of 5000 over 250
                    // tickets gives 20.00.
                    if (nest.node.TICKET_COUNT > 0)
                    {
                        nest.node.CA_COST = Math.Round((nest.node.COST_AMOUNT ?? 0M) / nest.node.TICKET_COUNT.Value, 2);
                    }
                    nesting.children.Add(nest);
                }

                // Service area totals are plain sums of the project nodes built above.
                nesting.node.MINTURNOVER = nesting.children.Sum(o => o.node.MINTURNOVER);
                nesting.node.REVENUE_AMOUNT = nesting.children.Sum(o => o.node.REVENUE_AMOUNT);
                nesting.node.ROYALTY_PRICE = nesting.children.Sum(o => o.node.ROYALTY_PRICE);
                nesting.node.ROYALTY_THEORY = nesting.children.Sum(o => o.node.ROYALTY_THEORY);
                nesting.node.SUBROYALTY_THEORY = nesting.children.Sum(o => o.node.SUBROYALTY_THEORY);
                nesting.node.COST_AMOUNT = nesting.children.Sum(o => o.node.COST_AMOUNT);
                nesting.node.TICKET_COUNT = nesting.children.Sum(o => o.node.TICKET_COUNT);
                nesting.node.PROFIT_AMOUNT = nesting.children.Sum(o => o.node.PROFIT_AMOUNT);
                // This average reads tradeList, the rows of the whole trade, not just this service
                // area, so every service area under the trade gets the same value. Average throws
                // on an empty sequence, so the trade needs at least one row with positive
                // PERIOD_PROGRESS.
                nesting.node.ProjectProgress = Math.Round(tradeList.Where(o => o.PERIOD_PROGRESS > 0).Select(o => o.PERIOD_PROGRESS.TryParseToDecimal()).Average(), 2);
                // At this level, guarantee ratio, payment progress and actual ratio come only from
                // the trade's BUSINESS_TYPE 2000 rows; with none, they stay unset.
                if (tradeList.Exists(x => x.BUSINESS_TYPE == 2000))
                {
                    var arr = tradeList.FindAll(o => o.BUSINESS_TYPE == 2000);
                    if(arr.Count >0)
                    {
                        // Unlike the project level, zero ratios are included here, so 10, 20 and 0
                        // average to 10.00.
                        nesting.node.GUARANTEERATIO = Math.Round(arr.Select(o => o.GUARANTEERATIO.TryParseToDecimal()).Average(), 2);
                        if(arr.Exists(o=>o.GUARANTEED_PROGRESS >0))
                        {
                            nesting.node.PaymentProgress = Math.Round(arr.Where(o => o.GUARANTEED_PROGRESS > 0).Select(o => o.GUARANTEED_PROGRESS.TryParseToDecimal()).Average(), 2);
                        }
                        if(arr.Exists(o=>o.REVENUE_AMOUNT >0))
                        {
                            // This is a ratio of sums, not a mean of ratios: theory royalty 1000
                            // plus 2000 over revenue 10000 plus 10000 gives 15.00.
                            nesting.node.ACTUAL_RATIO = Math.Round(((arr.Sum(o => o.ROYALTY_THEORY)/ arr.Sum(o => o.REVENUE_AMOUNT)).TryParseToDecimal()) * 100, 2);
                        }
                    }
                }

                // Rates here are recomputed from the summed amounts, so a project with large
                // revenue weighs more than a small one.
                if (nesting.node.REVENUE_AMOUNT != 0)
                {
                    if (nesting.node.PROFIT_AMOUNT != 0)
                    {
                        nesting.node.PROFIT_RATE = Math.Round(((decimal?)(nesting.node.PROFIT_AMOUNT / nesting.node.REVENUE_AMOUNT) ?? 0M) * 100, 2);
                    }
                }

                if (nesting.node.TICKET_COUNT > 0)
                {
                    nesting.node.CA_COST = Math.Round((nesting.node.COST_AMOUNT ?? 0M) / nesting.node.TICKET_COUNT.Value, 2);
                }

                // Nodes are appended, not replaced, so nodes from earlier calls stay in the
                // caller's list.
                nestingModel.children.Add(nesting);
            }
        }
    }
}
