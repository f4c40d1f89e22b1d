/*
 * Builds a shop expense report for a set of service areas, a shop name, a business unit and a
 * month range, and returns it as a tree of NestingModel nodes. It loads matching state-1 expense
 * records through GetSHOPEXPENSEList and counts the records not in PAY_STATUS 1 for each expense
 * type into orderData. It then folds the records into one row per month and shop, with charged and
 * paid totals for each type. The tree's shape depends on the first filter that is not blank: a
 * shop name gives a flat month list, a business unit gives shop-name parents over month rows, and
 * otherwise rows nest as region, then service area, then month-shop row, following the order
 * returned by ServerpartHelper.GetSERVERPARTList. shopCount reports the number of month-shop rows
 * before any nesting.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class SHOPEXPENSEHelper
    {
        /// <summary>
        /// 获取店铺账户信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverpart_ids"></param>
        /// <param name="shopShortName"></param>
        /// <param name="BusinessUnit"></param>
        /// <param name="StartMonth"></param>
        /// <param name="EndMonth"></param>
        /// <param name="orderData"></param>
        /// <param name="shopCount"></param>
        /// <returns></returns>
        public static List<NestingModel<SHOPEXPENSEListModel>> GetShopexpenseList(Transaction transaction, string serverpart_ids, string shopShortName, string BusinessUnit, string StartMonth, string EndMonth, ref List<ShopTypeModel> orderData, ref int shopCount)
        {
            // The tree handed back to the caller; it stays empty when the query finds no
            // month-shop rows.
            var result = new List<NestingModel<SHOPEXPENSEListModel>>();
            // Only state-1 records that match every filter passed in are requested; page 1 with a
            // page size of 999999 asks for all matches in a single page, and the empty SortStr
            // applies no sort of its own.
            SearchModel<SHOPEXPENSEModel> search = new SearchModel<SHOPEXPENSEModel>()
            {
                SearchParameter = new SHOPEXPENSEModel()
                {
                    SHOPEXPENSE_STATE = 1,
                    SERVERPART_IDS = serverpart_ids,
                    SERVERPARTSHOP_NAME = shopShortName,
                    BUSINESS_UNIT = BusinessUnit,
                    STATISTICS_MONTH_Start = StartMonth,
                    STATISTICS_MONTH_End = EndMonth,
                },
                PageIndex = 1,
                PageSize = 999999,
                SortStr = "",
            };
            // recordCount and shopexpenseLists are passed by ref only because GetSHOPEXPENSEList
            // takes them that way; this method never reads them afterwards.
            int recordCount = 0;
            List<SHOPEXPENSEModel> shopexpenseLists = new List<SHOPEXPENSEModel>();
            // dataList is the single source for both orderData and shopList below.
            List<SHOPEXPENSEModel> dataList = GetSHOPEXPENSEList(transaction, ref recordCount, search, ref shopexpenseLists, false);
            // orderData keeps only records whose PAY_STATUS is not 1 and gives one entry per
            // SHOPEXPENSE_TYPE, with label and count as strings; for example, three such records
            // of type 1000 give label "1000" and count "3". A type whose records all have
            // PAY_STATUS 1 gets no entry.
            orderData = dataList.AsEnumerable().Where(i => i.PAY_STATUS != 1)
                .GroupBy(i => new { i.SHOPEXPENSE_TYPE })
                .Select(m => new ShopTypeModel()
                {
                    label = m.Key.SHOPEXPENSE_TYPE.ToString(),
                    count = m.Count().ToString()
                }).ToList();
            //店铺列表
            List<SHOPEXPENSEListModel> shopList = dataList.AsEnumerable()
                .GroupBy(t => new { STATISTICS_MONTH = t.STATISTICS_MONTH.Substring(0, 7), t.PROVINCE_CODE, t.SERVERPART_ID, t.SERVERPARTSHOP_ID })
                .Select(m => new SHOPEXPENSEListModel()
                {
                    STATISTICS_MONTH = m.Key.STATISTICS_MONTH,
                    PROVINCE_CODE = m.Key.PROVINCE_CODE,
                    SERVERPART_ID = m.Key.SERVERPART_ID,
                    SERVERPART_NAME = m.Select(o => o.SERVERPART_NAME).FirstOrDefault(),
                    SERVERPARTSHOP_ID = string.Join(",", m.Select(o => o.SERVERPARTSHOP_ID).Distinct()),
                    SERVERPARTSHOP_NAME = m.Select(o => o.SERVERPARTSHOP_NAME).FirstOrDefault(),
                    BUSINESS_UNIT = m.Select(o => o.BUSINESS_UNIT).FirstOrDefault(),
                    //不决定顺序,按顺序添加
                    SHOPEXPENSE_AMOUNT = m.Where(o => o.SHOPEXPENSE_TYPE < 9000 || o.SHOPEXPENSE_TYPE == 9999).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    SHOPEXPENSE_AMOUNT_1000 = m.Where(o => o.SHOPEXPENSE_TYPE == 1000).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    SHOPEXPENSE_AMOUNT_2000 = m.Where(o => o.SHOPEXPENSE_TYPE == 2000).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    SHOPEXPENSE_AMOUNT_3000 = m.Where(o => o.SHOPEXPENSE_TYPE == 3000).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    SHOPEXPENSE_AMOUNT_4000 = m.Where(o => o.SHOPEXPENSE_TYPE == 4000).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    SHOPEXPENSE_AMOUNT_5000 = m.Where(o => o.SHOPEXPENSE_TYPE == 5000).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    SHOPEXPENSE_AMOUNT_6000 = m.Where(o => o.SHOPEXPENSE_TYPE == 6000).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    SHOPEXPENSE_AMOUNT_9999 = m.Where(o => o.SHOPEXPENSE_TYPE == 9999).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    PAID_AMOUNT = m.Where(o => o.SHOPEXPENSE_TYPE >= 9000 && o.SHOPEXPENSE_TYPE < 9999).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    PAID_AMOUNT_9010 = m.Where(o => o.SHOPEXPENSE_TYPE == 9010).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    PAID_AMOUNT_9020 = m.Where(o => o.SHOPEXPENSE_TYPE == 9020).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    PAID_AMOUNT_9030 = m.Where(o => o.SHOPEXPENSE_TYPE == 9030).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    PAID_AMOUNT_9050 = m.Where(o => o.SHOPEXPENSE_TYPE == 9050).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    PAID_AMOUNT_9090 = m.Where(o => o.SHOPEXPENSE_TYPE == 9090).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    PAID_AMOUNT_9099 = m.Where(o => o.SHOPEXPENSE_TYPE == 9000 || o.SHOPEXPENSE_TYPE == 9099).Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                    ChangeFlag = m.ToList().Exists(o => o.ChangeFlag == true),
                    ImageFlag = m.ToList().Exists(o => o.ImageFlag == true),
                    ExpenseChangeList = new List<LabelValueModel>() {
                        new LabelValueModel(){ key="1000",label="水费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==1000&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==1000&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="2000",label="电费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==2000&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==2000&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="3000",label="住宿费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==3000&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==3000&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="4000",label="就餐费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==4000&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==4000&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="5000",label="物业费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==5000&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==5000&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="6000",label="罚款",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==6000&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==6000&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="9999",label="其他费用",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9999&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9999&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="9010",label="已缴水费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9010&&o.PAY_STATUS!=1)? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9010&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="9020",label="已缴电费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9020&&o.PAY_STATUS!=1)? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9020&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="9030",label="已缴住宿费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9030&&o.PAY_STATUS!=1)? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9030&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="9050",label="已缴物业费",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9050&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9050&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="9090",label="已缴租金",value= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9090&&o.PAY_STATUS!=1) ? 0: 1,type= m.ToList().Exists(o=>o.SHOPEXPENSE_TYPE==9090&&o.ChangeFlag==true)? 1:0 },
                        new LabelValueModel(){ key="9099",label="已缴其他",value= m.ToList().Exists(o=>(o.SHOPEXPENSE_TYPE==9000||o.SHOPEXPENSE_TYPE==9099)&&o.PAY_STATUS!=1) ?0: 1,type= m.ToList().Exists(o=>(o.SHOPEXPENSE_TYPE==9000||o.SHOPEXPENSE_TYPE==9099)&&o.ChangeFlag==true)? 1:0 },
                    }
                })
                .ToList();

            // shopList, built above, has one row per month prefix (the first seven characters of
            // STATISTICS_MONTH), province code, service area and shop id, so its SERVERPARTSHOP_ID
            // join holds just that one id. SHOPEXPENSE_AMOUNT sums types below 9000 plus 9999,
            // PAID_AMOUNT sums types 9000 to 9998, and PAID_AMOUNT_9099 takes both 9000 and 9099.
            // For example, records of type 1000 at 100, 9010 at 60 and 9999 at 20 give 120
            // charged, 60 paid and 60 in PAID_AMOUNT_9010.
            shopCount = shopList.Count;
            // In each row's ExpenseChangeList, value is 0 when any record of that type is not in
            // PAY_STATUS 1 and 1 otherwise, which includes the case where the type has no records
            // at all. type is 1 when any record of that type has ChangeFlag set. With no rows
            // there is nothing to nest.
            if (shopCount == 0)
            {
                // shopCount is already 0 and orderData is already set, so the caller still
                // receives both outputs.
                return result;
            }
            // The three branches are exclusive: a shop name wins over a business unit, and the
            // region view is used only when both are blank.
            if (!string.IsNullOrWhiteSpace(shopShortName))   //根据店铺搜索
            {
                // Each month-shop row becomes a leaf node with no children list, so the result
                // stays flat in this branch.
                foreach (var _item in shopList)
                {
                    NestingModel<SHOPEXPENSEListModel> model = new NestingModel<SHOPEXPENSEListModel>();
                    model.node = _item;
                    result.Add(model);
                }
                if (result.Count > 0)
                {
                    // Newest month first; the sort compares the month prefix as text, so it
                    // follows calendar order only while every month string uses the same
                    // fixed-width year-then-month layout.
                    result = result.OrderByDescending(o => o.node.STATISTICS_MONTH).ToList();
                }
            }
            else if (!string.IsNullOrWhiteSpace(BusinessUnit))  //根据公司搜索
            {
                // One parent row per province, service area, service area name and shop name,
                // summing every per-type total over all months of that shop name;
                // STATISTICS_MONTH, shop id and ExpenseChangeList stay unset on these parents.
                var queryshopList = shopList.AsEnumerable()
                                    .GroupBy(t => new { t.PROVINCE_CODE, t.SERVERPART_ID, t.SERVERPART_NAME, t.SERVERPARTSHOP_NAME })
                                    .Select(m => new SHOPEXPENSEListModel()
                                    {
                                        PROVINCE_CODE = m.Key.PROVINCE_CODE,
                                        SERVERPART_ID = m.Key.SERVERPART_ID,
                                        SERVERPART_NAME = m.Key.SERVERPART_NAME,
                                        SERVERPARTSHOP_NAME = m.Key.SERVERPARTSHOP_NAME,
                                        SHOPEXPENSE_AMOUNT = m.Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_1000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_1000),
                                        SHOPEXPENSE_AMOUNT_2000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_2000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_3000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_3000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_4000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_4000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_5000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_5000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_6000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_6000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_9999 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_9999).TryParseToDecimal(),
                                        PAID_AMOUNT = m.Sum(o => o.PAID_AMOUNT),
                                        PAID_AMOUNT_9010 = m.Sum(o => o.PAID_AMOUNT_9010),
                                        PAID_AMOUNT_9020 = m.Sum(o => o.PAID_AMOUNT_9020),
                                        PAID_AMOUNT_9030 = m.Sum(o => o.PAID_AMOUNT_9030),
                                        PAID_AMOUNT_9050 = m.Sum(o => o.PAID_AMOUNT_9050),
                                        PAID_AMOUNT_9090 = m.Sum(o => o.PAID_AMOUNT_9090),
                                        PAID_AMOUNT_9099 = m.Sum(o => o.PAID_AMOUNT_9099),
                                        ChangeFlag = m.ToList().Exists(o => o.ChangeFlag == true),
                                        ImageFlag = m.ToList().Exists(o => o.ImageFlag == true),
                                    }).ToList();
                // Parents keep the grouping order, which follows the first appearance of each key
                // in shopList.
                foreach (var MonthItem in queryshopList)
                {
                    NestingModel<SHOPEXPENSEListModel> model = new NestingModel<SHOPEXPENSEListModel>()
                    {
                        node = MonthItem,
                        children = new List<NestingModel<SHOPEXPENSEListModel>>()
                    };
                    // Children are matched on service area id and shop name, not shop id, so shops
                    // with the same name in one service area fall under a single parent together
                    // with all their months.
                    foreach (var ShopItem in shopList.FindAll(o => o.SERVERPART_ID == MonthItem.SERVERPART_ID && o.SERVERPARTSHOP_NAME == MonthItem.SERVERPARTSHOP_NAME))
                    {
                        NestingModel<SHOPEXPENSEListModel> monthModel = new NestingModel<SHOPEXPENSEListModel>()
                        {
                            node = ShopItem,
                        };
                        model.children.Add(monthModel);
                    }
                    if (model.children.Count > 0)
                    {
                        // Within each shop-name parent, the month rows are listed newest first.
                        model.children = model.children.OrderByDescending(o => o.node.STATISTICS_MONTH).ToList();
                    }
                    // Each parent is added even if it ends up with no children.
                    result.Add(model);
                }
            }
            else    //根据区域搜索
            {
                // With no service area filter, the ids come from the rows found, so the lookup
                // below fetches only service areas that have expense data.
                if (string.IsNullOrWhiteSpace(serverpart_ids))
                {
                    serverpart_ids = string.Join(",", shopList.Select(o => o.SERVERPART_ID.ToString()).Distinct());
                }
                // SortStr orders by region index, region id, service area index and service area
                // code; the loops below keep this order, both for regions and for service areas
                // within each region.
                SearchModel<SERVERPARTModel> parameter = new SearchModel<SERVERPARTModel>()
                {
                    SearchParameter = new SERVERPARTModel()
                    {
                        SERVERPART_IDS = serverpart_ids,
                    },
                    PageIndex = 1,
                    PageSize = 9999,
                    SortStr = "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"
                };

                var serverpartList = ServerpartHelper.GetSERVERPARTList(transaction, parameter);
                // Distinct compares the anonymous objects by value, so each id, index and name
                // combination appears once, in first-seen order from the sorted service area list.
                var regionList = serverpartList.Select(o => new
                {
                    o.SPREGIONTYPE_ID,
                    o.SPREGIONTYPE_INDEX,
                    o.SPREGIONTYPE_NAME
                }).Distinct();
                // One row per province, service area and service area name, totalling that area's
                // month-shop rows across all months and shops; no region id is set on these rows.
                var queryshopList = shopList.AsEnumerable()
                                    .GroupBy(t => new { t.PROVINCE_CODE, t.SERVERPART_ID, t.SERVERPART_NAME })
                                    .Select(m => new SHOPEXPENSEListModel()
                                    {
                                        PROVINCE_CODE = m.Key.PROVINCE_CODE,
                                        SERVERPART_ID = m.Key.SERVERPART_ID,
                                        SERVERPART_NAME = m.Key.SERVERPART_NAME,
                                        SHOPEXPENSE_AMOUNT = m.Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_1000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_1000),
                                        SHOPEXPENSE_AMOUNT_2000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_2000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_3000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_3000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_4000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_4000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_5000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_5000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_6000 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_6000).TryParseToDecimal(),
                                        SHOPEXPENSE_AMOUNT_9999 = m.Sum(o => o.SHOPEXPENSE_AMOUNT_9999).TryParseToDecimal(),
                                        PAID_AMOUNT = m.Sum(o => o.PAID_AMOUNT),
                                        PAID_AMOUNT_9010 = m.Sum(o => o.PAID_AMOUNT_9010),
                                        PAID_AMOUNT_9020 = m.Sum(o => o.PAID_AMOUNT_9020),
                                        PAID_AMOUNT_9030 = m.Sum(o => o.PAID_AMOUNT_9030),
                                        PAID_AMOUNT_9050 = m.Sum(o => o.PAID_AMOUNT_9050),
                                        PAID_AMOUNT_9090 = m.Sum(o => o.PAID_AMOUNT_9090),
                                        PAID_AMOUNT_9099 = m.Sum(o => o.PAID_AMOUNT_9099),
                                        ChangeFlag = m.ToList().Exists(o => o.ChangeFlag == true),
                                        ImageFlag = m.ToList().Exists(o => o.ImageFlag == true),
                                    }).ToList();
                // Regions without an id get no node in this loop.
                foreach (var regionModel in regionList.Where(o => o.SPREGIONTYPE_ID != null))
                {
                    // A region is linked to service area rows through PROVINCE_CODE equal to
                    // SPREGIONTYPE_ID; a region with no such row adds nothing to the result.
                    if (queryshopList.Exists(o => o.PROVINCE_CODE == regionModel.SPREGIONTYPE_ID))
                    {
                        // _temp is a deferred query, so it is evaluated again by each Sum and
                        // Exists call below; the result is the same each time because
                        // queryshopList does not change here.
                        var _temp = queryshopList.Where(o => o.PROVINCE_CODE == regionModel.SPREGIONTYPE_ID);
                        // The region node sums the service area rows that carry this region's code
                        // and holds only the region id and name, with no service area, shop or
                        // month.
                        NestingModel<SHOPEXPENSEListModel> model = new NestingModel<SHOPEXPENSEListModel>()
                        {
                            node = new SHOPEXPENSEListModel()
                            {
                                SPREGIONTYPE_ID = regionModel.SPREGIONTYPE_ID,
                                SPREGIONTYPE_NAME = regionModel.SPREGIONTYPE_NAME,
                                SHOPEXPENSE_AMOUNT = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT).TryParseToDecimal(),
                                SHOPEXPENSE_AMOUNT_1000 = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT_1000),
                                SHOPEXPENSE_AMOUNT_2000 = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT_2000).TryParseToDecimal(),
                                SHOPEXPENSE_AMOUNT_3000 = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT_3000).TryParseToDecimal(),
                                SHOPEXPENSE_AMOUNT_4000 = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT_4000).TryParseToDecimal(),
                                SHOPEXPENSE_AMOUNT_5000 = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT_5000).TryParseToDecimal(),
                                SHOPEXPENSE_AMOUNT_6000 = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT_6000).TryParseToDecimal(),
                                SHOPEXPENSE_AMOUNT_9999 = _temp.Sum(o => o.SHOPEXPENSE_AMOUNT_9999).TryParseToDecimal(),
                                PAID_AMOUNT = _temp.Sum(o => o.PAID_AMOUNT),
                                PAID_AMOUNT_9010 = _temp.Sum(o => o.PAID_AMOUNT_9010),
                                PAID_AMOUNT_9020 = _temp.Sum(o => o.PAID_AMOUNT_9020),
                                PAID_AMOUNT_9030 = _temp.Sum(o => o.PAID_AMOUNT_9030),
                                PAID_AMOUNT_9050 = _temp.Sum(o => o.PAID_AMOUNT_9050),
                                PAID_AMOUNT_9090 = _temp.Sum(o => o.PAID_AMOUNT_9090),
                                PAID_AMOUNT_9099 = _temp.Sum(o => o.PAID_AMOUNT_9099),
                                ChangeFlag = _temp.ToList().Exists(o => o.ChangeFlag == true),
                                ImageFlag = _temp.ToList().Exists(o => o.ImageFlag == true),
                            },
                            children = new List<NestingModel<SHOPEXPENSEListModel>>()
                        };
                        // Service areas come from the lookup, not from shopList, so they keep the
                        // sorted order given by SortStr.
                        var serverpartlist = serverpartList.FindAll(o => o.SPREGIONTYPE_ID == regionModel.SPREGIONTYPE_ID);

                        foreach (var serverpartItem in serverpartlist)
                        {
                            // Service areas in the region that have no expense rows are skipped.
                            if (queryshopList.Exists(o => o.SERVERPART_ID == serverpartItem.SERVERPART_ID))
                            {
                                // Find takes the first row with that service area id; rows that
                                // share an id but differ in province code or name would leave the
                                // later ones out of this tree.
                                NestingModel<SHOPEXPENSEListModel> serverpartModel = new NestingModel<SHOPEXPENSEListModel>()
                                {
                                    node = queryshopList.Find(o => o.SERVERPART_ID == serverpartItem.SERVERPART_ID),
                                    children = new List<NestingModel<SHOPEXPENSEListModel>>()
                                };
                                // Shops are put in name order first; the month sort below is
                                // stable in LINQ, so rows from the same month stay in shop-name
                                // order.
                                foreach (var ShopItem in shopList.FindAll(o => o.SERVERPART_ID == serverpartItem.SERVERPART_ID).OrderBy(o => o.SERVERPARTSHOP_NAME))
                                {
                                    NestingModel<SHOPEXPENSEListModel> shopModel = new NestingModel<SHOPEXPENSEListModel>()
                                    {
                                        node = ShopItem,
                                    };
                                    serverpartModel.children.Add(shopModel);
                                }
                                if (serverpartModel.children.Count > 0)
                                {
                                    // The final order is newest month first, with ties in
                                    // shop-name order.
                                    serverpartModel.children = serverpartModel.children.OrderByDescending(o => o.node.STATISTICS_MONTH).ToList();
                                }
                                model.children.Add(serverpartModel);
                            }
                        }
                        // The region node is added once all of its service areas have been
                        // processed.
                        result.Add(model);
                    }
                }

                // Service area rows whose SPREGIONTYPE_ID is null are added after all region nodes
                // as top-level nodes, each holding its month-shop rows.
                foreach (var ShopItem in queryshopList.Where(o => o.SPREGIONTYPE_ID == null))
                {
                    NestingModel<SHOPEXPENSEListModel> deptModel = new NestingModel<SHOPEXPENSEListModel>()
                    {
                        node = ShopItem,
                        children = new List<NestingModel<SHOPEXPENSEListModel>>()
                    };
                    // Children are matched on service area id alone, so every shop and month of
                    // that area ends up under one node.
                    foreach (var monthItem in shopList.FindAll(o => o.SERVERPART_ID == ShopItem.SERVERPART_ID))
                    {
                        NestingModel<SHOPEXPENSEListModel> monthModel = new NestingModel<SHOPEXPENSEListModel>()
                        {
                            node = monthItem
                        };
                        deptModel.children.Add(monthModel);
                    }
                    if (deptModel.children.Count > 0)
                    {
                        // Unlike the other branches, these children are sorted by shop name in
                        // descending order rather than by month.
                        deptModel.children = deptModel.children.OrderByDescending(o => o.node.SERVERPARTSHOP_NAME).ToList();
                    }
                    result.Add(deptModel);
                }
            }
            // In the region view, region nodes come first in SortStr order, followed by any nodes
            // added by the null-region loop.
            return result;
        }
    }
}
