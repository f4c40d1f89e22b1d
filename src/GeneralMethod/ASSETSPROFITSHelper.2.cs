/*
 * Builds a four-level tree of asset profit figures for the server parts and date range in the
 * search model: region, then server part, then position (PROPERTYASSETS_REGION), then asset or
 * shop leaves. Enabled property assets, profit rows, server parts and shops are each loaded once
 * up front. Profit rows are then grouped in memory, and BindToTreeNodeModel computes each node's
 * figures from the rows it is given plus a level number from 1 to 4. Server parts with no profit
 * rows take revenue and flow totals from GetReveueFlowList, and shops with asset id 0 take tenant
 * data from the BUSINESSPROJECTHelper table. The caller's search model is modified: paging and
 * state are overwritten, and an asset code filter may be swapped for an id filter.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// Returns region nodes in the order of the sorted server part list. Each region holds
        /// server part nodes, and each of those holds either no children (revenue-flow case) or
        /// position nodes with leaf children. When ShowWholePower is not true, a leaf whose shop
        /// name matches tobusinessRateList has its loss amount taken out of all its ancestors.
        /// </summary>
        public static List<NestingModel<ASSETSPROFITSExtendModel>> GetASSETSPROFITSTreeList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<ASSETSPROFITSExtendModel> searchModel)
        {
            List<NestingModel<ASSETSPROFITSExtendModel>> treeNode = new List<NestingModel<ASSETSPROFITSExtendModel>>();
            // Both dates and SERVERPART_IDS are required; if any is absent, an empty list is
            // returned and no query runs.
            if (searchModel == null || searchModel.SearchParameter == null || !searchModel.SearchParameter.End_DATE.HasValue || !searchModel.SearchParameter.Start_DATE.HasValue || string.IsNullOrEmpty(searchModel.SearchParameter.SERVERPART_IDS))
            {
                return treeNode;
            }
            int totalCount = 0;
            // Paging is forced to one page of 999999 rows on the caller's model so the tree gets
            // every row; the later GetASSETSPROFITSList call sees these values.
            searchModel.PageIndex = 1;
            searchModel.PageSize = 999999;
            // Only an explicit true counts here; null and false both lead to the loss deductions
            // further down.
            bool isAlloverPower = searchModel.ShowWholePower == true;
            // totalCount is passed by ref to each list query in this method and is not read
            // afterwards.
            List<PROPERTYASSETSExtendModel> propertyAssetsList = PROPERTYASSETSHelper.GetPROPERTYASSETSList(transaction, ref totalCount, new SearchModel<PROPERTYASSETSModel>
            {
                SearchParameter = new PROPERTYASSETSModel
                {
                    SERVERPART_IDS = searchModel.SearchParameter.SERVERPART_IDS,
                    PROPERTYASSETS_CODE = searchModel.SearchParameter.PROPERTYASSETS_CODE,
                    PROPERTYASSETS_STATE = 1,// 已启用
                },
                PageIndex = 1,//不分页
                PageSize = 999999,
            });
            // Assets are split by type: values below 100 feed the area totals and position labels,
            // type 1000 supplies the leaf assets, and all other types are ignored.
            List<PROPERTYASSETSExtendModel> propertyAssetsList_Park = propertyAssetsList.Where(p => p.PROPERTYASSETS_TYPE < 100).ToList();
            List<PROPERTYASSETSExtendModel> propertyAssetsList_Shop = propertyAssetsList.Where(p => p.PROPERTYASSETS_TYPE == 1000).ToList();
            // When an asset code is given, the profit query is filtered by the ids of the matching
            // type-1000 assets instead of by code; if none match, PROPERTYASSETS_IDS becomes an
            // empty string.
            if (!string.IsNullOrEmpty(searchModel.SearchParameter.PROPERTYASSETS_CODE))
            {
                searchModel.SearchParameter.PROPERTYASSETS_CODE = null;
                searchModel.SearchParameter.PROPERTYASSETS_IDS = string.Join(",", propertyAssetsList_Shop.Select(p => p.PROPERTYASSETS_ID));
            }
            // Set on the caller's model, so the value persists after this call returns.
            searchModel.SearchParameter.ASSETSPROFITS_STATE = (short)1;//保证是未删除
            List<ASSETSPROFITSExtendModel> assetsProfitsList = GetASSETSPROFITSList(transaction, ref totalCount, searchModel, false);
            // HOLIDAY_TYPE wins when set; otherwise a single id in HOLIDAY_TYPE_IDS is used.
            // Example: "3," trims to "3" and gives 3; "2,3" holds two ids and leaves holidayType
            // null; "x" fails to parse and gives 0.
            short? holidayType = searchModel.SearchParameter.HOLIDAY_TYPE;
            if (!string.IsNullOrEmpty(searchModel.SearchParameter.HOLIDAY_TYPE_IDS) && holidayType == null)
            {
                string[] holidayTypeIds = searchModel.SearchParameter.HOLIDAY_TYPE_IDS.TrimEnd(',').Split(',');
                if (holidayTypeIds.Length == 1)
                {
                    short tempParseType = 0;
                    short.TryParse(holidayTypeIds[0], out tempParseType);
                    holidayType = tempParseType;
                }
            }
            // This order (region index, server part id, asset code) fixes the order of leaves
            // under each position node.
            propertyAssetsList_Shop = propertyAssetsList_Shop.OrderBy(p => p.SPREGIONTYPE_INDEX).ThenBy(p => p.SERVERPART_ID).ThenBy(p => p.PROPERTYASSETS_CODE).ToList();
            // Stays empty unless some requested server part has no profit rows.
            List<ASSETSPROFITSExtendModel> revenueFlowList = new List<ASSETSPROFITSExtendModel>();
            var serpartList = ServerpartHelper.GetSERVERPARTList(transaction, ref totalCount, new SearchModel<SERVERPARTModel>
            {
                SearchParameter = new SERVERPARTModel
                {
                    SERVERPART_IDS = searchModel.SearchParameter.SERVERPART_IDS
                },
                PageIndex = 1,//不分页
                PageSize = 999999,
            });
            var shopList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, ref totalCount, new SearchModel<SERVERPARTSHOPModel>
            {
                SearchParameter = new SERVERPARTSHOPModel
                {
                    SERVERPART_IDS = searchModel.SearchParameter.SERVERPART_IDS
                },
                PageIndex = 1,//不分页
                PageSize = 999999,
            });
            if (string.IsNullOrEmpty(searchModel.SearchParameter.PROPERTYASSETS_CODE))
            {
                if (!string.IsNullOrEmpty(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    //先查看是否有无车场
                    var tempServerpartIdList = assetsProfitsList.Select(p => p.SERVERPART_ID).Distinct().ToList();
                    // Collects server parts from the requested list that have no profit row at
                    // all; only these get revenue flow figures for the date range.
                    var tempIds = serpartList.Where(p => !tempServerpartIdList.Contains(p.SERVERPART_ID)).Select(p => p.SERVERPART_ID);
                    if (tempIds != null && tempIds.Count() > 0)
                    {
                        revenueFlowList = GetReveueFlowList(transaction, string.Join(",", tempIds), searchModel.SearchParameter.Start_DATE, searchModel.SearchParameter.End_DATE);
                    }
                }
            }
            // Tenant rows are fetched only for the shop ids of profit rows with asset id 0. For
            // those leaves, the tenant fields are replaced from this table further down.
            DataTable dt = BUSINESSPROJECTHelper.GetProjectServerpart(transaction, "", "", string.Join(",", assetsProfitsList.Where(o => o.PROPERTYASSETS_ID == 0).Select(o => o.SERVERPARTSHOP_ID).Distinct()), 1);
            // A leaf whose joined shop name contains any name in this list triggers the loss
            // deduction when ShowWholePower is not true.
            List<string> tobusinessRateList = new List<string>() { "肯德基" };
            // Midnight of yesterday; used to choose which tenant contract of a shop with asset id
            // 0 is treated as current.
            var curDate = DateTime.Now.AddDays(-1).Date;
            // This sort decides the region order of the output, because regions are taken by first
            // appearance through Distinct.
            serpartList = serpartList.OrderBy(p => p.SPREGIONTYPE_INDEX).ThenBy(p => p.REGIONTYPE_ID).ThenBy(p => p.SERVERPART_ID).ThenBy(p => p.SERVERPART_CODE).ToList();
            foreach (var regionId in serpartList.Select(p => p.SPREGIONTYPE_ID).Distinct().ToList())
            {
                var serpartSubList1 = serpartList.Where(p => p.SPREGIONTYPE_ID == regionId).ToList();
                // Never null, because regionId was taken from this same list.
                var regionName = serpartSubList1.FirstOrDefault().SPREGIONTYPE_NAME;
                var assetsProfitsSubList1 = assetsProfitsList.Where(p => p.SPREGIONTYPE_ID == regionId).ToList();
                // Level 1 node built from every profit row of the region; its flow days figure is
                // then cleared.
                var regionTreeNodeModel = BindToTreeNodeModel(assetsProfitsSubList1, holidayType, 1);
                regionTreeNodeModel.node.SPREGIONTYPE_ID = regionId;
                regionTreeNodeModel.node.SPREGIONTYPE_NAME = regionName;
                regionTreeNodeModel.node.SERVERPART_FLOWDAYS = null;
                var serverpartIdList = serpartSubList1.Select(p => p.SERVERPART_ID).ToList();
                // The area is the sum of PROPERTYASSETS_AREA of type-below-100 assets in the
                // region's server parts, with null counted as 0, rounded to 2 places. Example:
                // 120.5, null and 30.25 give 150.75.
                if (propertyAssetsList_Park.Count > 0 && serverpartIdList != null && serverpartIdList.Count > 0)
                {
                    regionTreeNodeModel.node.TOTAL_AREA = RealEstate_Extend.Round((propertyAssetsList_Park.Where(p => serverpartIdList.Contains(p.SERVERPART_ID)))?.Sum(p => p.PROPERTYASSETS_AREA ?? 0) ?? 0d, 2);
                }
                // Loops over the whole sorted server part list. Each server part's rows are picked
                // from the current region's rows, so a server part with none of them takes the
                // no-rows branch.
                foreach (var serpartObj in serpartList)
                {
                    var assetsProfitsSubList2 = assetsProfitsSubList1.Where(p => p.SERVERPART_ID == serpartObj.SERVERPART_ID).ToList();
                    var serpartTreeNodeModel = BindToTreeNodeModel(assetsProfitsSubList2, holidayType, 2);
                    serpartTreeNodeModel.node.SPREGIONTYPE_NAME = regionName;
                    serpartTreeNodeModel.node.SERVERPART_CODE = serpartObj.SERVERPART_CODE;
                    serpartTreeNodeModel.node.SERVERPART_NAME = serpartObj.SERVERPART_NAME;
                    if (propertyAssetsList_Park.Count > 0)
                    {
                        serpartTreeNodeModel.node.TOTAL_AREA = RealEstate_Extend.Round((propertyAssetsList_Park.Where(p => p.SERVERPART_ID == serpartObj.SERVERPART_ID))?.Sum(p => p.PROPERTYASSETS_AREA ?? 0) ?? 0d, 2);
                    }
                    //控制是否有商铺相关信息
                    if (assetsProfitsSubList2 == null || assetsProfitsSubList2.Count == 0)
                    {
                        //没有商铺相关信息，检查是否有营业额归类为该车场信息
                        if (revenueFlowList != null && revenueFlowList.Count > 0)
                        {
                            var revenueFlowSubList1 = revenueFlowList.Where(p => p.SERVERPART_ID == serpartObj.SERVERPART_ID).ToList();
                            if (revenueFlowSubList1 != null && revenueFlowSubList1.Count > 0)
                            {
                                serpartTreeNodeModel.node.REVENUE_AMOUNT = revenueFlowSubList1.Sum(p => p.REVENUE_AMOUNT);
                                serpartTreeNodeModel.node.SERVERPART_FLOW = revenueFlowSubList1.Sum(p => p.SERVERPART_FLOW);
                                // Each statistics date is counted once: rows are grouped by date,
                                // the largest flow days value per date is kept, and those are
                                // summed. Example: two rows on one date with 1 each, plus one row
                                // on another date with 1, give 2, not 3.
                                serpartTreeNodeModel.node.SERVERPART_FLOWDAYS = revenueFlowSubList1.GroupBy(t => new { t.STATISTICS_DATE }).Select(g => new { g.Key.STATISTICS_DATE, SERVERPART_FLOWDAYS = g.Max(t => t.SERVERPART_FLOWDAYS) }).Sum(p => p.SERVERPART_FLOWDAYS);
                            }
                        }
                        regionTreeNodeModel.children.Add(serpartTreeNodeModel);
                    }
                    else
                    {
                        // Positions are visited in ascending PROPERTYASSETS_REGION order, so
                        // position children appear in that order.
                        var positionType = assetsProfitsSubList2.Select(p => p.PROPERTYASSETS_REGION).Distinct().OrderBy(p => p);//分位类型）1---首层  2---二层   3---地下  4---地铺
                        foreach (var positionId in positionType.ToList())
                        {
                            var assetsProfitsSubList3 = assetsProfitsSubList2.Where(p => p.PROPERTYASSETS_REGION == positionId).ToList();
                            if (assetsProfitsSubList3 == null || assetsProfitsSubList3.Count == 0)
                            {
                                continue;
                            }
                            // Level 3 node for one position within one server part.
                            var positionTreeNodeModel = BindToTreeNodeModel(assetsProfitsSubList3, holidayType, 3);
                            positionTreeNodeModel.node.SPREGIONTYPE_NAME = regionName;
                            if (propertyAssetsList_Park.Count > 0)
                            {
                                // Position label, area and asset fields come from type-below-100
                                // assets in the same server part and position. The first such
                                // asset supplies id, code and type, and the name joins the
                                // dictionary names of the position and that asset type.
                                var tempPropertyAssetsList = propertyAssetsList_Park.Where(p => p.SERVERPART_ID == serpartObj.SERVERPART_ID && p.PROPERTYASSETS_REGION == positionId).ToList();
                                if (tempPropertyAssetsList.Count > 0)
                                {
                                    var firstPropertyAsset = tempPropertyAssetsList.FirstOrDefault();
                                    positionTreeNodeModel.node.PROPERTYASSETS_ID = firstPropertyAsset.PROPERTYASSETS_ID;
                                    positionTreeNodeModel.node.PROPERTYASSETS_CODE = firstPropertyAsset.PROPERTYASSETS_CODE;
                                    positionTreeNodeModel.node.PROPERTYASSETS_TYPE = firstPropertyAsset.PROPERTYASSETS_TYPE;
                                    positionTreeNodeModel.node.TOTAL_AREA = RealEstate_Extend.Round(tempPropertyAssetsList.Sum(p => p.PROPERTYASSETS_AREA ?? 0), 2);
                                    positionTreeNodeModel.node.SERVERPARTSHOP_NAME = DictionaryHelper.GetFieldEnumName("SHOPREGION", positionId.ToString() ?? "", transaction, ',') + DictionaryHelper.GetFieldEnumName("PROPERTYASSETS_TYPE", firstPropertyAsset.PROPERTYASSETS_TYPE.ToString() ?? "", transaction, ',');
                                }
                            }
                            // Leaf candidates are the type-1000 assets of this server part and
                            // position, kept in the order sorted earlier.
                            var tempPropertyAssetsList1 = propertyAssetsList_Shop.Where(p => p.SERVERPART_ID == serpartObj.SERVERPART_ID && p.PROPERTYASSETS_REGION == positionId).ToList();
                            //非定义商铺资产信息
                            if (assetsProfitsSubList3.Count(p => p.PROPERTYASSETS_ID == 0) > 0)
                            {
                                // A placeholder asset with id 0 collects every profit row that has
                                // asset id 0, so those rows still get leaves; its code and area of
                                // 1 are fixed values.
                                tempPropertyAssetsList1.Add(new PROPERTYASSETSExtendModel { PROPERTYASSETS_ID = 0, PROPERTYASSETS_CODE = $@"QT-9999", PROPERTYASSETS_AREA = 1, PROPERTYASSETS_DESC = "未归类资产" });
                            }
                            foreach (var assets in tempPropertyAssetsList1)
                            {
                                // Profit rows link to an asset through PROPERTYASSETS_ID. Their
                                // distinct shop id strings decide whether the asset gets
                                // figure-bearing leaves or a plain leaf.
                                var shopIds = assetsProfitsSubList3.Where(p => p.PROPERTYASSETS_ID == assets.PROPERTYASSETS_ID).Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList();
                                if (shopIds.Count(p => !string.IsNullOrEmpty(p)) > 0)
                                {
                                    // Rows with asset id 0 get one leaf per distinct shop id
                                    // string, each built from the rows holding exactly that
                                    // string.
                                    if (assets.PROPERTYASSETS_ID == 0)
                                    {
                                        foreach (var shopId in shopIds)
                                        {
                                            if (string.IsNullOrEmpty(shopId))
                                            {
                                                continue;
                                            }
                                            // A shop id string may hold several ids separated by
                                            // commas; every shop whose id is among them is named
                                            // on the leaf.
                                            var shopList2 = shopList.FindAll(p => shopId.Split(',').Contains(p.SERVERPARTSHOP_ID.ToString() ?? ""));
                                            var assetsProfitsSubList4 = assetsProfitsSubList3.Where(p => p.SERVERPARTSHOP_ID == shopId).ToList();
                                            // The placeholder asset leaves most leaf fields empty;
                                            // the tenant fields are overwritten below when the
                                            // tenant table has a match.
                                            var leafNodeModel = BindToTreeNodeModel(assetsProfitsSubList4, holidayType, 4);
                                            leafNodeModel.node.PROPERTYASSETS_CODE = assets.PROPERTYASSETS_CODE;
                                            leafNodeModel.node.BUSINESSPROJECT_ID = assets.BUSINESSPROJECT_ID;
                                            leafNodeModel.node.BUSINESSPROJECT_NAME = assets.BUSINESSPROJECT_NAME;
                                            leafNodeModel.node.PROJECT_STARTDATE = TypeParseExtenions.TryParseToString(assets.PROJECT_STARTDATE).Split(' ')[0];
                                            leafNodeModel.node.PROJECT_ENDDATE = TypeParseExtenions.TryParseToString(assets.PROJECT_ENDDATE).Split(' ')[0];
                                            if (shopList2 != null && shopList2.Count > 0)
                                            {
                                                // The suffix marks the leaf as a shop not matched to
                                                // an asset.
                                                leafNodeModel.node.SERVERPARTSHOP_NAME = string.Join(",", shopList2.Select(o => o.SHOPSHORTNAME).Distinct()) + "【未匹配资产】";

                                                // The leaf's loss amount is subtracted from the
                                                // position, server part and region nodes, each
                                                // rounded to 2 places, and the leaf's own amount is
                                                // set to 0. Example: position 500.25 and leaf 120.10
                                                // give position 380.15. A null ancestor amount
                                                // becomes 0.
                                                if (!isAlloverPower && !string.IsNullOrEmpty(leafNodeModel.node.SERVERPARTSHOP_NAME) && tobusinessRateList.FindIndex(p => leafNodeModel.node.SERVERPARTSHOP_NAME.Contains(p)) >= 0)
                                                {
                                                    var fee = leafNodeModel.node.LOSS_AMOUNT ?? 0;
                                                    positionTreeNodeModel.node.LOSS_AMOUNT = RealEstate_Extend.Round((positionTreeNodeModel.node.LOSS_AMOUNT - fee) ?? 0, 2);
                                                    serpartTreeNodeModel.node.LOSS_AMOUNT = RealEstate_Extend.Round((serpartTreeNodeModel.node.LOSS_AMOUNT - fee) ?? 0, 2);
                                                    regionTreeNodeModel.node.LOSS_AMOUNT = RealEstate_Extend.Round((regionTreeNodeModel.node.LOSS_AMOUNT - fee) ?? 0, 2);
                                                    leafNodeModel.node.LOSS_AMOUNT = 0;
                                                }

                                                //获取最新企业数据
                                                if (dt.Rows.Count > 0)
                                                {
                                                    // A tenant row matches when this shop id string
                                                    // equals one of the comma-separated ids in the row's
                                                    // SERVERPARTSHOP_ID. Rows are ordered by start date,
                                                    // latest first, and are only looked up when at least
                                                    // one shop was found above.
                                                    var dtSubList = dt.AsEnumerable().Where(p => p["SERVERPARTSHOP_ID"].ToString().Split(',').Contains(shopId.ToString())).OrderByDescending(p => p["PROJECT_STARTDATE"]).ToList();
                                                    if (dtSubList.Count > 0)
                                                    {
                                                        // The bounds are strict, so a contract that starts
                                                        // or ends exactly on curDate does not count as
                                                        // current here.
                                                        var tempRow = dtSubList.Where(p => TypeParseExtenions.TryParseToDateTime(p["PROJECT_STARTDATE"]) < curDate && TypeParseExtenions.TryParseToDateTime(p["PROJECT_ENDDATE"]) > curDate).FirstOrDefault();//如果含有当前日期的时间就取该出租企业
                                                        if (tempRow == null)
                                                        {
                                                            // Next choice is the first contract starting on or
                                                            // after curDate, which in this descending order is
                                                            // the one starting latest. Failing that, the
                                                            // latest-starting contract overall is used.
                                                            tempRow = dtSubList.Where(p => TypeParseExtenions.TryParseToDateTime(p["PROJECT_STARTDATE"]) >= curDate).FirstOrDefault();
                                                        }
                                                        if (tempRow == null)
                                                        {
                                                            tempRow = dtSubList.FirstOrDefault();
                                                        }
                                                        if (tempRow != null)
                                                        {
                                                            leafNodeModel.node.BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(tempRow["BUSINESSPROJECT_ID"]); //租客Id（企业Id)
                                                            leafNodeModel.node.BUSINESSPROJECT_NAME = tempRow["BUSINESSPROJECT_NAME"].ToString(); //租户名称
                                                            // Only the date part before the first space is kept.
                                                            leafNodeModel.node.PROJECT_STARTDATE = tempRow["PROJECT_STARTDATE"].ToString().Split(' ')[0];
                                                            leafNodeModel.node.PROJECT_ENDDATE = tempRow["PROJECT_ENDDATE"].ToString().Split(' ')[0];
                                                        }
                                                    }
                                                }
                                            }
                                            // The leaf is added even when no shop matched; it then
                                            // carries only the placeholder's code and figures.
                                            positionTreeNodeModel.children.Add(leafNodeModel);
                                        }
                                    }
                                    else
                                    {
                                        // A linked asset gets one leaf holding all its profit
                                        // rows, but only when the asset itself lists shop ids;
                                        // otherwise no leaf is added for it.
                                        NestingModel<ASSETSPROFITSExtendModel> leafNodeModel;
                                        if (!string.IsNullOrWhiteSpace(assets.SERVERPARTSHOP_ID))
                                        {
                                            // Same comma-split match as for rows with asset id 0,
                                            // but using the asset's own SERVERPARTSHOP_ID instead
                                            // of the rows' values.
                                            var shopList1 = shopList.FindAll(p => assets.SERVERPARTSHOP_ID.Split(',').Contains(p.SERVERPARTSHOP_ID.ToString() ?? ""));
                                            var assetsProfitsSubList4 = assetsProfitsSubList3.Where(p => p.PROPERTYASSETS_ID == assets.PROPERTYASSETS_ID).ToList();
                                            leafNodeModel = BindToTreeNodeModel(assetsProfitsSubList4, holidayType, 4);
                                            leafNodeModel.node.PROPERTYASSETS_CODE = assets.PROPERTYASSETS_CODE;
                                            leafNodeModel.node.BUSINESSPROJECT_ID = assets.BUSINESSPROJECT_ID;
                                            leafNodeModel.node.BUSINESSPROJECT_NAME = assets.BUSINESSPROJECT_NAME;
                                            leafNodeModel.node.PROJECT_STARTDATE = TypeParseExtenions.TryParseToString(assets.PROJECT_STARTDATE).Split(' ')[0];
                                            leafNodeModel.node.PROJECT_ENDDATE = TypeParseExtenions.TryParseToString(assets.PROJECT_ENDDATE).Split(' ')[0];
                                            if (shopList1 != null && shopList1.Count > 0)
                                            {
                                                leafNodeModel.node.SERVERPARTSHOP_NAME = string.Join(",", shopList1.Select(o => o.SHOPSHORTNAME).Distinct());
                                                // Same deduction as for leaves with asset id 0:
                                                // every ancestor loses this leaf's loss amount and
                                                // the leaf shows 0.
                                                if (!isAlloverPower && !string.IsNullOrEmpty(leafNodeModel.node.SERVERPARTSHOP_NAME) && tobusinessRateList.FindIndex(p => leafNodeModel.node.SERVERPARTSHOP_NAME.Contains(p)) >= 0)
                                                {
                                                    var fee = leafNodeModel.node.LOSS_AMOUNT ?? 0;
                                                    positionTreeNodeModel.node.LOSS_AMOUNT = RealEstate_Extend.Round((positionTreeNodeModel.node.LOSS_AMOUNT - fee) ?? 0, 2);
                                                    serpartTreeNodeModel.node.LOSS_AMOUNT = RealEstate_Extend.Round((serpartTreeNodeModel.node.LOSS_AMOUNT - fee) ?? 0, 2);
                                                    regionTreeNodeModel.node.LOSS_AMOUNT = RealEstate_Extend.Round((regionTreeNodeModel.node.LOSS_AMOUNT - fee) ?? 0, 2);
                                                    leafNodeModel.node.LOSS_AMOUNT = 0;
                                                }
                                            }
                                            positionTreeNodeModel.children.Add(leafNodeModel);
                                        }
                                    }
                                }
                                else
                                {
                                    // No profit row names a shop for this asset, so the leaf is
                                    // built from the asset alone, without BindToTreeNodeModel, and
                                    // carries no profit figures.
                                    var leafNodeModel = new NestingModel<ASSETSPROFITSExtendModel>
                                    {
                                        node = new ASSETSPROFITSExtendModel
                                        {
                                            PROPERTYASSETS_ID = assets.PROPERTYASSETS_ID,
                                            PROPERTYASSETS_CODE = assets.PROPERTYASSETS_CODE,
                                            PROPERTYASSETS_AREA = assets.PROPERTYASSETS_AREA,
                                            ASSETSPROFITS_DESC = assets.PROPERTYASSETS_DESC,
                                            SERVERPARTSHOP_ID = assets.SERVERPARTSHOP_ID,
                                            BUSINESSPROJECT_ID = assets.BUSINESSPROJECT_ID,
                                            BUSINESSPROJECT_NAME = assets.BUSINESSPROJECT_NAME,
                                            PROJECT_STARTDATE = TypeParseExtenions.TryParseToString(assets.PROJECT_STARTDATE).Split(' ')[0],
                                            PROJECT_ENDDATE = TypeParseExtenions.TryParseToString(assets.PROJECT_ENDDATE).Split(' ')[0]
                                        }
                                    };

                                    if (!string.IsNullOrWhiteSpace(assets.SERVERPARTSHOP_ID))
                                    {
                                        leafNodeModel.node.SERVERPARTSHOP_NAME = string.Join(",", shopList.FindAll(p => assets.SERVERPARTSHOP_ID.Split(',').Contains(p.SERVERPARTSHOP_ID.ToString() ?? "")).Select(o => o.SHOPSHORTNAME).Distinct());
                                    }
                                    positionTreeNodeModel.children.Add(leafNodeModel);
                                }
                            }
                            // The position node is added even if none of its assets produced a
                            // leaf.
                            serpartTreeNodeModel.children.Add(positionTreeNodeModel);
                        }
                        // Close-day totals are cleared on server part nodes that have position
                        // children and on every region node; nodes from the revenue-flow branch
                        // keep whatever BindToTreeNodeModel set.
                        serpartTreeNodeModel.node.ASSETSPROFITS_CLOSEDAY = null;
                        regionTreeNodeModel.children.Add(serpartTreeNodeModel);
                    }
                }
                regionTreeNodeModel.node.ASSETSPROFITS_CLOSEDAY = null;
                treeNode.Add(regionTreeNodeModel);
            }
            return treeNode;
        }
    }
}
