/*
 * Builds a three-level summary tree for a month range (promotion region, then service area, then
 * one row per monthly bill of each business project) with money totals rolled up to every parent.
 * GetAccountReached runs one SQL join over the monthly split bills, daily mobile-pay shares,
 * business projects, contracts, service areas and shops. It then narrows the rows in memory by
 * merchant keyword and settlement mode, and loads the royalty tiers of the remaining projects so
 * each bill can be given an ordinal. The tree is built by repeatedly resetting the
 * DefaultView.RowFilter of one shared DataTable, so each loop level must set its filter before it
 * reads the view.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.Personnel.Storage.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Model;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Model;
using SuperMap.RealEstate.SendRec.Storage.References;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using DbTransaction = SuperMap.RealEstate.ServiceModel.Transaction;
using CONTRACTSTORAGEBusiness = SuperMap.RealEstate.Contract.Storage.Business;
using CONTRACTSTORAGEEntity = SuperMap.RealEstate.Contract.Storage.Model;
using CONTRACTSTORAGEInterface = SuperMap.RealEstate.Contract.Storage.Interface;
using CONTRACTSTORAGEReferences = SuperMap.RealEstate.Contract.Storage.References;
using FINANCESTORAGEBusiness = SuperMap.RealEstate.Finance.Storage.Business;
using FINANCESTORAGEEntity = SuperMap.RealEstate.Finance.Storage.Model;
using FINANCESTORAGEInterface = SuperMap.RealEstate.Finance.Storage.Interface;
using FINANCESTORAGEReferences = SuperMap.RealEstate.Finance.Storage.References;
using HIGHWAYSTORAGEBusiness = SuperMap.RealEstate.HighWay.Storage.Business;
using HIGHWAYSTORAGEEntity = SuperMap.RealEstate.HighWay.Storage.Model;
using HIGHWAYSTORAGEInterface = SuperMap.RealEstate.HighWay.Storage.Interface;
using HIGHWAYSTORAGEReferences = SuperMap.RealEstate.HighWay.Storage.References;
using EXCHANGEDATABusiness = SuperMap.RealEstate.ExchangeData.Business;
using HIGHWAYDATABusiness = SuperMap.RealEstate.HighWay.SellData.Business;
using HIGHWAYDATAEntity = SuperMap.RealEstate.HighWay.SellData.Model;
using HIGHWAYDATAInterface = SuperMap.RealEstate.HighWay.SellData.Interface;
using HIGHWAYDATAReferences = SuperMap.RealEstate.HighWay.SellData.References;
using COOPMERCHANTSBusiness = SuperMap.RealEstate.Coop.Merchant.Business;
using COOPMERCHANTSEntity = SuperMap.RealEstate.Coop.Merchant.Model;
using COOPMERCHANTSInterface = SuperMap.RealEstate.Coop.Merchant.Interface;
using COOPMERCHANTSReferences = SuperMap.RealEstate.Coop.Merchant.References;
using FINANCERUNNINGBusiness = SuperMap.RealEstate.Finance.Running.Business;
using FINANCERUNNINGEntity = SuperMap.RealEstate.Finance.Running.Model;
using FINANCERUNNINGInterface = SuperMap.RealEstate.Finance.Running.Interface;
using FINANCERUNNINGReferences = SuperMap.RealEstate.Finance.Running.References;
using HIGHWAYRUNNINGBusiness = SuperMap.RealEstate.HighWay.Running.Business;
using HIGHWAYRUNNINGEntity = SuperMap.RealEstate.HighWay.Running.Model;
using HIGHWAYRUNNINGInterface = SuperMap.RealEstate.HighWay.Running.Interface;
using HIGHWAYRUNNINGReferences = SuperMap.RealEstate.HighWay.Running.References;
using HWDATABusiness = SuperMap.RealEstate.HighWay.Storage.Business;
using HWDATAEntity = SuperMap.RealEstate.HighWay.Storage.Model;
using HWDATAInterface = SuperMap.RealEstate.HighWay.Storage.Interface;
using HWDATAReferences = SuperMap.RealEstate.HighWay.Storage.References;
using MOBILEBusiness = SuperMap.RealEstate.MobileServicePlatform.Business;
using MOBILEInterface = SuperMap.RealEstate.MobileServicePlatform.Interface;
using PERSONNELSTORAGEBusiness = SuperMap.RealEstate.Personnel.Storage.Business;
using PERSONNELSTORAGEEntity = SuperMap.RealEstate.Personnel.Storage.Model;
using PERSONNELSTORAGEInterface = SuperMap.RealEstate.Personnel.Storage.Interface;
using PERSONNELSTORAGEReferences = SuperMap.RealEstate.Personnel.Storage.References;
using PLATFORMDASHBOARDBusiness = SuperMap.RealEstate.PlatForm.Dashboard.Business;
using PLATFORMDASHBOARDEntity = SuperMap.RealEstate.PlatForm.Dashboard.Model;
using PLATFORMDASHBOARDInterface = SuperMap.RealEstate.PlatForm.Dashboard.Interface;
using PLATFORMDASHBOARDReferences = SuperMap.RealEstate.PlatForm.Dashboard.References;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 财务帮助类
    /// </summary>
    public partial class FinanceHelper
    {
        /// <summary>
        /// 月汇总统计
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<NestingModel<AccountReachedModel>> GetAccountReached(DbTransaction transaction,
            string ServerpartIds = "",
            string SETTLEMENT_MODES = "",
            string startDate = "",
            string endDate = "",
            string keyword = "")
        {
            //商铺身份
            int businessTypeId = 2000;
            //过滤条件
            string filter = "";
            // Each SQL filter fragment starts with AND so that it can be appended after the fixed
            // WHERE conditions in the query text.
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                // Every character except digits and commas is dropped, so the value is spliced
                // into IN (...) as a bare numeric list; for example "12, 15;x" becomes "12,15".
                ServerpartIds = new string(ServerpartIds.Where(c => char.IsDigit(c) || c == ',').ToArray());
                filter += $" AND E.SERVERPART_ID IN ({ServerpartIds})";
            }
            // Only digits of the start month are kept, so a yyyy-MM style value becomes yyyyMM;
            // the same stripped value is reused later by the settlement-mode filter.
            if (!string.IsNullOrWhiteSpace(startDate))
            {
                startDate = new string(startDate.Where(char.IsDigit).ToArray());
                // The month bound applies to the monthly split table B, and appending 01 turns
                // yyyyMM into a yyyyMMdd lower bound for the daily share table A.
                filter += $" AND B.STATISTICS_MONTH >= {startDate} AND A.STATISTICS_DATE >= {startDate}01";
            }
            if (!string.IsNullOrWhiteSpace(endDate))
            {
                endDate = new string(endDate.Where(char.IsDigit).ToArray());
                // Appending 31 gives an upper bound that covers every day of the end month,
                // whatever its length, when compared with yyyyMMdd values.
                filter += $" AND B.STATISTICS_MONTH <= {endDate} AND A.STATISTICS_DATE <= {endDate}31";
            }
            //获得账单合同
            string sql = $@"
                SELECT  E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE,
                        E.SERVERPART_ID,E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,
                        C.MERCHANTS_NAME ,C.MERCHANTS_ID,C.BUSINESS_TYPE,C.BUSINESSPROJECT_ID,
                        C.BUSINESSPROJECT_NAME,C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,
                        B.REGISTERCOMPACT_ID,B.SHOPROYALTY_ID,B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,
		                B.REVENUE_AMOUNT,B.REVENUEDAILY_AMOUNT,B.ROYALTY_PRICE AS ROYALTYDAILY_PRICE,
			            B.SUBROYALTY_PRICE AS SUBROYALTYDAILY_PRICE,B.TICKET_FEE AS TICKETDAILY_FEE,
                        B.CASHPAY_AMOUNT,B.MOBILEPAY_AMOUNT,B.OTHERPAY_AMOUNT,B.GUARANTEERATIO,B.ACCOUNT_TYPE,
                        B.ACCROYALTY_PRICE,B.ACCSUBROYALTY_PRICE,
                        WM_CONCAT(DISTINCT F.SHOPSHORTNAME) AS SERVERPARTSHOP_NAME,
                        WM_CONCAT(DISTINCT F.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID
                FROM 
                        PLATFORM_DASHBOARD.T_MOBILEPAYSHARE A, 
                        PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B, 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT C, 
                        HIGHWAY_STORAGE.T_SERVERPART E, 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP F,
                        CONTRACT_STORAGE.T_REGISTERCOMPACT G
                WHERE 
                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                        C.REGISTERCOMPACT_ID = G.REGISTERCOMPACT_ID AND 
                        E.SERVERPART_ID = F.SERVERPART_ID AND 
                        A.SERVERPARTSHOP_ID = F.SERVERPARTSHOP_ID AND 
                        ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || F.SERVERPARTSHOP_ID || ',%' AND 
			            B.BIZPSPLITMONTH_STATE = 1 AND B.ACCOUNT_TYPE = 1000 AND 
                        C.PROJECT_VALID = 1 AND G.COMPACT_TYPE IN (340001,510001,520001) {filter}
		        GROUP BY         
                        E.SPREGIONTYPE_ID,E.SPREGIONTYPE_INDEX,E.SERVERPART_INDEX,E.SERVERPART_CODE, 
                        E.SPREGIONTYPE_NAME,E.SERVERPART_NAME,E.SERVERPART_ID,
                        C.MERCHANTS_NAME,C.MERCHANTS_ID,C.BUSINESS_TYPE,C.BUSINESSPROJECT_ID,
                        C.BUSINESSPROJECT_NAME,C.SWITCH_DATE,C.SWITCH_MODES,C.SETTLEMENT_MODES,
		                B.REGISTERCOMPACT_ID,B.SHOPROYALTY_ID,B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,
		                B.REVENUE_AMOUNT,B.REVENUEDAILY_AMOUNT,B.SUBROYALTY_PRICE,B.TICKET_FEE,
                        B.ACCROYALTY_PRICE,B.ACCSUBROYALTY_PRICE,B.CASHPAY_AMOUNT,B.MOBILEPAY_AMOUNT,
                        B.OTHERPAY_AMOUNT,B.GUARANTEERATIO,B.ACCOUNT_TYPE,B.ROYALTY_PRICE";
            // The SQL runs on the caller's transaction through the shop business object; all the
            // later filtering and nesting works on this one in-memory table.
            DataTable dt_account = new HIGHWAYSTORAGEBusiness.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);

            // The same variable is reused, but from here on it holds a DataView RowFilter
            // expression rather than SQL, so column names appear without table aliases.
            filter = " 1=1 ";
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                // Single quotes are doubled so the keyword stays inside the RowFilter string
                // literal, and the % marks let the merchant name match anywhere.
                filter += $" AND MERCHANTS_NAME LIKE '%{keyword.Replace("'", "''")}%'";
            }
            // The settlement-mode filter is applied only when the start and end months are both
            // given, because the switch-date window is built from both of them.
            if (!string.IsNullOrWhiteSpace(SETTLEMENT_MODES)&& !string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate))
            {
                // A row passes if its current settlement mode is in the list, or if it switched to
                // a listed mode within the window; SWITCH_DATE is compared against 14-digit bounds
                // formed as yyyyMM plus the day 01 or 31 plus 000000.
                SETTLEMENT_MODES = new string(SETTLEMENT_MODES.Where(c => char.IsDigit(c) || c == ',').ToArray());
                filter += $" AND ((SETTLEMENT_MODES in({SETTLEMENT_MODES})) OR (SWITCH_MODES in({SETTLEMENT_MODES}) AND SWITCH_DATE >= {startDate}01000000 AND SWITCH_DATE <= {endDate}31000000))";
            }
            // The filter always holds at least " 1=1 ", so the table is always replaced by a copy
            // that contains only the matching rows.
            if (!string.IsNullOrWhiteSpace(filter))
            {
                dt_account.DefaultView.RowFilter = filter;
                dt_account = dt_account.DefaultView.ToTable();
            }
            // The comma-joined project ids of the remaining rows limit the royalty lookup to those
            // projects, and a large page size fetches them in a single call.
            string projectIds = CommonHelper.JoinStrFromDataTable(dt_account, "BUSINESSPROJECT_ID", ",", "");
            //获取对应的提成粒度
            List<SHOPROYALTYModel> shoproyalty = SHOPROYALTYHelper.GetSHOPROYALTYList(transaction, new SearchModel<SHOPROYALTYSearchModel>()
            {
                SearchParameter = new SHOPROYALTYSearchModel()
                {
                    BUSINESSPROJECT_IDS = projectIds
                },
                PageIndex = 1,
                PageSize = 9999
            });
            //拼接成树形
            List<NestingModel<AccountReachedModel>> nesting_list = new List<NestingModel<AccountReachedModel>>();
            // ToTable(true, ...) yields distinct regions, and Select sorts them by region index
            // and then by id so that tree order follows the configured index.
            foreach (DataRow dr_spregiontype in dt_account.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_INDEX", "SPREGIONTYPE_NAME" })
                .Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
            {
                //推广区域
                int spregiontype_id = dr_spregiontype[0].TryParseToInt();
                // Column positions follow the array passed to ToTable, so index 0 is the id and
                // index 2 is the name; changing that array shifts these reads.
                string spregiontype_name = dr_spregiontype[2].ToString();
                // The region node starts with only its id and name; its money totals are filled
                // from its children after the inner loops finish.
                NestingModel<AccountReachedModel> n_spregiontype = new NestingModel<AccountReachedModel>()
                {
                    node = new AccountReachedModel()
                    {
                        Id = spregiontype_id.ToString(),
                        Name = spregiontype_name,
                        SPREGIONTYPE_ID = spregiontype_id.TryParseToDecimal(),
                        SPREGIONTYPE_NAME = spregiontype_name
                    },
                    children = new List<NestingModel<AccountReachedModel>>()
                };
                // A parsed id of 0 is treated as a missing region and matched with IS NULL, so
                // rows without a region are grouped into a single node.
                dt_account.DefaultView.RowFilter = spregiontype_id == 0 ? "SPREGIONTYPE_ID is null"
                    : $"SPREGIONTYPE_ID = {spregiontype_id}";
                // The view still holds the region filter set just above, so only service areas in
                // this region are listed, distinct and sorted by index and code.
                foreach (DataRow dr_serverpart in dt_account.DefaultView.ToTable(true, new string[] { "SERVERPART_ID",
                    "SERVERPART_INDEX", "SERVERPART_CODE", "SERVERPART_NAME" })
                    .Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
                {
                    // Index 0 is SERVERPART_ID and index 3 is SERVERPART_NAME, following the
                    // column array of the ToTable call.
                    int serverpart_id = dr_serverpart[0].TryParseToInt();
                    string serverpart_name = dr_serverpart[3].ToString();
                    // Region fields are set on this node only after its shop rows have been built.
                    NestingModel<AccountReachedModel> n_serverpart = new NestingModel<AccountReachedModel>()
                    {
                        node = new AccountReachedModel()
                        {
                            Id = serverpart_id.ToString(),
                            Name = serverpart_name,
                            SERVERPART_ID = serverpart_id.TryParseToDecimal(),
                            SERVERPART_NAME = serverpart_name
                        },
                        children = new List<NestingModel<AccountReachedModel>>()
                    };
                    // This replaces the region filter on the shared view; the next region
                    // iteration sets it again before reading the view.
                    dt_account.DefaultView.RowFilter = $"SERVERPART_ID = {serverpart_id}";
                    // Distinct project and shop-name pairs of this service area, sorted by shop
                    // name, decide the order in which project groups are appended.
                    foreach (DataRow dr in dt_account.DefaultView.ToTable(true, new string[] { "BUSINESSPROJECT_ID", "SERVERPARTSHOP_NAME" })
                        .Select("", "SERVERPARTSHOP_NAME"))
                    {
                        // DataTable.Select ignores the view filter, so the service area and
                        // project are both given explicitly; the result holds every monthly bill
                        // row of the project there.
                        var shops = dt_account.Select($"SERVERPART_ID = {serverpart_id} and BUSINESSPROJECT_ID = {dr[0]}");
                        // Values that are constant for a project (shop, contract, merchant,
                        // project name, business type) are read once from its first row.
                        var project = shops.FirstOrDefault();
                        // 商铺名称
                        string serverpartShopName = project?.Field<string>("SERVERPARTSHOP_NAME");
                        //商户的ID
                        string serverpartShopId = project?.Field<string>("SERVERPARTSHOP_ID");
                        //合同ID
                        decimal? registercompactId = project?.Field<decimal>("REGISTERCOMPACT_ID");
                        // 项目ID
                        int businessprojectId = dr[0].TryParseToInt();
                        //项目名称
                        string businessprojectName = project?.Field<string>("BUSINESSPROJECT_NAME");
                        //商户Id
                        decimal? merchants_Id = project?.Field<decimal>("MERCHANTS_ID");
                        //商户名称
                        string merchants_Name = project?.Field<string>("MERCHANTS_NAME");
                        //商户身份
                        decimal? businessType = project?.Field<decimal?>("BUSINESS_TYPE");
                        // Bill nodes for this project are collected first so they can be sorted
                        // before they are attached to the service area.
                        List<NestingModel<AccountReachedModel>> n_shops = new List<NestingModel<AccountReachedModel>>();
                        // Each row becomes one leaf node, so a project with six monthly bills
                        // produces six leaves.
                        foreach (var drAccount in shops)
                        {
                            //统计月份==账单周期
                            string indexDesc = HZQR.Common.Common.Common.TranslateDateTime(drAccount.Field<decimal?>("STARTDATE").ToString()).Replace("/","."); ;
                            string indexDescEnd = HZQR.Common.Common.Common.TranslateDateTime(drAccount.Field<decimal?>("ENDDATE").ToString()).Replace("/", "."); ;
                            //保证金系数
                            decimal? guaranteeRatio = drAccount.Field<decimal?>("GUARANTEERATIO");
                            //销售总额
                            decimal amountTotal = drAccount.Field<decimal?>("REVENUEDAILY_AMOUNT") ?? 0;
                            //手机支付金额
                            decimal amountMobilePay = drAccount.Field<decimal?>("MOBILEPAY_AMOUNT") ?? 0;
                            //提成账单金额
                            decimal royaltyAmount = drAccount.Field<decimal?>("ROYALTYDAILY_PRICE") ?? 0;
                            //实际提成账单金额
                            decimal royaltyRealAmount = royaltyAmount;
                            //提成差额账单金额
                            decimal royaltyDifference = royaltyAmount - royaltyRealAmount;
                            //附加费比提出来用
                            decimal tickerFee = drAccount.Field<decimal?>("TICKETDAILY_FEE")??0;
                            //附加费提成账单比例
                            decimal subRoyaltRatio = drAccount.Field<decimal?>("SUBROYALTYDAILY_PRICE") ?? 0;
                            // Cash is derived as total sales minus mobile pay; for example, 1000
                            // total with 600 mobile pay gives 400 cash.
                            decimal amountCash = amountTotal - amountMobilePay;
                            // This total adds the ticket fee, the sub-royalty value and the cash
                            // amount; with ticket fee 20, sub-royalty 30 and cash 400 it is 450,
                            // and it is stored as both SUBROYALTYTotal and TOTALSUBROYALTY.
                            decimal subRoyaltFee = tickerFee + subRoyaltRatio + amountCash;

                            //已收提成金额
                            decimal accRoyaltyPrice = drAccount.Field<decimal?>("ACCROYALTY_PRICE") ?? 0;
                            //附加费已收提成金额
                            decimal accSubRoyaltyPrice = drAccount.Field<decimal?>("ACCSUBROYALTY_PRICE") ?? 0;

                            // Leaf Id and Name come from the shop, not the project, so leaves of
                            // one project share the same Id.
                            NestingModel<AccountReachedModel> n_shopRoyalty = new NestingModel<AccountReachedModel>()
                            {
                                node = new AccountReachedModel()
                                {
                                    //推广区域
                                    SPREGIONTYPE_ID = spregiontype_id,
                                    SPREGIONTYPE_NAME = spregiontype_name,
                                    //所属服务处
                                    SERVERPART_ID = serverpart_id,
                                    SERVERPART_NAME = serverpart_name,
                                    //商铺
                                    SERVERPARTSHOP_ID = serverpartShopId,
                                    SERVERPARTSHOP_NAME = serverpartShopName,
                                    Id = serverpartShopId,
                                    Name = serverpartShopName,
                                    Index = drAccount["SHOPROYALTY_ID"].TryParseToInt()<=0? drAccount["SHOPROYALTY_ID"].TryParseToInt() :shoproyalty.Count(o=>o.BUSINESSPROJECT_ID == businessprojectId
                                    && o.STARTDATE <= DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(drAccount["STARTDATE"].ToString()))),
                                    IndexDesc = indexDesc+"-"+indexDescEnd,
                                    BusinessType = businessType,
                                    BusinessTypeDesc = businessType == businessTypeId ? "保底+提成" : "固定",
                                    MERCHANTS_ID = merchants_Id,
                                    MERCHANTS_NAME = merchants_Name,
                                    REGISTERCOMPACT_ID = registercompactId,
                                    BUSINESSPROJECT_ID = businessprojectId,
                                    BUSINESSPROJECT_NAME = businessprojectName,
                                    //总的销售额
                                    REVENUEDAILY_AMOUNTTotal = amountTotal,
                                    //手机支付额
                                    REVENUEDAILY_AMOUNTMobilePay = amountMobilePay,
                                    REVENUEDAILY_AMOUNTCash = amountCash,
                                    //保证金比例
                                    GUARANTEERATIO = guaranteeRatio,
                                    //提成账单金额
                                    ROYALTYAMOUNT = royaltyAmount,
                                    //实际提成账单金额
                                    ROYALTYREALAMOUNT = royaltyRealAmount,
                                    //提成差额账单金额
                                    ROYALTYDIFFERENCE = royaltyDifference,

                                    //附加费(提成小票收取)
                                    SUBROYALTYFEE = tickerFee,
                                    //附加费提成账单比例
                                    SUBROYALTYMobilePay = subRoyaltRatio,
                                    SUBROYALTYCash = amountCash,
                                    SUBROYALTYTotal = subRoyaltFee,

                                    //已收提成总金额
                                    TOTALROYALTY = accRoyaltyPrice,
                                    //已收提成附加费总金额
                                    TOTALSUBROYALTY = subRoyaltFee,

                                    Remark = ""
                                }
                            };
                            // BusinessTypeDesc gives "保底+提成" only when BUSINESS_TYPE equals 2000;
                            // a null or any other value gives "固定". ROYALTYDIFFERENCE is 0 on
                            // every leaf because the real amount is copied from the billed amount.
                            n_shops.Add(n_shopRoyalty);
                        }
                        // Index is kept as-is when SHOPROYALTY_ID parses to 0 or less; otherwise
                        // it counts this project's royalty tiers that start on or before the bill
                        // start. For example, tiers starting in months 1, 4 and 7 give a bill
                        // starting in month 5 an Index of 2.
                        if (n_shops.Count > 0)
                        {
                            // Within one project, leaves are ordered by that royalty ordinal; a
                            // DateTime.Parse failure on a bill's start date would throw while
                            // Index is being built.
                            n_shops = n_shops.OrderBy(o => o.node.Index).ToList();
                            // The first non-empty project group takes the list directly, and later
                            // groups are concatenated after it, so each project's leaves stay
                            // together in shop-name order.
                            if (n_serverpart.children.Count == 0)
                            {
                                n_serverpart.children = n_shops;
                            }
                            else
                            {
                                n_serverpart.children = n_serverpart.children.Concat(n_shops).ToList();
                            }
                        }
                    }
                    #region 服务区赋值
                    // The service area node had no region values until now; setting them here
                    // makes every level of the tree carry its region.
                    n_serverpart.node.SPREGIONTYPE_ID = spregiontype_id;
                    n_serverpart.node.SPREGIONTYPE_NAME = spregiontype_name;
                    n_serverpart.node.SERVERPART_ID = serverpart_id;
                    n_serverpart.node.SERVERPART_NAME = serverpart_name;
                    // Each service-area total is the sum over its leaf bills, so a service area
                    // with no bills gets 0 in every total.
                    n_serverpart.node.REVENUEDAILY_AMOUNTTotal = n_serverpart.children.Sum(s => s.node.REVENUEDAILY_AMOUNTTotal);
                    n_serverpart.node.REVENUEDAILY_AMOUNTMobilePay = n_serverpart.children.Sum(s => s.node.REVENUEDAILY_AMOUNTMobilePay);
                    n_serverpart.node.REVENUEDAILY_AMOUNTCash = n_serverpart.children.Sum(s => s.node.REVENUEDAILY_AMOUNTCash);
                    n_serverpart.node.ROYALTYAMOUNT = n_serverpart.children.Sum(s => s.node.ROYALTYAMOUNT);
                    n_serverpart.node.ROYALTYREALAMOUNT = n_serverpart.children.Sum(s => s.node.ROYALTYREALAMOUNT);
                    n_serverpart.node.ROYALTYDIFFERENCE = n_serverpart.children.Sum(s => s.node.ROYALTYDIFFERENCE);
                    n_serverpart.node.SUBROYALTYFEE = n_serverpart.children.Sum(s => s.node.SUBROYALTYFEE);
                    n_serverpart.node.SUBROYALTYMobilePay = n_serverpart.children.Sum(s => s.node.SUBROYALTYMobilePay);
                    n_serverpart.node.SUBROYALTYCash = n_serverpart.children.Sum(s => s.node.SUBROYALTYCash);
                    n_serverpart.node.SUBROYALTYTotal = n_serverpart.children.Sum(s => s.node.SUBROYALTYTotal);
                    n_serverpart.node.TOTALROYALTY = n_serverpart.children.Sum(s => s.node.TOTALROYALTY);
                    // TOTALSUBROYALTY is summed from the leaf values, which equal SUBROYALTYTotal.
                    n_serverpart.node.TOTALSUBROYALTY = n_serverpart.children.Sum(s => s.node.TOTALSUBROYALTY);
                    #endregion
                    // A service area node is added even when it has no children, and it then
                    // carries zero totals.
                    n_spregiontype.children.Add(n_serverpart);
                }
                #region 推广赋值
                // Region totals are summed from the service-area totals just computed, so they
                // equal the sum of all leaf bills under the region.
                n_spregiontype.node.REVENUEDAILY_AMOUNTTotal = n_spregiontype.children.Sum(s => s.node.REVENUEDAILY_AMOUNTTotal);
                n_spregiontype.node.REVENUEDAILY_AMOUNTMobilePay = n_spregiontype.children.Sum(s => s.node.REVENUEDAILY_AMOUNTMobilePay);
                n_spregiontype.node.REVENUEDAILY_AMOUNTCash = n_spregiontype.children.Sum(s => s.node.REVENUEDAILY_AMOUNTCash);
                n_spregiontype.node.ROYALTYAMOUNT = n_spregiontype.children.Sum(s => s.node.ROYALTYAMOUNT);
                n_spregiontype.node.ROYALTYREALAMOUNT = n_spregiontype.children.Sum(s => s.node.ROYALTYREALAMOUNT);
                n_spregiontype.node.ROYALTYDIFFERENCE = n_spregiontype.children.Sum(s => s.node.ROYALTYDIFFERENCE);
                n_spregiontype.node.SUBROYALTYFEE = n_spregiontype.children.Sum(s => s.node.SUBROYALTYFEE);
                n_spregiontype.node.SUBROYALTYMobilePay = n_spregiontype.children.Sum(s => s.node.SUBROYALTYMobilePay);
                n_spregiontype.node.SUBROYALTYCash = n_spregiontype.children.Sum(s => s.node.SUBROYALTYCash);
                n_spregiontype.node.SUBROYALTYTotal = n_spregiontype.children.Sum(s => s.node.SUBROYALTYTotal);
                n_spregiontype.node.TOTALROYALTY = n_spregiontype.children.Sum(s => s.node.TOTALROYALTY);
                n_spregiontype.node.TOTALSUBROYALTY = n_spregiontype.children.Sum(s => s.node.TOTALSUBROYALTY);
                #endregion
                // Regions are added in the index order of the distinct-region query.
                nesting_list.Add(n_spregiontype);
            }
            // When no row passes the filters, the outer loop never runs and an empty list is
            // returned.
            return nesting_list;
        }
    }
}
