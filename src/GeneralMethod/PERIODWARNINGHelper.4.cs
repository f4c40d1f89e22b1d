/*
 * Turns a flat list of period warning records into a tree of region, service area, business
 * project and period nodes, adding up amounts and working out ratios at each level. The service
 * areas come from ServerpartHelper, grouped by region, so the order of that sorted query sets the
 * order of the tree. When ShowSelf is set, monthly revenue rows from last month onward are also
 * loaded. Rows whose shops overlap a project are removed, and the rest become extra shop nodes
 * under their service area. Regions and service areas that end up with no children are left out of
 * the result.
 */
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        /// <summary>
        /// Returns one NestingModel per region that has data. Each holds service areas, then
        /// project nodes (with one child per period) and standalone shop nodes.
        /// </summary>
        public static List<NestingModel<AccountWarningModel>> GetPeriodWarningList(SuperMap.RealEstate.ServiceModel.Transaction transaction, List<PERIODWARNINGModel> AccountWarningList, string ServerpartId, bool ShowSelf)
        {
            // Root list that gets only the region nodes that have at least one service area child.
            List<NestingModel<AccountWarningModel>> accountWarningList = new List<NestingModel<AccountWarningModel>>();
            // With ShowSelf the caller's ServerpartId string is used as is. Otherwise it is the
            // distinct SERVERPART_ID values of the warning list joined by commas, so ids 12, 12,
            // 15 give "12,15".
            string userIds = ShowSelf ? ServerpartId : string.Join(",", AccountWarningList.Select(o => o.SERVERPART_ID).Distinct());
            // A single page of up to 999 service areas is fetched, sorted by region index and id,
            // then service area index and code. The grouping below keeps this order, so it becomes
            // the order of regions and service areas in the tree.
            List<SERVERPARTModel> serverpartList = ServerpartHelper.GetSERVERPARTList(transaction, new SearchModel<SERVERPARTModel>()
            {
                SearchParameter = new SERVERPARTModel
                {
                    SERVERPART_IDS = userIds
                },
                PageIndex = 1,
                PageSize = 999,
                SortStr = "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"
            });
            // Groups the service areas by region id and name. For each region it lists that
            // region's service areas (matched by region id only), with duplicate id and name pairs
            // merged. The query is deferred and runs when the loop below enumerates it.
            var merchantInfo = serverpartList.AsEnumerable().GroupBy(rg => new { rg.SPREGIONTYPE_ID, rg.SPREGIONTYPE_NAME }).Select(m =>
                                new
                                {
                                    m.Key.SPREGIONTYPE_ID,
                                    m.Key.SPREGIONTYPE_NAME,
                                    ServerpartList = serverpartList.AsEnumerable().Where(sp => m.Key.SPREGIONTYPE_ID == sp.SPREGIONTYPE_ID).Select(sp => new
                                    {

                                        sp.SERVERPART_ID,
                                        sp.SERVERPART_NAME
                                    }).GroupBy(n => new
                                    {

                                        n.SERVERPART_ID,
                                        n.SERVERPART_NAME
                                    }).Select(n => new
                                    {
                                        n.Key.SERVERPART_ID,
                                        n.Key.SERVERPART_NAME
                                    })
                                }).AsEnumerable();

            // Stays null unless ShowSelf is set, and every later shop-level step checks for null,
            // so without ShowSelf the tree holds only project nodes.
            DataTable shopInfo = null;

            if (ShowSelf && !string.IsNullOrWhiteSpace(userIds))
            {
                // Keeps only the comma-separated pieces that parse as integers, trimmed, so " 12,
                // x,15" becomes "12,15" before it is placed in the IN list.
                string safeIds = string.Join(",", userIds.Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out _)));
                // Loads active monthly revenue rows (state 1) for these service areas from the
                // month before now onward, with the month formatted as yyyyMM. A shop row joins
                // when its SERVERPARTSHOP_ID is one whole element of the revenue row's
                // comma-separated list, which is why both sides are wrapped in commas. WM_CONCAT
                // merges the distinct short names of matched shops into one value per group.
                string sql = string.Format(@"SELECT 
                        A.REVENUEMONTHLY_ID,A.STATISTICS_MONTH,A.SERVERPART_ID,A.REVENUE_AMOUNT,A.TICKET_COUNT,
                        A.SERVERPARTSHOP_ID,A.SHOPTRADE,WM_CONCAT(DISTINCT B.SHOPSHORTNAME) AS SHOPSHORTNAME,
                        B.BUSINESS_TYPE,B.SELLER_ID,B.SELLER_NAME 
                    FROM 
                        PLATFORM_DASHBOARD.T_REVENUEMONTHLY A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || B.SERVERPARTSHOP_ID || ',%' AND 
                        A.REVENUEMONTHLY_STATE = 1 AND A.SERVERPART_ID IN ({0}) AND STATISTICS_MONTH >= {1} 
                    GROUP BY 
                        A.REVENUEMONTHLY_ID,A.STATISTICS_MONTH,A.SERVERPART_ID,A.REVENUE_AMOUNT,A.TICKET_COUNT,
                        A.SERVERPARTSHOP_ID,A.SHOPTRADE,B.BUSINESS_TYPE,B.SELLER_ID,B.SELLER_NAME", safeIds, DateTime.Now.AddMonths(-1).ToString("yyyyMM"));
                // Runs the query through a SERVERPART entity bound to the same transaction, so it
                // shares the caller's connection context.
                shopInfo = new SERVERPART(transaction).ExecuteDataTable(sql, null);
            }

            // Each region becomes a level-three node, and its totals are filled in only after all
            // of its service areas are built.
            foreach (var merchant in merchantInfo)
            {
                // Region node, which carries only the region id and name until the roll-up at the
                // end of this loop.
                NestingModel<AccountWarningModel> projectModel3 = new NestingModel<AccountWarningModel>()
                {
                    node = new AccountWarningModel()
                    {
                        SPREGIONTYPE_ID = merchant.SPREGIONTYPE_ID,
                        SPREGIONTYPE_NAME = merchant.SPREGIONTYPE_NAME
                    },
                    children = new List<NestingModel<AccountWarningModel>>()
                };
                // Each service area node collects project nodes first and then shop nodes from the
                // revenue rows still left.
                foreach (var serverpart in merchant.ServerpartList)
                {
                    // Service area node; shop rows matched to its projects are removed from
                    // shopInfo before the shop nodes for it are built.
                    NestingModel<AccountWarningModel> projectModel2 = new NestingModel<AccountWarningModel>()
                    {
                        node = new AccountWarningModel()
                        {
                            SPREGIONTYPE_ID = merchant.SPREGIONTYPE_ID,
                            SPREGIONTYPE_NAME = merchant.SPREGIONTYPE_NAME,
                            SERVERPART_ID = serverpart.SERVERPART_ID,
                            SERVERPART_NAME = serverpart.SERVERPART_NAME
                        },
                        children = new List<NestingModel<AccountWarningModel>>()
                    };
                    // Distinct pairs of project id and shop name for this service area, sorted by
                    // shop name. The anonymous type compares by value, so one project listed under
                    // two shop names gives two project nodes.
                    foreach (var projectIdObj in AccountWarningList.FindAll(o => o.SERVERPART_ID == serverpart.SERVERPART_ID).Select(o => new { o.BUSINESSPROJECT_ID, o.SERVERPARTSHOP_NAME }).Distinct().OrderBy(o => o.SERVERPARTSHOP_NAME))
                    {
                        // Project node whose descriptive fields are copied from its period records
                        // in the loop below.
                        NestingModel<AccountWarningModel> projectModel = new NestingModel<AccountWarningModel>()
                        {
                            node = new AccountWarningModel()
                            {
                                SPREGIONTYPE_ID = merchant.SPREGIONTYPE_ID,
                                SPREGIONTYPE_NAME = merchant.SPREGIONTYPE_NAME,
                                SERVERPART_ID = serverpart.SERVERPART_ID,
                                SERVERPART_NAME = serverpart.SERVERPART_NAME,
                                BUSINESSPROJECT_ID = projectIdObj.BUSINESSPROJECT_ID,
                                SERVERPARTSHOP_NAME = projectIdObj.SERVERPARTSHOP_NAME
                            },
                            children = new List<NestingModel<AccountWarningModel>>()
                        };
                        foreach (var item in AccountWarningList.FindAll(o => o.SERVERPART_ID == serverpart.SERVERPART_ID && o.BUSINESSPROJECT_ID == projectIdObj.BUSINESSPROJECT_ID).OrderBy(o => o.PERIOD_INDEX))
                        {
                            projectModel.node.BUSINESSPROJECT_NAME = item.BUSINESSPROJECT_NAME;
                            projectModel.node.SERVERPARTSHOP_ID = item.SERVERPARTSHOP_ID;
                            projectModel.node.BUSINESS_STATE = item.BUSINESS_STATE;
                            projectModel.node.BUSINESS_TRADE = item.BUSINESS_TRADE;
                            projectModel.node.MERCHANTS_ID = item.MERCHANTS_ID;
                            projectModel.node.MERCHANTS_NAME = item.MERCHANTS_NAME;
                            projectModel.node.PROJECT_STARTDATE = item.PROJECT_STARTDATE;
                            projectModel.node.PROJECT_ENDDATE = item.PROJECT_ENDDATE;
                            projectModel.node.GUARANTEE_PRICE = (decimal?)item.GUARANTEE_PRICE;
                            projectModel.node.SETTLEMENT_MODES = item.SETTLEMENT_MODES;
                            projectModel.node.BUSINESS_TYPE = item.BUSINESS_TYPE;
                            projectModel.node.ENDDATE = item.ENDDATE;
                            projectModel.node.WARNING_CONTENT = item.WARNING_CONTENT;

                            // Leaf node for one period with the record's figures cast to decimal?.
                            // For BUSINESS_TYPE 2000 its MINTURNOVER takes RENTFEE instead of
                            // MINTURNOVER. BUSINESS_ENDDATE needs RECORD_DATE to be set, because
                            // .Value is read and formatted as yy/MM/dd HH:mm:ss.
                            NestingModel<AccountWarningModel> projectModel1 = new NestingModel<AccountWarningModel>()
                            {

                                node = new AccountWarningModel()
                                {
                                    SPREGIONTYPE_ID = merchant.SPREGIONTYPE_ID,
                                    SPREGIONTYPE_NAME = merchant.SPREGIONTYPE_NAME,
                                    SERVERPART_ID = serverpart.SERVERPART_ID,
                                    SERVERPART_NAME = serverpart.SERVERPART_NAME,
                                    WARNING_TYPE = item.WARNING_TYPE,
                                    BUSINESSPROJECT_ID = item.BUSINESSPROJECT_ID,
                                    BUSINESSPROJECT_NAME = item.BUSINESSPROJECT_NAME,
                                    SERVERPARTSHOP_ID = item.SERVERPARTSHOP_ID,
                                    SERVERPARTSHOP_NAME = item.SERVERPARTSHOP_NAME,
                                    BUSINESS_STATE = item.BUSINESS_STATE,
                                    BUSINESS_TRADE = item.BUSINESS_TRADE,
                                    MERCHANTS_ID = item.MERCHANTS_ID,
                                    MERCHANTS_NAME = item.MERCHANTS_NAME,
                                    PROJECT_STARTDATE = item.PROJECT_STARTDATE,
                                    PROJECT_ENDDATE = item.PROJECT_ENDDATE,
                                    GUARANTEE_PRICE = (decimal?)item.GUARANTEE_PRICE,
                                    SETTLEMENT_MODES = item.SETTLEMENT_MODES,
                                    BUSINESS_PERIOD = item.BUSINESS_PERIOD,
                                    PERIOD_INDEX = item.PERIOD_INDEX,
                                    BUSINESS_TYPE = item.BUSINESS_TYPE,
                                    STARTDATE = item.STARTDATE,
                                    ENDDATE = item.ENDDATE,
                                    RENTFEE = (decimal?)item.RENTFEE,
                                    MINTURNOVER = (decimal?)(item.BUSINESS_TYPE == 2000 ? item.RENTFEE : item.MINTURNOVER),
                                    GUARANTEERATIO = (decimal?)item.GUARANTEERATIO,
                                    ACTUAL_RATIO = (decimal?)item.ACTUAL_RATIO,
                                    COMMISSION_RATIO = (decimal?)item.COMMISSION_RATIO,
                                    REVENUE_AMOUNT = (decimal?)item.REVENUE_AMOUNT,
                                    ROYALTY_PRICE = (decimal?)item.ROYALTY_PRICE,
                                    ROYALTY_THEORY = (decimal?)item.ROYALTY_THEORY,
                                    SUBROYALTY_THEORY = (decimal?)item.SUBROYALTY_THEORY,
                                    PROFIT_AMOUNT = (decimal?)item.PROFIT_AMOUNT,
                                    COST_AMOUNT = (decimal?)item.COST_AMOUNT,
                                    COST_RATE = (decimal?)item.COST_RATE,
                                    LABOURS_COUNT = (decimal?)item.LABOURS_COUNT,
                                    LABOURS_WAGE = (decimal?)item.LABOURS_WAGE,
                                    DEPRECIATION_EXPENSE = (decimal?)item.DEPRECIATION_EXPENSE,
                                    DEPRECIATION_YEAR = item.DEPRECIATION_YEAR,
                                    OTHER_EXPENSE = (decimal?)item.OTHER_EXPENSE,
                                    MONTH_COUNT = (decimal?)item.MONTH_COUNT,
                                    WARNING_CONTENT = item.WARNING_CONTENT,
                                    BUSINESS_ENDDATE = item.RECORD_DATE.Value.ToString("yy/MM/dd HH:mm:ss"),
                                    TICKET_COUNT = item.TICKET_COUNT,
                                    CA_COST = (decimal?)item.CA_COST,
                                    ProjectProgress = (decimal?)item.PERIOD_PROGRESS,
                                    PaymentProgress = (decimal?)item.GUARANTEED_PROGRESS
                                }
                            };
                            // The period node is attached under the project, so the sums below
                            // include it.
                            projectModel.children.Add(projectModel1);
                        }
                        projectModel.node.MINTURNOVER = projectModel.children.Sum(o => o.node.MINTURNOVER);
                        projectModel.node.REVENUE_AMOUNT = projectModel.children.Sum(o => o.node.REVENUE_AMOUNT);
                        projectModel.node.ROYALTY_PRICE = projectModel.children.Sum(o => o.node.ROYALTY_PRICE);
                        projectModel.node.ROYALTY_THEORY = projectModel.children.Sum(o => o.node.ROYALTY_THEORY);
                        projectModel.node.SUBROYALTY_THEORY = projectModel.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        projectModel.node.COST_AMOUNT = projectModel.children.Sum(o => o.node.COST_AMOUNT);
                        projectModel.node.TICKET_COUNT = projectModel.children.Sum(o => o.node.TICKET_COUNT);
                        projectModel.node.PROFIT_AMOUNT = projectModel.children.Sum(o => o.node.PROFIT_AMOUNT);
                        // A string Max of the formatted record dates; the yy/MM/dd HH:mm:ss layout
                        // makes the text order match time order within the same century.
                        projectModel.node.BUSINESS_ENDDATE = projectModel.children.Max(o => o.node.BUSINESS_ENDDATE);
                        // Actual ratio is theoretical royalty over revenue as a percentage with
                        // two decimals: 1500 over 10000 gives 15.00. The guard avoids dividing by
                        // zero and leaves the field unset when either total is zero.
                        if (projectModel.node.REVENUE_AMOUNT != 0 && projectModel.node.ROYALTY_THEORY != 0)
                        {
                            projectModel.node.ACTUAL_RATIO = Math.Round((projectModel.node.ROYALTY_THEORY / projectModel.node.REVENUE_AMOUNT ?? 0) * 100, 2);
                        }
                        // Profit rate is profit over revenue as a percentage with two decimals,
                        // for example 2500 over 10000 gives 25.00. It is set only when both totals
                        // are non-zero.
                        if (projectModel.node.REVENUE_AMOUNT != 0 && projectModel.node.PROFIT_AMOUNT != 0)
                        {
                            projectModel.node.PROFIT_RATE = Math.Round((projectModel.node.PROFIT_AMOUNT / projectModel.node.REVENUE_AMOUNT ?? 0) * 100, 2);
                        }
                        // Average cost per ticket, rounded to two decimals: 900 over 300 tickets
                        // gives 3.00. It is only computed for a positive ticket count.
                        if (projectModel.node.TICKET_COUNT > 0)
                        {
                            projectModel.node.CA_COST = Math.Round((projectModel.node.COST_AMOUNT ?? 0) / projectModel.node.TICKET_COUNT.Value, 2);
                        }
                        // Added before the shop-row check below, which only trims shopInfo and
                        // does not change this node.
                        projectModel2.children.Add(projectModel);

                        // When any piece of the project's comma-separated shop ids equals a piece
                        // of a revenue row's SERVERPARTSHOP_ID, those rows are taken out of
                        // shopInfo so they are not shown again as standalone shops. For example,
                        // "5,7" and "7,9" share "7".
                        if (!string.IsNullOrWhiteSpace(projectModel.node.SERVERPARTSHOP_ID) && shopInfo != null && shopInfo.AsEnumerable().ToList().Exists(o => o["SERVERPARTSHOP_ID"].ToString().Split(',').Any(s => projectModel.node.SERVERPARTSHOP_ID.Split(',').Contains(s))))
                        {
                            // Loops over a ToList snapshot, so removing rows from the table inside
                            // the loop does not disturb the enumeration.
                            foreach (var row in shopInfo.AsEnumerable().ToList().FindAll(o =>
                            o["SERVERPARTSHOP_ID"].ToString().Split(',').Any(s =>
                            projectModel.node.SERVERPARTSHOP_ID.Split(',').Contains(s))))
                            {
                                // Finds the table row again by REVENUEMONTHLY_ID and removes the
                                // first match.
                                shopInfo.Rows.Remove(shopInfo.Select("REVENUEMONTHLY_ID = " + row["REVENUEMONTHLY_ID"]?.ToString())[0]);
                            }
                        }
                    }


                    // Shop nodes are built only from revenue rows of this service area that no
                    // project claimed.
                    if (shopInfo != null && shopInfo.Select(("SERVERPART_ID = " + serverpart.SERVERPART_ID)).Length > 0)
                    {
                        // Filtering the default view and calling ToTable(true, ...) gives each
                        // distinct SHOPSHORTNAME once, and Select then sorts those names.
                        shopInfo.DefaultView.RowFilter = "SERVERPART_ID = " + serverpart.SERVERPART_ID;
                        var table = shopInfo.DefaultView.ToTable(true, "SHOPSHORTNAME").Select("", "SHOPSHORTNAME");
                        for (int i = 0; i < table.Length; i++)
                        {
                            // All remaining rows for this service area with the current short
                            // name. Single quotes are doubled so the name can sit inside the
                            // DataTable filter expression.
                            var t = shopInfo.Select(("SERVERPART_ID = " + serverpart.SERVERPART_ID + " and SHOPSHORTNAME = '" + table[i][0]?.ToString().Replace("'", "''") + "'")).CopyToDataTable();
                            // The first row of the group supplies SHOPTRADE, BUSINESS_TYPE and
                            // SELLER_ID for the whole shop node.
                            var row = t.Rows[0];
                            CommonHelper.JoinStrFromDataTable(t, "SERVERPARTSHOP_ID", ",");
                            // Revenue of all months and rows in the group added together.
                            decimal REVENUE_AMOUNT = t.Compute("sum(REVENUE_AMOUNT)", "").TryParseToDecimal();
                            // Standalone shop node without period children. MERCHANTS_ID is null
                            // when SELLER_ID reads as an empty string, and TICKET_COUNT is the sum
                            // of the group's tickets.
                            NestingModel<AccountWarningModel> projectModel1 = new NestingModel<AccountWarningModel>()
                            {
                                node = new AccountWarningModel()
                                {
                                    SPREGIONTYPE_ID = merchant.SPREGIONTYPE_ID,
                                    SPREGIONTYPE_NAME = merchant.SPREGIONTYPE_NAME,
                                    SERVERPART_ID = serverpart.SERVERPART_ID,
                                    SERVERPART_NAME = serverpart.SERVERPART_NAME,
                                    SERVERPARTSHOP_NAME = table[i][0].ToString(),
                                    REVENUE_AMOUNT = REVENUE_AMOUNT,
                                    TICKET_COUNT = t.Compute("sum(TICKET_COUNT)", "").TryParseToInt(0),
                                    MERCHANTS_ID = row["SELLER_ID"].ToString()!="" ? row["SELLER_ID"].TryParseToInt(0) : (int?)null,
                                }
                                ,
                                children = new List<NestingModel<AccountWarningModel>>()
                            };
                            // For SHOPTRADE 1000 or 1040 the ticket count is divided by 3 with
                            // integer division, so 100 becomes 33; other trades keep the full
                            // count.
                            switch (row["SHOPTRADE"].ToString())
                            {
                                case "1000":
                                    projectModel1.node.TICKET_COUNT = projectModel1.node.TICKET_COUNT / 3;
                                    break;
                                case "1040":
                                    projectModel1.node.TICKET_COUNT = projectModel1.node.TICKET_COUNT / 3;
                                    break;
                                default:
                                    break;
                            }
                            // Source type 1000 becomes node type 4000 with all revenue counted as
                            // royalty and profit and no cost. Any other value, including 2000 or
                            // an unparsable one read as 0, becomes type 1000 with royalty, cost
                            // and profit set to zero.
                            switch (row["BUSINESS_TYPE"].TryParseToInt(0))
                            {
                                case 1000:
                                    projectModel1.node.BUSINESS_TYPE = 4000;
                                    projectModel1.node.ROYALTY_PRICE = REVENUE_AMOUNT;
                                    projectModel1.node.ROYALTY_THEORY = REVENUE_AMOUNT;
                                    projectModel1.node.COST_AMOUNT = 0;
                                    projectModel1.node.PROFIT_AMOUNT = REVENUE_AMOUNT;
                                    break;
                                case 2000:
                                default:
                                    projectModel1.node.BUSINESS_TYPE = 1000;
                                    projectModel1.node.ROYALTY_PRICE = 0;
                                    projectModel1.node.ROYALTY_THEORY = 0;
                                    projectModel1.node.COST_AMOUNT = 0;
                                    projectModel1.node.PROFIT_AMOUNT = 0;
                                    break;
                            }
                            // Shop nodes sit next to project nodes under the service area and are
                            // counted in its totals.
                            projectModel2.children.Add(projectModel1);
                        }
                    }


                    // Service areas with neither projects nor leftover shops are dropped. The
                    // roll-up repeats the project-level sums and ratios over project and shop
                    // nodes, where the shop nodes' null MINTURNOVER is skipped by Sum.
                    if (projectModel2.children.Count > 0)
                    {
                        projectModel2.node.MINTURNOVER = projectModel2.children.Sum(o => o.node.MINTURNOVER);
                        projectModel2.node.REVENUE_AMOUNT = projectModel2.children.Sum(o => o.node.REVENUE_AMOUNT);
                        projectModel2.node.ROYALTY_PRICE = projectModel2.children.Sum(o => o.node.ROYALTY_PRICE);
                        projectModel2.node.ROYALTY_THEORY = projectModel2.children.Sum(o => o.node.ROYALTY_THEORY);
                        projectModel2.node.SUBROYALTY_THEORY = projectModel2.children.Sum(o => o.node.SUBROYALTY_THEORY);
                        projectModel2.node.COST_AMOUNT = projectModel2.children.Sum(o => o.node.COST_AMOUNT);
                        projectModel2.node.TICKET_COUNT = projectModel2.children.Sum(o => o.node.TICKET_COUNT);
                        projectModel2.node.PROFIT_AMOUNT = projectModel2.children.Sum(o => o.node.PROFIT_AMOUNT);
                        if (projectModel2.node.REVENUE_AMOUNT != 0 && projectModel2.node.ROYALTY_THEORY != 0)
                        {
                            projectModel2.node.ACTUAL_RATIO = Math.Round((projectModel2.node.ROYALTY_THEORY / projectModel2.node.REVENUE_AMOUNT ?? 0) * 100, 2);
                        }
                        if (projectModel2.node.REVENUE_AMOUNT != 0 && projectModel2.node.PROFIT_AMOUNT != 0)
                        {
                            projectModel2.node.PROFIT_RATE = Math.Round((projectModel2.node.PROFIT_AMOUNT / projectModel2.node.REVENUE_AMOUNT ?? 0) * 100, 2);
                        }
                        if (projectModel2.node.TICKET_COUNT > 0)
                        {
                            projectModel2.node.CA_COST = Math.Round((projectModel2.node.COST_AMOUNT ?? 0) / projectModel2.node.TICKET_COUNT.Value, 2);
                        }
                        projectModel3.children.Add(projectModel2);
                    }
                }
                // Regions are kept only when at least one service area survived. Their totals and
                // ratios are recomputed from the service area totals, not averaged from child
                // ratios.
                if (projectModel3.children.Count > 0)
                {
                    projectModel3.node.MINTURNOVER = projectModel3.children.Sum(o => o.node.MINTURNOVER);
                    projectModel3.node.REVENUE_AMOUNT = projectModel3.children.Sum(o => o.node.REVENUE_AMOUNT);
                    projectModel3.node.ROYALTY_PRICE = projectModel3.children.Sum(o => o.node.ROYALTY_PRICE);
                    projectModel3.node.ROYALTY_THEORY = projectModel3.children.Sum(o => o.node.ROYALTY_THEORY);
                    projectModel3.node.SUBROYALTY_THEORY = projectModel3.children.Sum(o => o.node.SUBROYALTY_THEORY);
                    projectModel3.node.COST_AMOUNT = projectModel3.children.Sum(o => o.node.COST_AMOUNT);
                    projectModel3.node.TICKET_COUNT = projectModel3.children.Sum(o => o.node.TICKET_COUNT);
                    projectModel3.node.PROFIT_AMOUNT = projectModel3.children.Sum(o => o.node.PROFIT_AMOUNT);
                    if (projectModel3.node.REVENUE_AMOUNT != 0 && projectModel3.node.ROYALTY_THEORY != 0)
                    {
                        projectModel3.node.ACTUAL_RATIO = Math.Round((projectModel3.node.ROYALTY_THEORY / projectModel3.node.REVENUE_AMOUNT ?? 0) * 100, 2);
                    }
                    if (projectModel3.node.REVENUE_AMOUNT != 0 && projectModel3.node.PROFIT_AMOUNT != 0)
                    {
                        projectModel3.node.PROFIT_RATE = Math.Round((projectModel3.node.PROFIT_AMOUNT / projectModel3.node.REVENUE_AMOUNT ?? 0) * 100, 2);
                    }
                    if (projectModel3.node.TICKET_COUNT > 0)
                    {
                        projectModel3.node.CA_COST = Math.Round((projectModel3.node.COST_AMOUNT ?? 0) / projectModel3.node.TICKET_COUNT.Value, 2);
                    }
                    // Only filled regions are appended, in the order the service area query
                    // grouped them.
                    accountWarningList.Add(projectModel3);
                }
            }

            // The list is empty when no service area has any project or leftover shop rows.
            return accountWarningList;
        }
    }
}
