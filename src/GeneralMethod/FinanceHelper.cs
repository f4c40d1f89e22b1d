/*
 * Reads contract, royalty and shop data for service areas, filters it, and shapes it into a
 * three-level tree of region, service area and contract leaf nodes. GetContractMerchant runs one
 * SQL query on the caller's transaction, then narrows the rows with a DataView filter. It folds
 * the rows of each business project into one ContractMerchantModel whose five slots hold per-row
 * amounts. Those models are then grouped by region and service area, and the amounts are summed
 * upward at each level.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace AlsaRen.Common.GeneralMethod

{
    /// <summary>
    /// 财务引用接口
    /// </summary>
    public partial class FinanceHelper
    {
        /// <summary>
        /// 获取商铺与合同商家对应数据
        /// </summary>
        /// <param name="ServerpartIds">服务区ID 多个用逗号隔开</param>
        /// <param name="SETTLEMENT_MODES">商家结算方式ID 多个用逗号隔开</param> 
        /// <param name="startDate">时间 yyyy-MM-dd</param> 
        /// <param name="endDate">时间 yyyy-MM-dd</param> 
        /// <param name="keyword">关键字 （商铺名/商家名）</param> 
        /// <returns></returns>
        public static List<NestingModel<ContractMerchantNestingModel>> GetContractMerchant(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ServerpartIds = "", string SETTLEMENT_MODES = "", string startDate = "", string endDate = "", string keyword = "")
        {
            // BUSINESS_TYPE value that sends a project into the branch where the five slots carry
            // RENTFEE instead of MINTURNOVER; any other type, or a null one, takes the other
            // branch.
            int openFree = 2000;
            string filter = "";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                // Every character other than digits and commas is removed before the IDs are put
                // into the IN list, so the inlined text stays a plain numeric list; e.g. "12, 15"
                // becomes "12,15".
                filter += $" AND E.SERVERPART_ID IN ({Regex.Replace(ServerpartIds, "[^0-9,]", "")})";
            }
            if (!string.IsNullOrWhiteSpace(startDate))
            {
                // Together with the endDate clause, this keeps projects whose date range overlaps
                // the requested window: a project passes when it ends on or after startDate and
                // starts on or before endDate. Giving only one bound filters only that side.
                // Single quotes are doubled so the value stays inside the string literal.
                filter += $" AND C.PROJECT_ENDDATE >= TO_DATE('{startDate.Replace("'", "''")}', 'YYYY-MM-DD') ";
            }
            if (!string.IsNullOrWhiteSpace(endDate))
            {
                filter += $" AND C.PROJECT_STARTDATE <= TO_DATE('{endDate.Replace("'", "''")}', 'YYYY-MM-DD') ";
            }
            // The comma-wrapped LIKE matches a shop ID as a whole item of the project's
            // comma-separated shop list: shop 12 matches ",3,12," but not ",112,". Grouping on
            // every other selected column turns the several shop rows of one royalty row into one
            // row, with WM_CONCAT lists of shop names and shop IDs.
            var strSql = $@"SELECT
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,
                        WM_CONCAT(DISTINCT F.SHOPSHORTNAME)  AS SHOPSHORTNAME,WM_CONCAT(DISTINCT F.SERVERPARTSHOP_ID)  AS SERVERPARTSHOP_ID,
                        B.COMPACT_STARTDATE,B.COMPACT_ENDDATE,B.COMPACT_AMOUNT,B.SECURITYDEPOSIT ,
                        C.MERCHANTS_ID,C.MERCHANTS_NAME,C.SWITCH_DATE,C.SWITCH_MODES,C.BUSINESSPROJECT_ID,
                        C.BUSINESSPROJECT_NAME,C.BUSINESS_TYPE,
                        A.RENTFEE,A.GUARANTEERATIO,A.FEWTHYEAR,A.STARTDATE AS FEWTHYEARSTARTDATE,
                        A.MINTURNOVER,A.SETTLEMENT_MODES,A.REGISTERCOMPACT_ID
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
                        C.MERCHANTS_ID,C.MERCHANTS_NAME,C.SWITCH_DATE,C.SWITCH_MODES,
                        C.BUSINESSPROJECT_ID,C.BUSINESSPROJECT_NAME,C.BUSINESS_TYPE,
                        A.RENTFEE,A.GUARANTEERATIO,A.FEWTHYEAR,A.MINTURNOVER,
                        A.STARTDATE,A.SETTLEMENT_MODES,A.REGISTERCOMPACT_ID
                            ";
            // The query runs on the caller's transaction through a SERVERPARTSHOP instance. The
            // filter variable is then reused for the in-memory DataView filter, which uses
            // DataColumn expression syntax rather than SQL.
            var dt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(strSql);
            filter = " 1=1 ";
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                // Keeps rows whose merchant name contains the keyword anywhere; quotes are doubled
                // so the keyword stays one literal.
                filter += $" AND MERCHANTS_NAME LIKE '%{keyword.Replace("'", "''")}%'";
            }
            // The settlement-mode clause is added only when the modes and both dates are given. A
            // row passes if its own settlement mode is listed, or if it switched to a listed mode
            // within the date window.
            if (!string.IsNullOrWhiteSpace(SETTLEMENT_MODES) && !string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate))
            {
                // DateTime.Parse throws a FormatException when either date text cannot be parsed.
                var beginTime = DateTime.Parse(startDate);
                DateTime endTime = DateTime.Parse(endDate);
                string modes = Regex.Replace(SETTLEMENT_MODES, "[^0-9,]", "");

                // SWITCH_DATE is compared with a fourteen-digit number in yyyyMMddHHmmss form.
                // Each date is printed as its eight yyyyMMdd digits followed by 000000, so both
                // bounds are midnight at the start of the day. A switch later on the end day
                // therefore falls outside the window.
                filter += $" AND ((SETTLEMENT_MODES in({modes})) OR (SWITCH_MODES in({modes}) AND " +
                    string.Format("SWITCH_DATE >= {0:yyyyMMdd}000000 AND ", beginTime) +
                    string.Format("SWITCH_DATE <= {0:yyyyMMdd}000000))", endTime);
            }
            if (!string.IsNullOrWhiteSpace(filter))
            {
                // The filter starts as " 1=1 ", so it is never blank here and the view filter is
                // always applied. ToTable copies the passing rows into a new table, and that table
                // is used from here on.
                dt.DefaultView.RowFilter = filter;
                dt = dt.DefaultView.ToTable();
            }
            List<ContractMerchantModel> list = new List<ContractMerchantModel>();
            // One model is built per distinct pair of project ID and project name, and it gathers
            // all rows carrying that project ID.
            foreach (var item in dt.AsEnumerable().Select(r => new KeyValuePair<decimal, string>(r.Field<decimal>("BUSINESSPROJECT_ID"), r.Field<string>("BUSINESSPROJECT_NAME"))).Distinct().ToList())
            {
                var BUSINESSPROJECT = item;
                // Rows are sorted by COMPACT_STARTDATE, and LINQ OrderBy is stable, so rows with
                // equal start dates keep their table order. The first row supplies the location,
                // merchant and contract fields. The list is never empty because the project key
                // was taken from dt itself.
                var rows = dt.AsEnumerable().Where(r => r.Field<decimal>("BUSINESSPROJECT_ID") == BUSINESSPROJECT.Key).OrderBy(r => r.Field<DateTime>("COMPACT_STARTDATE")).ToList();
                var row = rows.FirstOrDefault();
                decimal SPREGIONTYPE_INDEX = row.Field<decimal>("SPREGIONTYPE_INDEX");
                string SPREGIONTYPE_NAME = row.Field<string>("SPREGIONTYPE_NAME");
                decimal SPREGIONTYPE_ID = row.Field<decimal>("SPREGIONTYPE_ID");
                decimal SERVERPART_INDEX = row.Field<decimal>("SERVERPART_INDEX");
                string SERVERPART_NAME = row.Field<string>("SERVERPART_NAME");
                decimal SERVERPART_ID = row.Field<decimal>("SERVERPART_ID");

                var REGISTERCOMPACT_ID = row?.Field<decimal>("REGISTERCOMPACT_ID");
                var BUSINESSPROJECT_ID = row?.Field<decimal>("BUSINESSPROJECT_ID");
                var BUSINESSPROJECT_NAME = row?.Field<string>("BUSINESSPROJECT_NAME");
                var MERCHANTS_ID = row?.Field<decimal>("MERCHANTS_ID");
                var MERCHANTS_NAME = row?.Field<string>("MERCHANTS_NAME");
                var COMPACT_STARTDATE = row?.Field<DateTime>("COMPACT_STARTDATE").ToString("yyyy-MM-dd");
                var COMPACT_ENDDATE = row?.Field<DateTime>("COMPACT_ENDDATE").ToString("yyyy-MM-dd");
                var COMPACT_AMOUNT = row?.Field<decimal>("COMPACT_AMOUNT");
                var SECURITYDEPOSIT = row?.Field<decimal>("SECURITYDEPOSIT");
                var GUARANTEERATIO = row?.Field<decimal?>("GUARANTEERATIO");
                var ShopName = row?.Field<string>("SHOPSHORTNAME");
                var ShopId = row?.Field<string>("SERVERPARTSHOP_ID");
                // RENTFEE and MINTURNOVER become the distinct non-null values of all the project's
                // rows, joined by commas; rows with minimum turnover 100, 120 and 120 give
                // "100,120". The branch below then clears one of the two.
                var RENTFEE = string.Join(",", rows.Select(r => r.Field<decimal?>("RENTFEE")).Where(p => p != null).Distinct());
                var MINTURNOVER = string.Join(",", rows.Select(r => r.Field<decimal?>("MINTURNOVER")).Where(p => p != null).Distinct());
                var count = rows.Count;
                // A null BUSINESS_TYPE never equals openFree, so such projects take the else
                // branch.
                decimal? BusinessType = row?.Field<decimal?>("BUSINESS_TYPE");
                //免费开业
                if ((decimal)openFree == BusinessType)
                {
                    // In this branch the MINTURNOVER list is dropped and the five slots take
                    // RENTFEE from the first five rows in start-date order. With three rows, the
                    // fourth and fifth slots stay null; rows beyond the fifth are not used.
                    MINTURNOVER = null;
                    var MINTURNOVERFirst = count > 0 ? rows[0].Field<decimal?>("RENTFEE") : null;
                    var MINTURNOVERSecond = count > 1 ? rows[1].Field<decimal?>("RENTFEE") : null;
                    var MINTURNOVERThird = count > 2 ? rows[2].Field<decimal?>("RENTFEE") : null;
                    var MINTURNOVERFourth = count > 3 ? rows[3].Field<decimal?>("RENTFEE") : null;
                    var MINTURNOVERFifth = count > 4 ? rows[4].Field<decimal?>("RENTFEE") : null;
                    var node = new ContractMerchantModel()
                    {
                        SPREGIONTYPE_INDEX = SPREGIONTYPE_INDEX,
                        SERVERPART_INDEX = SERVERPART_INDEX,
                        REGISTERCOMPACT_ID = REGISTERCOMPACT_ID,
                        BUSINESSPROJECT_ID = BUSINESSPROJECT_ID,
                        BUSINESSPROJECT_NAME = BUSINESSPROJECT_NAME,
                        SPREGIONTYPE_ID = SPREGIONTYPE_ID,
                        SPREGIONTYPE_NAME = SPREGIONTYPE_NAME,
                        SERVERPART_ID = SERVERPART_ID,
                        SERVERPART_NAME = SERVERPART_NAME,
                        ShopId = ShopId,
                        ShopName = ShopName,
                        MERCHANTS_ID = MERCHANTS_ID,
                        MERCHANTS_NAME = MERCHANTS_NAME,

                        COMPACT_STARTDATE = COMPACT_STARTDATE,
                        COMPACT_ENDDATE = COMPACT_ENDDATE,
                        COMPACT_AMOUNT = COMPACT_AMOUNT,
                        SECURITYDEPOSIT = SECURITYDEPOSIT,

                        MINTURNOVER = MINTURNOVER,
                        RENTFEE = RENTFEE,
                        MINTURNOVERFirst = MINTURNOVERFirst,
                        MINTURNOVERSecond = MINTURNOVERSecond,
                        MINTURNOVERThird = MINTURNOVERThird,
                        MINTURNOVERFourth = MINTURNOVERFourth,
                        MINTURNOVERFifth = MINTURNOVERFifth,
                        BusinessType = BusinessType,
                        GUARANTEERATIO = GUARANTEERATIO
                    };
                    // Exactly one model is added per project, whatever its row count.
                    list.Add(node);
                }
                else
                {
                    // Here the RENTFEE list is dropped and the slots take MINTURNOVER by row
                    // position. For rows holding 100, 120 and 120, First is 100, Second and Third
                    // are 120, and Fourth and Fifth are null.
                    RENTFEE = null;
                    var MINTURNOVERFirst = count > 0 ? rows[0].Field<decimal?>("MINTURNOVER") : null;
                    var MINTURNOVERSecond = count > 1 ? rows[1].Field<decimal?>("MINTURNOVER") : null;
                    var MINTURNOVERThird = count > 2 ? rows[2].Field<decimal?>("MINTURNOVER") : null;
                    var MINTURNOVERFourth = count > 3 ? rows[3].Field<decimal?>("MINTURNOVER") : null;
                    var MINTURNOVERFifth = count > 4 ? rows[4].Field<decimal?>("MINTURNOVER") : null;
                    var node = new ContractMerchantModel()
                    {
                        SPREGIONTYPE_INDEX = SPREGIONTYPE_INDEX,
                        SERVERPART_INDEX = SERVERPART_INDEX,
                        REGISTERCOMPACT_ID = REGISTERCOMPACT_ID,
                        BUSINESSPROJECT_ID = BUSINESSPROJECT_ID,
                        BUSINESSPROJECT_NAME = BUSINESSPROJECT_NAME,
                        SPREGIONTYPE_ID = SPREGIONTYPE_ID,
                        SPREGIONTYPE_NAME = SPREGIONTYPE_NAME,
                        SERVERPART_ID = SERVERPART_ID,
                        SERVERPART_NAME = SERVERPART_NAME,
                        ShopId = ShopId,
                        ShopName = ShopName,
                        MERCHANTS_ID = MERCHANTS_ID,
                        MERCHANTS_NAME = MERCHANTS_NAME,

                        COMPACT_STARTDATE = COMPACT_STARTDATE,
                        COMPACT_ENDDATE = COMPACT_ENDDATE,
                        COMPACT_AMOUNT = COMPACT_AMOUNT,
                        SECURITYDEPOSIT = SECURITYDEPOSIT,

                        MINTURNOVER = MINTURNOVER,
                        RENTFEE = RENTFEE,
                        MINTURNOVERFirst = MINTURNOVERFirst,
                        MINTURNOVERSecond = MINTURNOVERSecond,
                        MINTURNOVERThird = MINTURNOVERThird,
                        MINTURNOVERFourth = MINTURNOVERFourth,
                        MINTURNOVERFifth = MINTURNOVERFifth,
                        BusinessType = BusinessType,
                        GUARANTEERATIO = GUARANTEERATIO
                    };
                    list.Add(node);
                }
            }

            //排序
            list = list.OrderBy(p => p.SPREGIONTYPE_INDEX).ThenBy(p => p.SERVERPART_INDEX).ThenBy(p => p.COMPACT_STARTDATE).ToList();
            // At this point the flat list is ordered by region index, then service area index,
            // then start date. COMPACT_STARTDATE is yyyy-MM-dd text, so its text order matches
            // date order. The tree built below has region nodes, service area nodes and one leaf
            // level.
            List<NestingModel<ContractMerchantNestingModel>> arrList = new List<NestingModel<ContractMerchantNestingModel>>();
            // Region keys are pairs of the region ID as text and the region name, read in region
            // index order. A KeyValuePair of strings compares by value, so Distinct keeps one
            // entry per pair. A region ID that appears with two different names would give two
            // region nodes.
            foreach (var SPREGIONTYPE in list.OrderBy(p => p.SPREGIONTYPE_INDEX).Select(p => new KeyValuePair<string, string>(p.SPREGIONTYPE_ID.ToString(), p.SPREGIONTYPE_NAME)).Distinct().ToList())
            {
                // A region node uses the ID text and name as Id and Name, and TryParseToDecimal
                // turns the ID back into SPREGIONTYPE_ID.
                var dic = new NestingModel<ContractMerchantNestingModel>
                {
                    node = new ContractMerchantNestingModel() { Id = SPREGIONTYPE.Key, Name = SPREGIONTYPE.Value, SPREGIONTYPE_ID = ((string)SPREGIONTYPE.Key).TryParseToDecimal(), SPREGIONTYPE_NAME = (string)SPREGIONTYPE.Value },
                    children = new List<NestingModel<ContractMerchantNestingModel>>()
                };
                // Selects the service areas of this region by matching the ID text. Because
                // OrderBy is stable, ordering by region index keeps the list's service-area-index
                // order inside one region.
                foreach (var SERVERPART in list.OrderBy(p => p.SPREGIONTYPE_INDEX).Where(p => p.SPREGIONTYPE_ID.ToString() == SPREGIONTYPE.Key).Select(p => new KeyValuePair<string, string>(p.SERVERPART_ID.ToString(), p.SERVERPART_NAME)).Distinct().ToList())
                {
                    var fee = new NestingModel<ContractMerchantNestingModel>
                    {
                        node = new ContractMerchantNestingModel()
                        {
                            Id = SERVERPART.Key,
                            Name = SERVERPART.Value,
                            SPREGIONTYPE_ID = ((string)SPREGIONTYPE.Key).TryParseToDecimal(),
                            SPREGIONTYPE_NAME = (string)SPREGIONTYPE.Value,
                            SERVERPART_ID = ((string)SERVERPART.Key).TryParseToDecimal(),
                            SERVERPART_NAME = (string)SERVERPART.Value,
                        },
                        children = new List<NestingModel<ContractMerchantNestingModel>>()
                    };

                    // The leaves of one service area, in start-date order. Each pair is keyed by
                    // business type and merchant ID joined with a hyphen, and carries the model
                    // itself as its value.
                    foreach (var item in list.OrderBy(p => p.COMPACT_STARTDATE).Where(p => p.SPREGIONTYPE_ID.ToString() == SPREGIONTYPE.Key && p.SERVERPART_ID.ToString() == SERVERPART.Key).Select(p => new KeyValuePair<string, ContractMerchantModel>(p.BusinessType + "-" + p.MERCHANTS_ID, p)).Distinct().ToList())
                    {
                        var grp = item.Value;
                        // A leaf takes its Id and Name from the WM_CONCAT shop ID and shop name
                        // lists, so one leaf can stand for several shops. Every contract and
                        // amount field is copied from the model unchanged.
                        var first = new NestingModel<ContractMerchantNestingModel>
                        {
                            node = new ContractMerchantNestingModel()
                            {
                                Id = grp.ShopId,
                                Name = grp.ShopName,

                                SPREGIONTYPE_ID = ((string)SPREGIONTYPE.Key).TryParseToDecimal(),
                                SPREGIONTYPE_NAME = (string)SPREGIONTYPE.Value,
                                SERVERPART_ID = ((string)SERVERPART.Key).TryParseToDecimal(),
                                SERVERPART_NAME = (string)SERVERPART.Value,

                                SERVERPARTSHOP_ID = grp.ShopId,
                                SERVERPARTSHOP_NAME = grp.ShopName,

                                REGISTERCOMPACT_ID = grp.REGISTERCOMPACT_ID,
                                BUSINESSPROJECT_ID = grp.BUSINESSPROJECT_ID,
                                BUSINESSPROJECT_NAME = grp.BUSINESSPROJECT_NAME,

                                MERCHANTS_ID = grp.MERCHANTS_ID,
                                MERCHANTS_NAME = grp.MERCHANTS_NAME,

                                COMPACT_STARTDATE = grp.COMPACT_STARTDATE,
                                COMPACT_ENDDATE = grp.COMPACT_ENDDATE,
                                COMPACT_AMOUNT = grp.COMPACT_AMOUNT,
                                SECURITYDEPOSIT = grp.SECURITYDEPOSIT,

                                MINTURNOVER = grp.MINTURNOVER,
                                RENTFEE = grp.RENTFEE,
                                MINTURNOVERFirst = grp.MINTURNOVERFirst,
                                MINTURNOVERSecond = grp.MINTURNOVERSecond,
                                MINTURNOVERThird = grp.MINTURNOVERThird,
                                MINTURNOVERFourth = grp.MINTURNOVERFourth,
                                MINTURNOVERFifth = grp.MINTURNOVERFifth,
                                BusinessType = grp.BusinessType,
                                GUARANTEERATIO = grp.GUARANTEERATIO
                            }
                        };
                        fee.children.Add(first);
                    }
                    // Service area totals: Sum over nullable decimals skips nulls and gives 0 when
                    // every value is null, so a slot that is empty for all leaves shows 0 here,
                    // not null. The slots of free-opening leaves hold rent fees, and these are
                    // added together with the minimum turnovers of the other leaves. The RENTFEE
                    // and MINTURNOVER text lists are not totalled.
                    fee.node.COMPACT_AMOUNT = fee.children.Sum(p => p.node.COMPACT_AMOUNT);
                    fee.node.SECURITYDEPOSIT = fee.children.Sum(p => p.node.SECURITYDEPOSIT);
                    fee.node.MINTURNOVERFirst = fee.children.Sum(p => p.node.MINTURNOVERFirst);
                    fee.node.MINTURNOVERSecond = fee.children.Sum(p => p.node.MINTURNOVERSecond);
                    fee.node.MINTURNOVERThird = fee.children.Sum(p => p.node.MINTURNOVERThird);
                    fee.node.MINTURNOVERFourth = fee.children.Sum(p => p.node.MINTURNOVERFourth);
                    fee.node.MINTURNOVERFifth = fee.children.Sum(p => p.node.MINTURNOVERFifth);
                    dic.children.Add(fee);
                }

                // Region totals add up the service area totals by the same rules; e.g. two service
                // areas whose COMPACT_AMOUNT totals are 500 and 300 give the region 800.
                dic.node.COMPACT_AMOUNT = dic.children.Sum(p => p.node.COMPACT_AMOUNT);
                dic.node.SECURITYDEPOSIT = dic.children.Sum(p => p.node.SECURITYDEPOSIT);
                dic.node.MINTURNOVERFirst = dic.children.Sum(p => p.node.MINTURNOVERFirst);
                dic.node.MINTURNOVERSecond = dic.children.Sum(p => p.node.MINTURNOVERSecond);
                dic.node.MINTURNOVERThird = dic.children.Sum(p => p.node.MINTURNOVERThird);
                dic.node.MINTURNOVERFourth = dic.children.Sum(p => p.node.MINTURNOVERFourth);
                dic.node.MINTURNOVERFifth = dic.children.Sum(p => p.node.MINTURNOVERFifth);
                arrList.Add(dic);
            }
            // Returns one node per region, or an empty list when no rows pass the filters.
            return arrList;
        }
    }
}
