/*
 * Builds bank-account statement statistics for shops, taking rows either from a stored monthly
 * snapshot or from detail rows queried over a date range, and rolls them up into summary nodes. A
 * snapshot is looked up through GetBankAccountAnalysis only when SolidType is true. Without a
 * snapshot, or when that lookup yields null, rows come from GetBankAccountAnalyseDetailList. One
 * method returns a flat list per project and shop name, the other a three-level tree of region
 * type, project and shop name. Both aggregate each group through BindToTreeNodeModel, which copies
 * descriptive fields from the group's first row and sums its money fields.
 * BindDataRowToBankAccountAnalyseModel maps a DataRow onto a detail model.
 */
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Security.Cryptography;
using System.Web.Services;
using System.Web.SessionState;
using HZQR.Common;
using Newtonsoft.Json;
using AlsaRen.Common.Model;
using AlsaRen.Common;
using StackExchange.Redis;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 租金相关处理类
    /// </summary>
    public partial class FinanceHelper
    {


        /// <summary>
        /// 解析银行流水统计明细表(根据门店分组求和)
        /// </summary>
        /// <param name="transaction">database transaction 对象</param>
        /// <param name="startDate">统计月份开始日期</param>
        /// <param name="endDate">统计月份结束时期</param>
        /// <param name="ServerpartIds">项目分组</param>
        /// <param name="ServerpartShopIds">门店分组</param>
        /// <param name="KeyWord">经营户名称</param>
        /// <param name="SolidType">是否强取统计月份数据(true优先取快照数据)</param>
        public static List<BankAccountAnalyseDetailModel> GetBankAccountAnalyseByShopNameSumList(Transaction transaction, DateTime startDate, DateTime endDate, string ServerpartIds, string ServerpartShopIds, string KeyWord, bool SolidType)
        {
            // Stays null until the detail query runs, because a snapshot found below is returned
            // early without it.
            List<BankAccountAnalyseDetailModel> lsAnalyse = null;
            if (SolidType)
            {
                string SolidDate = "";
                // The snapshot is looked up only by endDate's month, formatted as yyyyMM;
                // startDate plays no part here, and the cut-off date written into SolidDate is
                // discarded.
                List<BankAccountAnalyseDetailModel> lsSolidAnalyse = GetBankAccountAnalysis(transaction, endDate.ToString("yyyyMM"), ServerpartIds, ServerpartShopIds, KeyWord, ref SolidDate);
                // A non-null snapshot is returned exactly as stored, without the per-shop-name
                // grouping done below.
                if (lsSolidAnalyse != null)
                    return lsSolidAnalyse;
            }

            lsAnalyse = GetBankAccountAnalyseDetailList(transaction, startDate, endDate, ServerpartIds, ServerpartShopIds, KeyWord);
            List<BankAccountAnalyseDetailModel> lsResult = new List<BankAccountAnalyseDetailModel>();
            // Groups by project id, then by shop name. Two shop ids sharing a name inside one
            // project merge into one result row, while the same name in different projects stays
            // separate.
            foreach (int? serpartId in lsAnalyse.Select(p => p.SERVERPART_ID).Distinct().ToList())
            {
                foreach (string shopName in lsAnalyse.Where(p => p.SERVERPART_ID == serpartId).Select(p => p.SERVERPARTSHOP_NAME).Distinct().ToList())
                {
                    // Every group has at least one row because its keys come from the data itself,
                    // which meets BindToTreeNodeModel's need for a non-empty list.
                    List<BankAccountAnalyseDetailModel> lsRows = lsAnalyse.Where(p => p.SERVERPART_ID == serpartId && p.SERVERPARTSHOP_NAME == shopName).ToList() ;
                    var entity = BindToTreeNodeModel(lsRows, true);
                    // Each row is labelled with endDate's month as yyyy/MM, whatever startDate
                    // was.
                    entity.node.STATISTICS_MONTH = endDate.ToString("yyyy/MM");
                    // The merged row keeps all its shop ids, e.g. rows with ids 11 and 12 give
                    // "11,12".
                    entity.node.SERVERPARTSHOP_ID = string.Join(",", lsRows.Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList());
                    lsResult.Add(entity.node);
                }
            }
            return lsResult;
        }



        /// <summary>
        /// 解析银行流水统计明细表
        /// </summary>
        /// <param name="transaction">database transaction 对象</param>
        /// <param name="startDate">统计月份开始日期</param>
        /// <param name="endDate">统计月份结束时期</param>
        /// <param name="ServerpartIds">项目分组</param>
        /// <param name="ServerpartShopIds">门店分组</param>
        /// <param name="KeyWord">经营户名称</param>
        /// <param name="SolidType">是否强取统计月份数据(true优先取快照数据)</param>
        /// <param name="SolidDate">统计月份数据当月截止日期</param>
        public static List<NestingModel<BankAccountAnalyseDetailModel>> GetBankAccountAnalyseDetailTreeList(Transaction transaction, DateTime startDate, DateTime endDate, string ServerpartIds, string ServerpartShopIds, string KeyWord, bool SolidType, ref string SolidDate)
        {
            // An empty list is returned when neither the snapshot nor the detail query yields
            // rows.
            List<NestingModel<BankAccountAnalyseDetailModel>> lsModel = new List<NestingModel<BankAccountAnalyseDetailModel>>();
            List<BankAccountAnalyseDetailModel> lsAnalyse = null;
            if (SolidType)
            {
                // SolidDate is only written on this path; when SolidType is false the caller's
                // value comes back unchanged.
                lsAnalyse = GetBankAccountAnalysis(transaction, endDate.ToString("yyyyMM"), ServerpartIds, ServerpartShopIds, KeyWord, ref SolidDate);
            }
            if (lsAnalyse == null)
            {
                lsAnalyse = GetBankAccountAnalyseDetailList(transaction, startDate, endDate, ServerpartIds, ServerpartShopIds, KeyWord);
            }
            if (null != lsAnalyse && lsAnalyse.Count() > 0)
            {
                // Distinct keeps first-appearance order, so region and project nodes follow the
                // order of the source rows and are not sorted.
                var lsRegionTypeGroup = lsAnalyse.Select(p => p.SPREGIONTYPE_ID).Distinct().ToList();
                foreach (var regionId in lsRegionTypeGroup)
                {
                    var lsSplitRegion = lsAnalyse.Where(p => p.SPREGIONTYPE_ID == regionId).ToList();
                    var entityRegion = BindToTreeNodeModel(lsSplitRegion);
                    // A region node keeps its region id, name and the summed amounts, but clears
                    // fields that only describe a single project, shop or merchant, and clears the
                    // tax settings.
                    entityRegion.node.SERVERPARTSHOP_ID = null;
                    entityRegion.node.SERVERPARTSHOP_NAME=null;
                    entityRegion.node.SERVERPARTSHOP_CODE = null;
                    entityRegion.node.SERVERPART_CODE = null;
                    entityRegion.node.SERVERPART_NAME = null;
                    entityRegion.node.MERCHANTS_ID = null;
                    entityRegion.node.MERCHANTS_CODE = null;
                    entityRegion.node.BUSINESS_UNIT = null;
                    entityRegion.node.RESPONSIBLEDEP_CODE = null;
                    entityRegion.node.Property_Tax = null;
                    entityRegion.node.Stay_Tax = null;
                    entityRegion.node.Tax_Rate = null;
                    entityRegion.node.FeeStatusList = null;
                    entityRegion.children = new List<NestingModel<BankAccountAnalyseDetailModel>>();

                    var lsProjectGroup = lsSplitRegion.Select(p => p.SERVERPART_ID).Distinct().ToList();
                    foreach (var serpartId in lsProjectGroup)
                    {
                        var lsSplitPart = lsSplitRegion.Where(p => p.SERVERPART_ID == serpartId).ToList();
                        // A project node keeps the project code, name and RESPONSIBLEDEP_CODE, but
                        // clears shop, merchant and tax fields taken from its first row.
                        var entityPart = BindToTreeNodeModel(lsSplitPart);
                        entityPart.node.SERVERPARTSHOP_ID = null;
                        entityPart.node.SERVERPARTSHOP_NAME = null;
                        entityPart.node.SERVERPARTSHOP_CODE = null;
                        entityPart.node.MERCHANTS_ID = null;
                        entityPart.node.MERCHANTS_CODE = null;
                        entityPart.node.BUSINESS_UNIT = null;
                        entityPart.node.Property_Tax = null;
                        entityPart.node.Stay_Tax = null;
                        entityPart.node.Tax_Rate = null;
                        entityPart.node.FeeStatusList = null;
                        entityPart.children = new List<NestingModel<BankAccountAnalyseDetailModel>>();

                        // Only shop names are sorted; with the default string comparer a null name
                        // sorts first.
                        var lsShopGroup = lsSplitPart.Select(p => p.SERVERPARTSHOP_NAME).Distinct().OrderBy(p=>p).ToList();
                        foreach (var shopName in lsShopGroup)
                        {
                            var lsSplitShop = lsSplitPart.Where(p => p.SERVERPARTSHOP_NAME == shopName).ToList();
                            // Passing true merges the fee statuses of every row under this shop
                            // name into the node.
                            var entityShop = BindToTreeNodeModel(lsSplitShop, true);

                            //处理月账户收入（含税）及月账户收入（不含税）
                            entityShop.node.BankAccount_Income = lsSplitShop.Sum(p => p.BankAccount_Income);
                            // Replaces the summed no-tax income with a split from the shop's rate.
                            // Income 10600 at Tax_Rate 6 gives 10600 / 1.06 = 10000.00, and the
                            // tax amount below is 600.00. A null rate counts as 0, so the no-tax
                            // income equals the income. Summing nullable decimals always yields a
                            // value, 0 when all are null, so .Value has one.
                            entityShop.node.BankAccount_NoTaxIncome = Math.Round(entityShop.node.BankAccount_Income.Value / (1 + entityShop.node.Tax_Rate.GetValueOrDefault() / 100), 2);
                            entityShop.node.BankAccount_IncomeTaxAmount = entityShop.node.BankAccount_Income - entityShop.node.BankAccount_NoTaxIncome;

                            // As in the flat list, a shop node stands for every shop id sharing
                            // its name, joined with commas.
                            entityShop.node.SERVERPARTSHOP_ID = string.Join(",", lsSplitShop.Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList());
                            // Leaves carry null children rather than an empty list, so tree
                            // consumers must check for null.
                            entityShop.children = null;
                            entityPart.children.Add(entityShop);
                        }

                        entityRegion.children.Add(entityPart);
                    }
                    lsModel.Add(entityRegion);
                }
            }
            return lsModel;
        }


        /// <summary>
        /// 银行流水统计明细数据1转N
        /// </summary>
        /// <param name="list">统计数据集</param>
        /// <param name="isLastNode">是否末级节点</param>
        public static NestingModel<BankAccountAnalyseDetailModel> BindToTreeNodeModel(List<BankAccountAnalyseDetailModel> list,bool isLastNode=false)
        {
            // Fee-status values equal to lcb are not copied during the merge below, so they never
            // overwrite another row's value.
            int lcb = 1;
            var entity = new NestingModel<BankAccountAnalyseDetailModel>();
            entity.node = new BankAccountAnalyseDetailModel();
            entity.children = new List<NestingModel<BankAccountAnalyseDetailModel>>();
            // Precondition: the list must hold at least one row, since FirstOrDefault on an empty
            // list gives null and this access then throws. All descriptive fields come from the
            // first row only, so differing values in later rows are dropped.
            entity.node.SPREGIONTYPE_ID = list.FirstOrDefault().SPREGIONTYPE_ID;
            entity.node.SPREGIONTYPE_NAME = list.FirstOrDefault().SPREGIONTYPE_NAME;
            entity.node.SERVERPART_ID = list.FirstOrDefault().SERVERPART_ID;
            entity.node.SERVERPART_CODE = list.FirstOrDefault().SERVERPART_CODE;
            entity.node.SERVERPART_NAME = list.FirstOrDefault().SERVERPART_NAME;
            entity.node.SERVERPARTSHOP_ID = list.FirstOrDefault().SERVERPARTSHOP_ID;
            entity.node.SERVERPARTSHOP_CODE = list.FirstOrDefault().SERVERPARTSHOP_CODE;
            entity.node.SERVERPARTSHOP_NAME = list.FirstOrDefault().SERVERPARTSHOP_NAME;
            entity.node.MERCHANTS_ID = list.FirstOrDefault().MERCHANTS_ID;
            entity.node.MERCHANTS_CODE = list.FirstOrDefault().MERCHANTS_CODE;
            entity.node.BUSINESS_UNIT = list.FirstOrDefault().BUSINESS_UNIT;
            entity.node.RESPONSIBLEDEP_CODE = list.FirstOrDefault().RESPONSIBLEDEP_CODE;
            entity.node.STAYTAX_CODE = list.FirstOrDefault().STAYTAX_CODE;
            entity.node.PROPERTYTAX_CODE = list.FirstOrDefault().PROPERTYTAX_CODE;
            entity.node.Tax_Rate = list.FirstOrDefault().Tax_Rate;
            entity.node.Stay_Tax = list.FirstOrDefault().Stay_Tax;
            entity.node.Property_Tax = list.FirstOrDefault().Property_Tax;
            entity.node.Property_TaxFee = list.FirstOrDefault().Property_TaxFee;
            entity.node.RoyaltyProject_Price = list.FirstOrDefault().RoyaltyProject_Price;
            entity.node.Remarks = list.FirstOrDefault().Remarks;
            entity.node.LevelType = list.FirstOrDefault().LevelType;
            // Nullable sums ignore null entries, so a group whose values are all null totals 0.
            entity.node.BankAccount_Amount = list.Sum(p => p.BankAccount_Amount);
            entity.node.Receivable_Amount = list.Sum(p => p.Receivable_Amount);
            entity.node.Water_Fee = list.Sum(p => p.Water_Fee);
            entity.node.Electric_Fee = list.Sum(p => p.Electric_Fee);
            entity.node.Stay_Fee = list.Sum(p => p.Stay_Fee);
            entity.node.Stay_NoTaxFee = list.Sum(p => p.Stay_NoTaxFee);
            // Tax amounts are derived from the summed totals rather than summed per row, which
            // keeps each of them equal to total minus no-tax total.
            entity.node.Stay_TaxAmount = entity.node.Stay_Fee - entity.node.Stay_NoTaxFee;
            entity.node.Property_Fee = list.Sum(p => p.Property_Fee);
            entity.node.Property_NoTaxFee = list.Sum(p => p.Property_NoTaxFee);
            entity.node.Property_TaxAmount = entity.node.Property_Fee - entity.node.Property_NoTaxFee;
            entity.node.BankAccount_Income = list.Sum(p => p.BankAccount_Income);
            entity.node.BankAccount_NoTaxIncome = list.Sum(p => p.BankAccount_NoTaxIncome);
            entity.node.BankAccount_IncomeTaxAmount = entity.node.BankAccount_Income - entity.node.BankAccount_NoTaxIncome;

            if (isLastNode)
            {
                // The template is the first row with a non-empty status list. It is that row's own
                // list object, so merged values are written into that row's list as well.
                var feeStatus = list.FirstOrDefault(p => p.FeeStatusList != null && p.FeeStatusList.Count() > 0);
                if (feeStatus != null)
                {
                    var lsFeeStatus = feeStatus.FeeStatusList;
                    foreach (var fee in list)
                    {
                        if (fee.FeeStatusList != null && fee.FeeStatusList.Count() > 0)
                        {
                            foreach (var s in fee.FeeStatusList)
                            {
                                // Later rows overwrite earlier ones key by key. Rows A {k1:1,
                                // k2:2} and B {k1:3, k2:1} merge to {k1:3, k2:2}, because values
                                // equal to lcb are skipped.
                                if (s.value != null && s.value != lcb)
                                {
                                    var currolintem = lsFeeStatus.FirstOrDefault(p => p.key == s.key);
                                    currolintem.value = s.value;
                                }
                            }
                        }
                    }
                    // When no row has statuses, the node's FeeStatusList is left as the new model
                    // sets it.
                    entity.node.FeeStatusList = lsFeeStatus;
                }
            }
            return entity;
        }

        /// <summary>
        /// dataRow绑定对象
        /// </summary>
        public static void BindDataRowToBankAccountAnalyseModel(DataRow dr, BankAccountAnalyseDetailModel detailModel)
        {
            // Each column is copied only when its text is non-empty. DBNull converts to "", so
            // null cells leave the model's existing value. The DataRow indexer throws when a
            // column is absent, so every column named here must exist in the row's table.
            if (dr["SPREGIONTYPE_INDEX"].ToString() != "")
            {
                // Numeric columns go through TryParseToInt with 0 as the fallback argument.
                detailModel.SPREGIONTYPE_INDEX = TypeParseExtenions.TryParseToInt(dr["SPREGIONTYPE_INDEX"], 0);
            }
            if (dr["SPREGIONTYPE_ID"].ToString() != "")
            {
                detailModel.SPREGIONTYPE_ID = TypeParseExtenions.TryParseToInt(dr["SPREGIONTYPE_ID"], 0);
            }
            if (dr["SPREGIONTYPE_NAME"].ToString() != "")
            {
                detailModel.SPREGIONTYPE_NAME = dr["SPREGIONTYPE_NAME"].ToString();
            }
            if (dr["SERVERPART_INDEX"].ToString() != "")
            {
                detailModel.SERVERPART_INDEX = TypeParseExtenions.TryParseToInt(dr["SERVERPART_INDEX"], 0);
            }
            if (dr["SERVERPART_ID"].ToString() != "")
            {
                detailModel.SERVERPART_ID = TypeParseExtenions.TryParseToInt(dr["SERVERPART_ID"], 0);
            }
            if (dr["SERVERPART_CODE"].ToString() != "")
            {
                detailModel.SERVERPART_CODE = dr["SERVERPART_CODE"].ToString();
            }
            if (dr["SERVERPART_NAME"].ToString() != "")
            {
                detailModel.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
            }
            // The shop id is kept as a string, which lets the grouping methods store comma-joined
            // id lists in the same field.
            if (dr["SERVERPARTSHOP_ID"].ToString() != "")
            {
                detailModel.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString();
            }
            if (dr["SERVERPARTSHOP_CODE"].ToString() != "")
            {
                detailModel.SERVERPARTSHOP_CODE = dr["SERVERPARTSHOP_CODE"].ToString();
            }
            if (dr["SHOPSHORTNAME"].ToString() != "")
            {
                // The short name fills SERVERPARTSHOP_NAME, the field that both grouping methods
                // use as their shop key.
                detailModel.SERVERPARTSHOP_NAME = dr["SHOPSHORTNAME"].ToString();
            }
            if (dr["BUSINESS_UNIT"].ToString() != "")
            {
                detailModel.BUSINESS_UNIT = dr["BUSINESS_UNIT"].ToString();
            }
            if (dr["ROYALTY_PRICE"].ToString() != "")
            {
                // The royalty price fills both the amount and the income. Income is what the tree
                // method later splits into no-tax and tax parts.
                detailModel.BankAccount_Amount = TypeParseExtenions.TryParseToDecimal(dr["ROYALTY_PRICE"], 0);//月账户收入(含税)
                detailModel.BankAccount_Income = detailModel.BankAccount_Amount;
            }
        }
    }
}
