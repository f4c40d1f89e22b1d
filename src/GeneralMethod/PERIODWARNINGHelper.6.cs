/*
 * Builds a tree of period warning totals grouped by business trade category.
 * GetBusinessTradeWarningList loads the category tree, and BindTradeItem walks it depth first.
 * Each category's node is completed only after its subcategories, so parent totals can be summed
 * from child nodes that are already filled in. Account rows are attached through
 * BindTradeAccountItem, and rows with no category get their own node, built with the same ratio
 * rules. Averages such as progress and guarantee ratio come from the raw warning rows, while the
 * money and ticket totals come from child nodes.
 */
using AlsaRen.Common.Model;
using System;
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        public static List<NestingModel<AccountWarningModel>> GetBusinessTradeWarningList(Transaction transaction, List<PERIODWARNINGModel> AccountWarningList, int? ProvinceCode)
        {
            #region
            // BindTradeItem fills this list in place and it is then returned. Only categories that
            // end up with children are in it.
            List<NestingModel<AccountWarningModel>> AccountWarningNestingList = new List<NestingModel<AccountWarningModel>>();
            //功能业态类型集合
            List<NestingModel<AUTOSTATISTICSModel>> BusinessTradeList = AUTOSTATISTICSHelper.GetNestingBusinessTradeTree(transaction, -1, ProvinceCode, null, null);
            //业态统计动态绑定
            BindTradeItem(BusinessTradeList, AccountWarningList, AccountWarningNestingList);
            // Runs only when some warning row carries no BUSINESS_TRADE. Those rows are gathered
            // under a node whose BUSINESS_TRADE is null.
            if (AccountWarningList.Exists(o => !o.BUSINESS_TRADE.HasValue))
            {
                NestingModel<AccountWarningModel> nestingModel = new NestingModel<AccountWarningModel>() { node = new AccountWarningModel() { BUSINESS_TRADE = null }, children = new List<NestingModel<AccountWarningModel>>() };
                nestingModel.node.MINTURNOVER = nestingModel.children.Sum(o => o.node.MINTURNOVER);
                nestingModel.node.REVENUE_AMOUNT = nestingModel.children.Sum(o => o.node.REVENUE_AMOUNT);
                nestingModel.node.ROYALTY_PRICE = nestingModel.children.Sum(o => o.node.ROYALTY_PRICE);
                nestingModel.node.ROYALTY_THEORY = nestingModel.children.Sum(o => o.node.ROYALTY_THEORY);
                nestingModel.node.SUBROYALTY_THEORY = nestingModel.children.Sum(o => o.node.SUBROYALTY_THEORY);
                nestingModel.node.COST_AMOUNT = nestingModel.children.Sum(o => o.node.COST_AMOUNT);
                nestingModel.node.TICKET_COUNT = nestingModel.children.Sum(o => o.node.TICKET_COUNT);
                nestingModel.node.PROFIT_AMOUNT = nestingModel.children.Sum(o => o.node.PROFIT_AMOUNT);
                // Averages PERIOD_PROGRESS over uncategorised rows with positive progress, rounded
                // to two places. The Exists guard keeps Average from ever seeing an empty
                // sequence.
                if (AccountWarningList.Exists(o => !o.BUSINESS_TRADE.HasValue && o.PERIOD_PROGRESS > 0))
                {
                    nestingModel.node.ProjectProgress = Math.Round(AccountWarningList.Where(o => !o.BUSINESS_TRADE.HasValue && o.PERIOD_PROGRESS > 0).Select(o => o.PERIOD_PROGRESS.TryParseToDecimal()).Average(), 2);
                }
                if (AccountWarningList.Exists(o => !o.BUSINESS_TRADE.HasValue && o.GUARANTEERATIO > 0))
                {
                    // Only rows with a positive guarantee ratio feed the guarantee ratio, payment
                    // progress and actual ratio below. Rows without one do not dilute these
                    // averages.
                    List<PERIODWARNINGModel> AccountWarningListCopy = AccountWarningList.FindAll(o => !o.BUSINESS_TRADE.HasValue && o.GUARANTEERATIO > 0);
                    if (AccountWarningListCopy.Count > 0)
                    {
                        nestingModel.node.GUARANTEERATIO = Math.Round(AccountWarningListCopy.Select(o => o.GUARANTEERATIO.TryParseToDecimal()).Average(), 2);
                        if (AccountWarningListCopy.Exists(o => o.GUARANTEED_PROGRESS > 0))
                        {
                            nestingModel.node.PaymentProgress = Math.Round(AccountWarningListCopy.Where(o => o.GUARANTEED_PROGRESS > 0).Select(o => o.GUARANTEED_PROGRESS.TryParseToDecimal()).Average(), 2);
                        }
                        if (AccountWarningListCopy.Exists(o => o.REVENUE_AMOUNT > 0))
                        {
                            // ACTUAL_RATIO is total ROYALTY_THEORY over total REVENUE_AMOUNT as a
                            // percentage. For example, royalties of 15 on revenue of 100 give
                            // 15.00.
                            nestingModel.node.ACTUAL_RATIO = Math.Round((AccountWarningListCopy.Sum(o => o.ROYALTY_THEORY) / AccountWarningListCopy.Sum(o => o.REVENUE_AMOUNT)).TryParseToDecimal() * 100, 2);
                        }
                    }
                }
                // The revenue check prevents division by zero. When profit is zero, PROFIT_RATE is
                // left unset rather than set to 0. For example, profit 20 on revenue 80 gives
                // 25.00.
                if (nestingModel.node.REVENUE_AMOUNT != 0 && nestingModel.node.PROFIT_AMOUNT != 0)
                {
                    nestingModel.node.PROFIT_RATE = Math.Round((nestingModel.node.PROFIT_AMOUNT / nestingModel.node.REVENUE_AMOUNT).Value * 100, 2);
                }
                if (nestingModel.node.TICKET_COUNT > 0)
                {
                    // Average cost per ticket, where a missing cost counts as 0. For example, a
                    // cost of 500 over 40 tickets gives 12.50.
                    nestingModel.node.CA_COST = Math.Round(nestingModel.node.COST_AMOUNT.GetValueOrDefault() / nestingModel.node.TICKET_COUNT.Value, 2);
                }

                // Passes null in place of a category node, to match the null BUSINESS_TRADE given
                // to this node.
                BindTradeAccountItem(null, AccountWarningList, nestingModel);
            }
            #endregion
            return AccountWarningNestingList;
        }

        /// <summary>
        /// Recursively mirrors the category tree into warning nodes and appends each finished node
        /// to nestingList. It descends into subcategories before doing any summing at the current
        /// level. Nodes are built for every category, but a node is kept only if recursion or
        /// BindTradeAccountItem gave it children.
        /// </summary>
        public static void BindTradeItem(List<NestingModel<AUTOSTATISTICSModel>> BusinessTradeList, List<PERIODWARNINGModel> AccountWarningList, List<NestingModel<AccountWarningModel>> nestingList)
        {
            foreach (var tradeItem in BusinessTradeList)
            {
                // The node takes the category id as BUSINESS_TRADE, which later matches warning
                // rows, and carries the category icon along for display.
                NestingModel<AccountWarningModel> nestingModel = new NestingModel<AccountWarningModel>() { node = new AccountWarningModel() { BUSINESS_TRADE = tradeItem.node.AUTOSTATISTICS_ID, Brand_ICO = tradeItem.node.AUTOSTATISTICS_ICO }, children = new List<NestingModel<AccountWarningModel>>() };
                // The recursion must run before the sums below. That way each child node already
                // holds its own totals when the parent adds them up.
                if (tradeItem.children != null && tradeItem.children.Count > 0) { BindTradeItem(tradeItem.children, AccountWarningList, nestingModel.children); }
                // Account rows are bound only when some warning row belongs directly to this
                // category.
                if (AccountWarningList.Exists(o => o.BUSINESS_TRADE == tradeItem.node.AUTOSTATISTICS_ID))
                {
                    BindTradeAccountItem(tradeItem.node, AccountWarningList, nestingModel);
                }
                // Categories left with no children after recursion and binding are dropped, so
                // empty branches never reach nestingList.
                if (nestingModel.children.Count == 0)continue;
                // Nullable sums skip null child values, so a child with a missing amount adds
                // nothing.
                nestingModel.node.MINTURNOVER = nestingModel.children.Sum(o => o.node.MINTURNOVER);
                nestingModel.node.REVENUE_AMOUNT = nestingModel.children.Sum(o => o.node.REVENUE_AMOUNT);
                nestingModel.node.ROYALTY_PRICE = nestingModel.children.Sum(o => o.node.ROYALTY_PRICE);
                nestingModel.node.ROYALTY_THEORY = nestingModel.children.Sum(o => o.node.ROYALTY_THEORY);
                nestingModel.node.SUBROYALTY_THEORY = nestingModel.children.Sum(o => o.node.SUBROYALTY_THEORY);
                nestingModel.node.COST_AMOUNT = nestingModel.children.Sum(o => o.node.COST_AMOUNT);
                nestingModel.node.TICKET_COUNT = nestingModel.children.Sum(o => o.node.TICKET_COUNT);
                nestingModel.node.PROFIT_AMOUNT = nestingModel.children.Sum(o => o.node.PROFIT_AMOUNT);
                // Rows are matched against the BUSINESS_TRADE of this node's direct children only,
                // not deeper descendants. Only rows with positive period progress count toward the
                // average.
                if (AccountWarningList.Exists(o => nestingModel.children.Exists(s => o.BUSINESS_TRADE == s.node.BUSINESS_TRADE) && o.PERIOD_PROGRESS > 0))
                {
                    nestingModel.node.ProjectProgress = Math.Round(AccountWarningList.Where(o => nestingModel.children.Exists(s => o.BUSINESS_TRADE == s.node.BUSINESS_TRADE) && o.PERIOD_PROGRESS > 0).Select(o => o.PERIOD_PROGRESS.TryParseToDecimal()).Average(), 2);
                }
                if (AccountWarningList.Exists(o => nestingModel.children.Exists(s => o.BUSINESS_TRADE == s.node.BUSINESS_TRADE) && o.GUARANTEERATIO > 0))
                {
                    List<PERIODWARNINGModel> AccountWarningListCopy = AccountWarningList.FindAll(o => nestingModel.children.Exists(s => o.BUSINESS_TRADE == s.node.BUSINESS_TRADE) && o.GUARANTEERATIO > 0);
                    if (AccountWarningListCopy.Count > 0)
                    {
                        nestingModel.node.GUARANTEERATIO = Math.Round(AccountWarningListCopy.Select(o => o.GUARANTEERATIO.TryParseToDecimal()).Average(), 2);
                        if (AccountWarningListCopy.Exists(o => o.GUARANTEED_PROGRESS > 0))
                        {
                            nestingModel.node.PaymentProgress = Math.Round(AccountWarningListCopy.Where(o => o.GUARANTEED_PROGRESS > 0).Select(o => o.GUARANTEED_PROGRESS.TryParseToDecimal()).Average(), 2);
                        }
                        if (AccountWarningListCopy.Exists(o => o.REVENUE_AMOUNT > 0))
                        {
                            nestingModel.node.ACTUAL_RATIO = Math.Round((AccountWarningListCopy.Sum(o => o.ROYALTY_THEORY) / AccountWarningListCopy.Sum(o => o.REVENUE_AMOUNT)).TryParseToDecimal() * 100, 2);
                        }
                    }
                }
                if (nestingModel.node.REVENUE_AMOUNT != 0 && nestingModel.node.PROFIT_AMOUNT != 0)
                {
                    nestingModel.node.PROFIT_RATE = Math.Round((nestingModel.node.PROFIT_AMOUNT / nestingModel.node.REVENUE_AMOUNT).Value * 100, 2);
                }
                if (nestingModel.node.TICKET_COUNT > 0)
                {
                    nestingModel.node.CA_COST = Math.Round(nestingModel.node.COST_AMOUNT.GetValueOrDefault() / nestingModel.node.TICKET_COUNT.Value, 2);
                }
                // Each node is appended after its whole subtree is built, so siblings keep the
                // order of BusinessTradeList.
                nestingList.Add(nestingModel);
            }
        }
    }
}
