/*
 * Builds a three-level expense tree for business projects: region types at the top, serverparts
 * under them, and one leaf for each royalty period of each business project. Contract rows come
 * from one SQL join and are then filtered in memory by merchant name and by settlement or switch
 * mode. For each royalty period, split amounts are summed by expense type for the requested
 * months, and again for the royalty's whole date span through GetShopExpenseByDate. Amounts from
 * the SHOPEXPENSE list are added to each project's last leaf, together with per-column flags. Each
 * parent's totals and flags are then derived from its children.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 经营费用方法助手
    /// </summary>
    public partial class FinanceHelper
    {
        /// <summary>
        /// 获取商铺月费用情况列表                
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ServerpartIds">片区Id</param>
        /// <param name="SETTLEMENT_MODES">商管公司提成日单进场模式 将带进场形式为日单的过滤/与切换模式切换后的日单结算合并</param>
        /// <param name="startDate">起始账单月</param>
        /// <param name="endDate">截至账单月</param>  
        /// <param name="keyword">查询条件默认为空 查询商家名称</param>
        /// <returns></returns>
        public static List<NestingModel<ShopExpenseModel>> GetShopExpense(Transaction transaction, string ServerpartIds = "", string SETTLEMENT_MODES = "", string startDate = "", string endDate = "", string keyword = "")
        {
            // Used only for the leaf's BusinessTypeDesc: a BUSINESS_TYPE equal to this value gets
            // "保底+提成", and any other value, null included, gets "固定".
            int merchantPayment = 2000;

            DateTime startDateTime = (startDate.TranslateDateTime() + "/01").TryParseToDateTime().Value,
                     endDateTime = (endDate.TranslateDateTime() + "/01").TryParseToDateTime().Value.AddMonths(1).AddSeconds(-1).Date;
            string filter = "";
            // Every piece of the comma list goes through TryParseToDecimal before it is joined
            // back, so only the converted numbers reach the SQL text; "12,15" becomes " AND
            // E.SERVERPART_ID IN (12,15)".
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                filter += " AND E.SERVERPART_ID IN (" + string.Join(",", ServerpartIds.Split(",").Select(f => f.TryParseToDecimal(0))) + ")";
            }


            // Wrapping both C.SERVERPARTSHOP_ID and F.SERVERPARTSHOP_ID in commas makes the LIKE
            // match whole ids inside the project's comma list, so shop 1 does not match a list
            // holding only 12. Every non-shop column is grouped, and WM_CONCAT(DISTINCT) folds the
            // matched shops, so each royalty row carries its shop names and ids as comma-separated
            // strings.
            string sqlStr = $@"SELECT
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,
                        WM_CONCAT(DISTINCT F.SHOPSHORTNAME)  AS SHOPSHORTNAME,WM_CONCAT(DISTINCT F.SERVERPARTSHOP_ID)  AS SERVERPARTSHOP_ID,
                        B.COMPACT_STARTDATE,B.COMPACT_ENDDATE,B.COMPACT_AMOUNT,B.SECURITYDEPOSIT ,
                        C.MERCHANTS_ID,C.MERCHANTS_NAME,C.SWITCH_DATE,C.SWITCH_MODES,C.BUSINESSPROJECT_ID,
                        C.BUSINESSPROJECT_NAME,C.BUSINESS_TYPE,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                        A.RENTFEE,A.GUARANTEERATIO,A.FEWTHYEAR,A.STARTDATE,A.SHOPROYALTY_ID,
                        A.MINTURNOVER,C.SETTLEMENT_MODES,A.REGISTERCOMPACT_ID,A.ENDDATE
                FROM 
                        CONTRACT_STORAGE.T_SHOPROYALTY A, 
                        CONTRACT_STORAGE.T_REGISTERCOMPACT B, 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C, 
                        HIGHWAY_STORAGE.T_SERVERPART E, 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP F
                WHERE 
                        A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID
                        AND A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID
                        AND E.SERVERPART_ID = F.SERVERPART_ID
                        AND ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || F.SERVERPARTSHOP_ID || ',%'
                        AND C.PROJECT_VALID = 1
                        AND B.COMPACT_STATE = 1000 
                        AND B.COMPACT_TYPE IN (340001,510001,520001) 
                        {filter}
                GROUP BY  
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE, 
                        E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,E.SERVERPART_ID,
                        B.COMPACT_STARTDATE,B.COMPACT_ENDDATE,B.COMPACT_AMOUNT,B.SECURITYDEPOSIT,
                        C.MERCHANTS_ID,C.MERCHANTS_NAME,C.SWITCH_DATE,C.SWITCH_MODES,C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,
                        C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,C.BUSINESS_TYPE,
                        A.RENTFEE,A.GUARANTEERATIO,A.FEWTHYEAR,A.MINTURNOVER,
                        A.STARTDATE,A.SHOPROYALTY_ID,C.SETTLEMENT_MODES,A.REGISTERCOMPACT_ID,A.ENDDATE
                            ";

            // The query runs inside the caller's transaction through a SERVERPARTSHOP business
            // object. The rest of the method works only on this in-memory table.
            var merchantList = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sqlStr);
            // The same variable is reused as a DataView RowFilter expression, which does not use
            // the SQL alias prefixes. Starting it with " 1=1 " lets every later clause simply
            // append " AND ...".
            filter = " 1=1 ";
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                // Single quotes are doubled because the keyword sits inside a quoted RowFilter
                // literal. The % on both sides keeps merchants whose name contains the keyword
                // anywhere.
                filter += $" AND MERCHANTS_NAME LIKE '%{keyword.Replace("'", "''")}%'";
            }
            // The mode filter applies only when the modes and both months are given.
            // SETTLEMENT_MODES is pasted in unchanged, so it must be a comma list of numbers.
            if (!string.IsNullOrWhiteSpace(SETTLEMENT_MODES) && !string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate))
            {
                // A row passes if its own settlement mode is listed, or if its switch mode is
                // listed and SWITCH_DATE falls in the month range. For startDate "202301" and
                // endDate "202303", the bounds are 20230101000000 and 20230331000000.
                filter += $" AND ((SETTLEMENT_MODES in({SETTLEMENT_MODES})) OR (SWITCH_MODES in({SETTLEMENT_MODES}) AND SWITCH_DATE >= {startDate}01000000 AND SWITCH_DATE <= {endDate}31000000))";
            }
            // Because filter always starts with " 1=1 ", this branch always runs.
            if (!string.IsNullOrWhiteSpace(filter))
            {
                // ToTable copies only the rows that pass the filter into a new table. Later code
                // enumerates that table, not the unfiltered one.
                merchantList.DefaultView.RowFilter = filter;
                merchantList = merchantList.DefaultView.ToTable();
            }
            // The next query reads split rows from T_SHOPEXPENSE joined to T_BUSINESSPROJECTSPLIT
            // with state 1, for STATISTICS_MONTH between startDate and endDate read as numbers.
            // Grouping by every selected column collapses identical rows into one.
            var merchantData = merchantList.AsEnumerable().ToList();

            //业态分类
            var BUSINESSPROJECT_IDS = merchantData.Where(f => f.Field<short?>("SWITCH_MODES") == 2000).Select(f => f.Field<decimal>("BUSINESSPROJECT_ID")).Distinct().ToList();
            //阶梯提取
            filter = $" AND A.STATISTICS_MONTH >= {startDate.TryParseToDecimal(0)}  AND A.STATISTICS_MONTH <= {endDate.TryParseToDecimal(0)}";
            //阶梯提成总表
            sqlStr = $@"
                SELECT   		                
 			            B.STARTDATE,B.ENDDATE,B.SHOPROYALTY_ID,B.BUSINESSPROJECT_ID,B.REVENUEDAILY_AMOUNT,
                        A.SHOPEXPENSE_TYPE,A.STATISTICS_MONTH
                FROM  
                        HIGHWAY_STORAGE.T_SHOPEXPENSE A, 
                        PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B
                WHERE 
			            B.BUSINESSPROJECTSPLIT_STATE = 1  
                        AND A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID
                        {filter}
		        GROUP BY         
 			            B.STARTDATE,B.ENDDATE,B.SHOPROYALTY_ID,B.BUSINESSPROJECT_ID,B.REVENUEDAILY_AMOUNT,
                        A.SHOPEXPENSE_TYPE,A.STATISTICS_MONTH                  
                    ";
            // ladderAll supplies the per-royalty amounts summed later: rows are picked by
            // SHOPROYALTY_ID and summed by SHOPEXPENSE_TYPE.
            var ladderAll = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sqlStr);
            //业态分类
            var ladderProjectIds = ladderAll.AsEnumerable().Select(f => f.Field<decimal>("BUSINESSPROJECT_ID")).Distinct().Except(BUSINESSPROJECT_IDS).ToList();
            BUSINESSPROJECT_IDS.AddRange(ladderProjectIds);
            //保存查询到的记录数
            int recordCount = 0;
            // shopExpenses is passed by ref, but the leaves use the returned ShopEx list.
            List<SHOPEXPENSEModel> shopExpenses = new List<SHOPEXPENSEModel>();

            // The search takes records with PAY_STATUS 0 and SHOPEXPENSE_STATE 1 in the month
            // range. A page size of 99999999 brings them back as a single page. These rows are
            // matched to projects by shop id further down.
            var ShopEx = SHOPEXPENSEHelper.GetSHOPEXPENSEList(transaction, ref recordCount, new AlsaRen.Common.Model.SearchModel<AlsaRen.Common.Model.SHOPEXPENSEModel>()
            {
                SearchParameter = new AlsaRen.Common.Model.SHOPEXPENSEModel()
                {
                    PAY_STATUS = 0,
                    SHOPEXPENSE_STATE = 1,
                    STATISTICS_MONTH_Start = startDate.TranslateDateTime(),
                    STATISTICS_MONTH_End = endDate.TranslateDateTime()
                },
                PageSize = 99999999
            }, ref shopExpenses, false);

            var switchProjectIds = merchantData.Where(f => f.Field<short?>("SWITCH_MODES") == 2).Select(f => f.Field<decimal>("BUSINESSPROJECT_ID")).Distinct().Except(BUSINESSPROJECT_IDS).ToList();
            BUSINESSPROJECT_IDS.AddRange(switchProjectIds);
            // Rows with SWITCH_MODES 2 or SETTLEMENT_MODES 1 are dropped. A null value compares
            // unequal to 2 and 1, so such rows stay. Every node below is built from this list.
            var merchantLastData = merchantData.Where(f => f.Field<short?>("SWITCH_MODES") != 2).Where(f => f.Field<short?>("SETTLEMENT_MODES") != 1).ToList();
            List<NestingModel<ShopExpenseModel>> shopExpenseList = new List<NestingModel<ShopExpenseModel>>();
            // KeyValuePair compares by key and value, so Distinct yields one pair per region type
            // id and name, ordered by id. An id that appears with two names would give two
            // top-level nodes.
            var merchantProjects = merchantLastData.OrderBy(f => f.Field<decimal>("SPREGIONTYPE_ID")).Select(f => new KeyValuePair<decimal, string>(f.Field<decimal>("SPREGIONTYPE_ID"), f.Field<string>("SPREGIONTYPE_NAME"))).Distinct().ToList();
            foreach (var merchantProject in merchantProjects)
            {
                // The region node holds only ids and names until its totals are rolled up after
                // the serverpart loop.
                decimal SPREGIONTYPE_ID = merchantProject.Key;
                string SPREGIONTYPE_NAME = merchantProject.Value;
                var shopExpenseItem = new NestingModel<ShopExpenseModel>()
                {
                    node = new ShopExpenseModel()
                    {
                        Id = SPREGIONTYPE_ID.ToString(),
                        Name = SPREGIONTYPE_NAME,
                        SPREGIONTYPE_ID = SPREGIONTYPE_ID.TryParseToDecimal(0),
                        SPREGIONTYPE_NAME = SPREGIONTYPE_NAME
                    },
                    children = new List<NestingModel<ShopExpenseModel>>()
                };
                //按片区
                var serverpartList = merchantLastData.Where(f => f.Field<string>("SPREGIONTYPE_NAME") == SPREGIONTYPE_NAME).Select(f => new KeyValuePair<decimal, string>(f.Field<decimal>("SERVERPART_ID"), f.Field<string>("SERVERPART_NAME"))).Distinct().ToList();

                // Serverparts are picked by region type name, not by id.
                foreach (var serverpart in serverpartList)
                {
                    decimal SERVERPART_ID = serverpart.Key;
                    string SERVERPART_NAME = serverpart.Value;
                    // The serverpart node collects the leaves of all its projects, and its sums
                    // are filled in after the project loop.
                    var shopExpenseItem_1 = new NestingModel<ShopExpenseModel>()
                    {
                        node = new ShopExpenseModel()
                        {
                            Id = SERVERPART_ID.ToString(),
                            Name = SERVERPART_NAME,
                            SPREGIONTYPE_ID = SPREGIONTYPE_ID.TryParseToDecimal(0),
                            SPREGIONTYPE_NAME = shopExpenseItem.node.SPREGIONTYPE_NAME
                        },
                        children = new List<NestingModel<ShopExpenseModel>>()
                    };
                    //按经营项目
                    var businessprojectList = merchantLastData.Where(f => f.Field<string>("SERVERPART_NAME") == SERVERPART_NAME).Select(f => new KeyValuePair<decimal, string>(f.Field<decimal>("BUSINESSPROJECT_ID"), f.Field<string>("BUSINESSPROJECT_NAME"))).Distinct().ToList();
                    // Projects come from rows with the same SERVERPART_NAME, matched by name
                    // rather than by id. Each project yields one leaf per distinct SHOPROYALTY_ID.
                    foreach (var businessproject in businessprojectList)
                    {
                        //按分成变更
                        var rentfeeList = merchantLastData.AsEnumerable().Where(f => f.Field<decimal>("BUSINESSPROJECT_ID") == businessproject.Key).OrderBy(f => f.Field<DateTime>("STARTDATE")).Distinct().ToList();
                        //当前商铺经营项目
                        var merchant = rentfeeList.First();
                        // rentfeeList is never empty, because the project id was taken from the
                        // same merchantLastData rows. The shop, compact and merchant fields
                        // therefore come from the row with the earliest STARTDATE.
                        string shopshortname = merchant?.Field<string>("SHOPSHORTNAME");
                        string shopIds = merchant?.Field<string>("SERVERPARTSHOP_ID");
                        // These parsed shop ids are later compared with the SERVERPARTSHOP_ID of
                        // each ShopEx record.
                        var shopId = merchant?.Field<string>("SERVERPARTSHOP_ID").Split(",").Select(f => f.TryParseToDecimal(0)).ToList();
                        decimal? registerCompactId = merchant?.Field<decimal>("REGISTERCOMPACT_ID"), businessProjectId = merchant?.Field<decimal>("BUSINESSPROJECT_ID");
                        string businessProjectName = merchant?.Field<string>("BUSINESSPROJECT_NAME");
                        decimal? merchantideas = merchant?.Field<decimal>("MERCHANTS_ID");
                        string merchantName = merchant?.Field<string>("MERCHANTS_NAME");
                        // BUSINESS_TYPE is read as nullable. A null value ends up with the "固定"
                        // description.
                        decimal? businessType = merchant?.Field<decimal?>("BUSINESS_TYPE");
                        // Numbers the royalty periods of the current project from 1 and is stored
                        // as each leaf's Index.
                        int acc = 1;

                        // rentfeeList is sorted by STARTDATE, so royalty ids, and their leaves,
                        // come out in the order of their earliest start date.
                        foreach (var shopRoyaltyId in rentfeeList.Select(f => f.Field<decimal?>("SHOPROYALTY_ID")).Distinct().ToList())
                        {
                            // Sorting by month does not change the sums below. It only fixes the
                            // order of sets.
                            var sets = ladderAll.AsEnumerable().Where(f => f.Field<decimal?>("SHOPROYALTY_ID") == shopRoyaltyId).OrderByDescending(f => f.Field<decimal>("STATISTICS_MONTH")).ToList();
                            // The first merchantLastData row with this royalty id gives the
                            // period's start and end dates, used for IndexDesc and for the
                            // date-span query.
                            var newrentfee = merchantLastData.First(f => f.Field<decimal?>("SHOPROYALTY_ID") == shopRoyaltyId);
                            var royaltyStartDate = newrentfee.Field<DateTime>("STARTDATE");
                            var royaltyEndDate = newrentfee.Field<DateTime>("ENDDATE");
                            // Amounts are summed by SHOPEXPENSE_TYPE: 1 property fee, 2 house
                            // rent, 4 electricity, 5 water, 6 other. Type 3 is not read here, and
                            // breachPenalty stays null.
                            var propertyFee = sets.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 1).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            var houseRent = sets.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 2).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            decimal? breachPenalty = null;
                            var electricityCharge = sets.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 4).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            var waterCharge = sets.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 5).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            var other = sets.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 6).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            // GetValueOrDefault counts the null penalty as 0. For example, 100 +
                            // 300 + 0 + 20 + 5 + 0 gives a total of 425.
                            var total = propertyFee + houseRent + breachPenalty.GetValueOrDefault() + electricityCharge + waterCharge + other;

                            //当期日单明细
                            var shopDaily = GetShopExpenseByDate(transaction, ServerpartIds, SETTLEMENT_MODES, royaltyStartDate.ToString("yyyyMM"), royaltyEndDate.ToString("yyyyMM"), keyword, businessproject.Key.TryParseToInt(0)).AsEnumerable().ToList();
                            // shopDaily holds GetShopExpenseByDate's rows for this project, from
                            // the royalty start month to its end month, with the same region, mode
                            // and keyword filters. A period of 2022-07-15 to 2023-07-14 asks for
                            // "202207" to "202307". The SUM fields below are taken from these rows
                            // with the same type codes.
                            var sumPropertyFee = shopDaily.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 1).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            var sumHouseRent = shopDaily.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 2).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            decimal? sumBreachPenalty = null;
                            var sumElectricityCharge = shopDaily.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 4).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            var sumWaterCharge = shopDaily.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 5).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            var sumOther = shopDaily.Where(f => f.Field<decimal>("SHOPEXPENSE_TYPE") == 6).Sum(f => f.Field<decimal>("REVENUEDAILY_AMOUNT"));
                            // The summed penalty is null too, so it adds 0 here.
                            var sumTotal = sumPropertyFee + sumHouseRent + sumBreachPenalty.GetValueOrDefault() + sumElectricityCharge + sumWaterCharge + sumOther;

                            // A leaf is identified by its comma-separated shop ids and names.
                            // IndexDesc shows the royalty dates, for example
                            // "2022.07.15-2023.07.14".
                            var shopExpenseItem_3 = new NestingModel<ShopExpenseModel>()
                            {
                                node = new ShopExpenseModel()
                                {
                                    SPREGIONTYPE_ID = SPREGIONTYPE_ID.TryParseToDecimal(0),
                                    SPREGIONTYPE_NAME = shopExpenseItem.node.SPREGIONTYPE_NAME,
                                    SERVERPART_ID = SERVERPART_ID.ToString().TryParseToDecimal(0),
                                    SERVERPART_NAME = SERVERPART_NAME,
                                    SERVERPARTSHOP_ID = shopIds,
                                    SERVERPARTSHOP_NAME = shopshortname,
                                    Id = shopIds,
                                    Name = shopshortname,
                                    Index = acc,
                                    IndexDesc = $"{royaltyStartDate:yyyy.MM.dd}-{royaltyEndDate:yyyy.MM.dd}",
                                    BusinessType = businessType,
                                    BusinessTypeDesc = businessType == merchantPayment ? "保底+提成" : "固定",
                                    MERCHANTS_ID = merchantideas,
                                    MERCHANTS_NAME = merchantName,
                                    REGISTERCOMPACT_ID = registerCompactId,
                                    BUSINESSPROJECT_ID = businessProjectId,
                                    BUSINESSPROJECT_NAME = businessProjectName,
                                    PropertyFee = propertyFee,
                                    HouseRent = houseRent,
                                    BreachPenalty = breachPenalty,
                                    ElectricityCharge = electricityCharge,
                                    WaterCharge = waterCharge,
                                    Other = other,
                                    Total = total,
                                    SUMPropertyFee = sumPropertyFee,
                                    SUMHouseRent = sumHouseRent,
                                    SUMBreachPenalty = sumBreachPenalty,
                                    SUMElectricityCharge = sumElectricityCharge,
                                    SUMWaterCharge = sumWaterCharge,
                                    SUMOther = sumOther,
                                    SUMTotal = sumTotal,
                                }
                            };
                            // Six zero flags, one per column in this order: property, rent,
                            // penalty, electricity, water, other. The parent roll-ups read slots 0
                            // to 5 of every child, so each leaf must have all six.
                            for (int i = 0; i < 6; i++)
                            {
                                shopExpenseItem_3.node.unApproveType.Add(0);
                            }
                            // The leaf is added to the serverpart node, not to a project node.
                            // Projects are told apart only by the leaf fields.
                            shopExpenseItem_1.children.Add(shopExpenseItem_3);
                            acc += 1;
                        }

                        #region 类型判断
                        // Picks the ShopEx records whose parsed shop id is among this project's
                        // shops.
                        var shopExpense = ShopEx.Where(f => shopId.Contains(f.SERVERPARTSHOP_ID.TryParseToDecimal(0))).ToList();
                        if (shopExpense.Any())
                        {
                            // Last() is the leaf just added for this project's last royalty id,
                            // since the loop above added at least one leaf. Matched amounts go
                            // only to that period.
                            var shopExpenseItem_2 = shopExpenseItem_1.children.Last();
                            // The six flags are rebuilt in the same slot order. Each branch adds
                            // exactly one entry, which keeps them aligned with the parents' index
                            // reads.
                            shopExpenseItem_2.node.unApproveType.Clear();
                            // Summing as decimal? gives 0 when no record matches, and fee > 0 is
                            // false for 0. Rent records of 500 and 250 would add 750 to HouseRent
                            // and set slot 1.
                            var fee = shopExpense.Where(f => f.SHOPEXPENSE_TYPE == 1).Sum(f => (decimal?)f.SHOPEXPENSE_AMOUNT);
                            if (fee > 0)
                            {
                                shopExpenseItem_2.node.PropertyFee = shopExpenseItem_2.node.PropertyFee + fee;
                                // A flag of 1 marks that this column was raised by the matched
                                // records.
                                shopExpenseItem_2.node.unApproveType.Add(1);
                            }
                            else
                            {
                                shopExpenseItem_2.node.unApproveType.Add(0);
                            }
                            fee = shopExpense.Where(f => f.SHOPEXPENSE_TYPE == 2).Sum(f => (decimal?)f.SHOPEXPENSE_AMOUNT);
                            if (fee > 0)
                            {
                                shopExpenseItem_2.node.HouseRent = shopExpenseItem_2.node.HouseRent + fee;
                                shopExpenseItem_2.node.unApproveType.Add(1);
                            }
                            else
                            {
                                shopExpenseItem_2.node.unApproveType.Add(0);
                            }
                            // Slot 2 belongs to the penalty column, which never takes matched
                            // amounts, so it is always 0.
                            shopExpenseItem_2.node.unApproveType.Add(0);
                            fee = shopExpense.Where(f => f.SHOPEXPENSE_TYPE == 4).Sum(f => (decimal?)f.SHOPEXPENSE_AMOUNT);
                            // Slot 3, electricity, type 4.
                            if (fee > 0)
                            {
                                shopExpenseItem_2.node.ElectricityCharge = shopExpenseItem_2.node.ElectricityCharge + fee;
                                shopExpenseItem_2.node.unApproveType.Add(1);
                            }
                            else
                            {
                                shopExpenseItem_2.node.unApproveType.Add(0);
                            }
                            fee = shopExpense.Where(f => f.SHOPEXPENSE_TYPE == 5).Sum(f => (decimal?)f.SHOPEXPENSE_AMOUNT);
                            // Slot 4, water, type 5.
                            if (fee > 0)
                            {
                                shopExpenseItem_2.node.WaterCharge = shopExpenseItem_2.node.WaterCharge + fee;
                                shopExpenseItem_2.node.unApproveType.Add(1);
                            }
                            else
                            {
                                shopExpenseItem_2.node.unApproveType.Add(0);
                            }
                            fee = shopExpense.Where(f => f.SHOPEXPENSE_TYPE == 6).Sum(f => (decimal?)f.SHOPEXPENSE_AMOUNT);
                            // Slot 5, other, type 6.
                            if (fee > 0)
                            {
                                shopExpenseItem_2.node.Other = shopExpenseItem_2.node.Other + fee;
                                shopExpenseItem_2.node.unApproveType.Add(1);
                            }
                            else
                            {
                                shopExpenseItem_2.node.unApproveType.Add(0);
                            }
                        }
                        #endregion
                    }

                    // Sum over decimal? skips nulls, so the serverpart's BreachPenalty is 0 even
                    // when every leaf holds null.
                    shopExpenseItem_1.node.PropertyFee = shopExpenseItem_1.children.Sum(f => f.node.PropertyFee);
                    shopExpenseItem_1.node.HouseRent = shopExpenseItem_1.children.Sum(f => f.node.HouseRent);
                    shopExpenseItem_1.node.BreachPenalty = shopExpenseItem_1.children.Sum(f => f.node.BreachPenalty);
                    shopExpenseItem_1.node.ElectricityCharge = shopExpenseItem_1.children.Sum(f => f.node.ElectricityCharge);
                    shopExpenseItem_1.node.WaterCharge = shopExpenseItem_1.children.Sum(f => f.node.WaterCharge);
                    shopExpenseItem_1.node.Other = shopExpenseItem_1.children.Sum(f => f.node.Other);
                    // Total is the sum of the leaves' Total values, as they stand after the
                    // type-by-type additions.
                    shopExpenseItem_1.node.Total = shopExpenseItem_1.children.Sum(f => f.node.Total);
                    // The SUM columns roll up the same way from the date-span figures of each
                    // leaf.
                    shopExpenseItem_1.node.SUMPropertyFee = shopExpenseItem_1.children.Sum(f => f.node.SUMPropertyFee);
                    shopExpenseItem_1.node.SUMHouseRent = shopExpenseItem_1.children.Sum(f => f.node.SUMHouseRent);
                    shopExpenseItem_1.node.SUMBreachPenalty = shopExpenseItem_1.children.Sum(f => f.node.SUMBreachPenalty);
                    shopExpenseItem_1.node.SUMElectricityCharge = shopExpenseItem_1.children.Sum(f => f.node.SUMElectricityCharge);
                    shopExpenseItem_1.node.SUMWaterCharge = shopExpenseItem_1.children.Sum(f => f.node.SUMWaterCharge);
                    shopExpenseItem_1.node.SUMOther = shopExpenseItem_1.children.Sum(f => f.node.SUMOther);
                    shopExpenseItem_1.node.SUMTotal = shopExpenseItem_1.children.Sum(f => f.node.SUMTotal);
                    // Each slot takes the largest child value, so it becomes 1 when any leaf under
                    // this serverpart was flagged in that column. Every serverpart has at least
                    // one leaf, so Max has values to compare.
                    shopExpenseItem_1.node.unApproveType = new List<int>();
                    for (int i = 0; i < 6; i++)
                    {
                        shopExpenseItem_1.node.unApproveType.Add(shopExpenseItem_1.children.Max(f => f.node.unApproveType[i]));
                    }
                    // The serverpart node is attached only after its own sums and flags are final.
                    shopExpenseItem.children.Add(shopExpenseItem_1);
                }

                // The region totals add up the serverpart totals already rolled up above, so the
                // region equals the sum of all its leaves.
                shopExpenseItem.node.PropertyFee = shopExpenseItem.children.Sum(f => f.node.PropertyFee);
                shopExpenseItem.node.HouseRent = shopExpenseItem.children.Sum(f => f.node.HouseRent);
                shopExpenseItem.node.BreachPenalty = shopExpenseItem.children.Sum(f => f.node.BreachPenalty);
                shopExpenseItem.node.ElectricityCharge = shopExpenseItem.children.Sum(f => f.node.ElectricityCharge);
                shopExpenseItem.node.WaterCharge = shopExpenseItem.children.Sum(f => f.node.WaterCharge);
                shopExpenseItem.node.Other = shopExpenseItem.children.Sum(f => f.node.Other);
                shopExpenseItem.node.Total = shopExpenseItem.children.Sum(f => f.node.Total);
                shopExpenseItem.node.SUMPropertyFee = shopExpenseItem.children.Sum(f => f.node.SUMPropertyFee);
                shopExpenseItem.node.SUMHouseRent = shopExpenseItem.children.Sum(f => f.node.SUMHouseRent);
                shopExpenseItem.node.SUMBreachPenalty = shopExpenseItem.children.Sum(f => f.node.SUMBreachPenalty);
                shopExpenseItem.node.SUMElectricityCharge = shopExpenseItem.children.Sum(f => f.node.SUMElectricityCharge);
                shopExpenseItem.node.SUMWaterCharge = shopExpenseItem.children.Sum(f => f.node.SUMWaterCharge);
                shopExpenseItem.node.SUMOther = shopExpenseItem.children.Sum(f => f.node.SUMOther);
                shopExpenseItem.node.SUMTotal = shopExpenseItem.children.Sum(f => f.node.SUMTotal);
                // Region flags are the slot-by-slot maximum of its serverparts' flags, which
                // already hold the maximum over their leaves.
                shopExpenseItem.node.unApproveType = new List<int>();
                for (int i = 0; i < 6; i++)
                {
                    shopExpenseItem.node.unApproveType.Add(shopExpenseItem.children.Max(f => f.node.unApproveType[i]));
                }
                // Top-level nodes are added in ascending region type id order, from the sorted
                // merchantProjects.
                shopExpenseList.Add(shopExpenseItem);
            }


            // The result is empty when no row survives the SQL and the in-memory filters.
            return shopExpenseList;
        }
    }
}
