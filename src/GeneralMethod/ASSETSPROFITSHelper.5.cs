/*
 * Builds a nested tree of asset profit rows for the requested service areas and date range. The
 * levels are first-level business trade, second-level trade, region, service area, position and
 * shop. All matching profit rows are loaded in one oversized page. The service areas and the
 * business trade dictionary are also loaded, the trades for the first service area's province and
 * owner unit. Nested loops then filter the rows at each level, and BindToBusinessTreeNodeModel or
 * BindToTreeNodeModel builds each node from its rows, after which trade and region labels are set.
 * Groups with no rows are skipped, and rows with no trade fall under a "未分组" group.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.MainProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Seller.Storage.Business;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// 获取资产收益按业态、片区、服务区、位置、门店分级的树结构
        /// </summary>
        public static List<NestingModel<ASSETSPROFITSExtendModel>> GetASSETSPROFITSBusinessTreeList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<ASSETSPROFITSExtendModel> searchModel)
        {
            List<NestingModel<ASSETSPROFITSExtendModel>> nestingModelList = new List<NestingModel<ASSETSPROFITSExtendModel>>();
            // Both dates and a non-empty SERVERPART_IDS are required; without them an empty list
            // is returned rather than an error.
            if (searchModel == null || searchModel.SearchParameter == null || searchModel.SearchParameter.End_DATE == null
                || searchModel.SearchParameter.Start_DATE == null || string.IsNullOrEmpty(searchModel.SearchParameter.SERVERPART_IDS))
            {
                return nestingModelList;
            }
            // totalCount is passed by ref to all three list queries and its value is never read
            // afterwards.
            var totalCount = 0;
            // These lines overwrite the caller's paging on the passed-in searchModel, so one page
            // of up to 999999 rows carries every profit row.
            searchModel.PageIndex = 1;
            searchModel.PageSize = 999999;
            List<ASSETSPROFITSExtendModel> dataResultList = GetASSETSPROFITSViewList(transaction, ref totalCount, searchModel);
            if (dataResultList == null || dataResultList.Count == 0)
            {
                return nestingModelList;
            }

            // An explicit HOLIDAY_TYPE wins. Otherwise exactly one id in HOLIDAY_TYPE_IDS is used:
            // "3," trims to "3" and gives 3, while "1,2" leaves it null. A non-numeric single id
            // gives 0.
            short? holidayType = searchModel.SearchParameter.HOLIDAY_TYPE;
            if (!string.IsNullOrEmpty(searchModel.SearchParameter.HOLIDAY_TYPE_IDS) && holidayType == null)
            {
                var holidayTypeIDArray = searchModel.SearchParameter.HOLIDAY_TYPE_IDS.TrimEnd(',').Split(',');
                if (holidayTypeIDArray.Length == 1)
                {
                    short temp = 0;
                    short.TryParse(holidayTypeIDArray[0], out temp);
                    holidayType = temp;
                }
            }

            // Position and shop ids are taken with Distinct, which keeps first-seen order, so this
            // sort decides their order in the tree.
            dataResultList = dataResultList.OrderBy(p => p.SERVERPART_ID).ThenBy(p => p.PROPERTYASSETS_CODE).ToList();

            //获取服务区数据集合
            List<SERVERPARTModel> serverpartResultList = ServerpartHelper.GetSERVERPARTList(transaction, ref totalCount, new SearchModel<SERVERPARTModel>
            {
                SearchParameter = new SERVERPARTModel
                {
                    SERVERPART_IDS = searchModel.SearchParameter.SERVERPART_IDS
                },
                PageIndex = 1,
                PageSize = 999999
            });
            // This order decides the region and service area order of the tree, because region ids
            // are later taken with Distinct in first-seen order.
            serverpartResultList = serverpartResultList.OrderBy(p => p.SPREGIONTYPE_INDEX).ThenBy(p => p.REGIONTYPE_ID).ThenBy(p => p.SERVERPART_ID).ThenBy(p => p.SERVERPART_CODE).ToList();
            if (serverpartResultList == null || serverpartResultList.Count == 0)
            {
                return nestingModelList;
            }

            // Province and owner unit come from the first sorted service area alone, so one trade
            // dictionary serves every service area in the request.
            var firstServerpart = serverpartResultList.FirstOrDefault();
            var provinceCode = 0;
            var ownerUnitID = firstServerpart.OWNERUNIT_ID;
            // The province code is looked up as a dictionary enum and its FieldEnum_Value parsed
            // to an int; if the lookup fails or the value is not numeric, provinceCode stays 0.
            var provinceEnumData = CoreDictionaryHelper.GetFieldEnum(transaction, firstServerpart.PROVINCE_CODE);
            if (provinceEnumData != null)
            {
                int.TryParse(provinceEnumData.FieldEnum_Value, out provinceCode);
            }

            //获取业态数据集合
            List<BUSINESSTRADEModel> businessTradeResultList = BUSINESSTRADEHelper.GetBUSINESSTRADEList(transaction, ref totalCount, new SearchModel<BUSINESSTRADEModel>
            {
                SearchParameter = new BUSINESSTRADEModel
                {
                    PROVINCE_CODE = provinceCode,
                    OWNERUNIT_ID = ownerUnitID
                },
                PageIndex = 1,
                PageSize = 999999
            });

            if (businessTradeResultList == null || businessTradeResultList.Count == 0)
            {
                return nestingModelList;
            }

            businessTradeResultList = businessTradeResultList.OrderBy(p => p.BUSINESSTRADE_INDEX).ThenBy(p => p.BUSINESSTRADE_ID).ToList();

            // Trades whose BUSINESSTRADE_PID is -1 form the first level; their children are
            // matched by PID below.
            var firstLevelBusinessTradeList = businessTradeResultList.Where(p => p.BUSINESSTRADE_PID == -1).Select(p => p.BUSINESSTRADE_ID).ToList();

            //若数据结果集中含有未维护业态的数据，则一级展示时增加未分组节点
            if (dataResultList.Count(p => string.IsNullOrEmpty(p.BUSINESS_TRADE)) > 0)
            {
                // A null entry marks the extra group for rows whose BUSINESS_TRADE is empty; it is
                // added last, so that group comes after all real trades.
                firstLevelBusinessTradeList.Add(null);
            }

            foreach (var parentId in firstLevelBusinessTradeList)
            {
                // An id of "" and the name "未分组" label the group for rows with no trade; a real
                // trade overwrites both below.
                string businessTradeId = "";
                var businessTradeName = "未分组";
                List<string> tempBusinessIdList = new List<string>();
                var filterFirstAssetsProfitList = new List<ASSETSPROFITSExtendModel>();
                if (parentId != null)
                {
                    var tempBusinessTradeData = businessTradeResultList.FirstOrDefault(p => p.BUSINESSTRADE_ID == parentId);
                    businessTradeId = tempBusinessTradeData.BUSINESSTRADE_ID.Value.ToString();
                    businessTradeName = tempBusinessTradeData.BUSINESSTRADE_NAME;
                    // Row BUSINESS_TRADE values are strings, so child trade ids are turned into
                    // strings. Only rows tagged with a direct child of this trade are gathered for
                    // the first-level node.
                    tempBusinessIdList = businessTradeResultList.Where(p => p.BUSINESSTRADE_PID == parentId).Select(p => p.BUSINESSTRADE_ID.Value.ToString()).ToList();
                    filterFirstAssetsProfitList = dataResultList.Where(p => tempBusinessIdList.Contains(p.BUSINESS_TRADE)).ToList();
                }
                else
                {
                    // A single null child makes the inner loop build one second-level node holding
                    // the rows with no trade.
                    tempBusinessIdList.Add(null);
                    filterFirstAssetsProfitList = dataResultList.Where(p => string.IsNullOrEmpty(p.BUSINESS_TRADE)).ToList();
                }

                if (filterFirstAssetsProfitList == null || filterFirstAssetsProfitList.Count == 0)
                {
                    continue;
                }

                // Business-level nodes are bound with no holiday type, unlike the region and
                // deeper nodes, which get holidayType.
                var firstLevelTreeModel = BindToBusinessTreeNodeModel(filterFirstAssetsProfitList, null, 1);
                firstLevelTreeModel.node.BUSINESS_TRADENAME = businessTradeName;
                firstLevelTreeModel.node.BUSINESS_TRADE = businessTradeId;

                foreach (var shopBusinessId in tempBusinessIdList)
                {
                    List<ASSETSPROFITSExtendModel> tempSecondFilterAssetsProfitList = new List<ASSETSPROFITSExtendModel>();
                    if (shopBusinessId != null)
                    {
                        tempSecondFilterAssetsProfitList = filterFirstAssetsProfitList.Where(p => p.BUSINESS_TRADE == shopBusinessId).ToList();
                    }
                    else
                    {
                        tempSecondFilterAssetsProfitList = filterFirstAssetsProfitList.Where(p => string.IsNullOrEmpty(p.BUSINESS_TRADE)).ToList();
                    }

                    if (tempSecondFilterAssetsProfitList == null || tempSecondFilterAssetsProfitList.Count == 0)
                    {
                        continue;
                    }

                    var secondLevelTreeModel = BindToBusinessTreeNodeModel(tempSecondFilterAssetsProfitList, null, 1);
                    if (shopBusinessId != null)
                    {
                        // businessTradeId and businessTradeName are overwritten here with the
                        // second-level trade, so every node below carries the child trade's
                        // labels. The first-level node was already labelled at 127–128 and keeps
                        // the parent's.
                        var businessTradeData = businessTradeResultList.FirstOrDefault(p => p.BUSINESSTRADE_ID.Value.ToString() == shopBusinessId);
                        businessTradeId = businessTradeData.BUSINESSTRADE_ID.Value.ToString();
                        businessTradeName = businessTradeData.BUSINESSTRADE_NAME;
                    }
                    secondLevelTreeModel.node.BUSINESS_TRADENAME = businessTradeName;
                    secondLevelTreeModel.node.BUSINESS_TRADE = businessTradeId;

                    // Regions come from the service area list rather than the rows, in its sorted
                    // order, so a region appears only when some row in it matches.
                    var regionIdArray = serverpartResultList.Select(p => p.SPREGIONTYPE_ID).Distinct().ToList();
                    foreach (var regionId in regionIdArray)
                    {
                        var tempServerpartList = serverpartResultList.Where(p => p.SPREGIONTYPE_ID == regionId).ToList();
                        // The region name is read from the first service area of that region.
                        var regionName = tempServerpartList.FirstOrDefault().SPREGIONTYPE_NAME;

                        var filterSecondAssetsProfitList = tempSecondFilterAssetsProfitList.Where(p => p.SPREGIONTYPE_ID == regionId).ToList();
                        if (filterSecondAssetsProfitList == null || filterSecondAssetsProfitList.Count == 0)
                        {
                            continue;
                        }

                        // Region, service area, position and shop nodes are bound with levels 1 to
                        // 4 and the resolved holidayType.
                        var twoLevelTreeModel = BindToTreeNodeModel(filterSecondAssetsProfitList, holidayType, 1);
                        twoLevelTreeModel.node.SPREGIONTYPE_ID = regionId;
                        twoLevelTreeModel.node.SPREGIONTYPE_NAME = regionName;
                        twoLevelTreeModel.node.BUSINESS_TRADENAME = businessTradeName;
                        twoLevelTreeModel.node.BUSINESS_TRADE = businessTradeId;

                        var serverpartIdArray = tempServerpartList.Select(p => p.SERVERPART_ID).ToList();
                        foreach (var serpartId in serverpartIdArray)
                        {
                            // The service area node holds this service area's rows within the
                            // current region and second-level trade.
                            var filterThirdAssetsProfitList = filterSecondAssetsProfitList.Where(p => p.SERVERPART_ID == serpartId && p.SPREGIONTYPE_ID == regionId).ToList();
                            if (filterThirdAssetsProfitList == null || filterThirdAssetsProfitList.Count == 0)
                            {
                                continue;
                            }
                            var thirdLevelTreeModel = BindToTreeNodeModel(filterThirdAssetsProfitList, holidayType, 2);
                            thirdLevelTreeModel.node.SPREGIONTYPE_NAME = regionName;
                            thirdLevelTreeModel.node.BUSINESS_TRADENAME = businessTradeName;
                            thirdLevelTreeModel.node.BUSINESS_TRADE = businessTradeId;

                            var positionIdArray = filterThirdAssetsProfitList.Select(p => p.PROPERTYASSETS_REGION).Distinct().ToList();
                            foreach (var positionId in positionIdArray)
                            {
                                // Both sides are cast to int? so the ids compare as nullable ints;
                                // rows with no position, if any, form their own group.
                                var filterAssetsProfitList = filterThirdAssetsProfitList.Where(p => (int?)p.PROPERTYASSETS_REGION == (int?)positionId).ToList();
                                if (filterAssetsProfitList == null || filterAssetsProfitList.Count == 0)
                                {
                                    continue;
                                }

                                var fourLevelTreeModel = BindToTreeNodeModel(filterAssetsProfitList, holidayType, 3);
                                // Unlike the levels above, the position node gets only the region
                                // name and no trade labels.
                                fourLevelTreeModel.node.SPREGIONTYPE_NAME = regionName;

                                // This yields the same rows as filterAssetsProfitList, since
                                // filterThirdAssetsProfitList is already limited to serpartId, so
                                // every shop id found has rows.
                                var serverpartShopIdArray = filterThirdAssetsProfitList.Where(p => p.SERVERPART_ID == serpartId && (int?)p.PROPERTYASSETS_REGION == (int?)positionId).Select(p => p.SERVERPARTSHOP_ID).Distinct().ToList();
                                foreach (var shopId in serverpartShopIdArray)
                                {
                                    // Rows with an empty shop id still count in the position node
                                    // above but get no shop child.
                                    if (string.IsNullOrEmpty(shopId))
                                    {
                                        continue;
                                    }

                                    var filterShopAssetProfitList = filterAssetsProfitList.Where(p => p.SERVERPARTSHOP_ID == shopId).ToList();
                                    var tempShopLevelTreeModel = BindToTreeNodeModel(filterShopAssetProfitList, holidayType, 4);
                                    fourLevelTreeModel.children.Add(tempShopLevelTreeModel);

                                }
                                // Each node is attached only after all of its children are built,
                                // so child order follows the loop order set by the sorts above.
                                thirdLevelTreeModel.children.Add(fourLevelTreeModel);
                            }
                            twoLevelTreeModel.children.Add(thirdLevelTreeModel);
                        }
                        secondLevelTreeModel.children.Add(twoLevelTreeModel);
                    }
                    firstLevelTreeModel.children.Add(secondLevelTreeModel);
                }
                // A first-level node is added only when it has rows. Its children can still be
                // empty if none of its rows match a requested service area's region.
                nestingModelList.Add(firstLevelTreeModel);
            }
            return nestingModelList;
        }
    }
}
