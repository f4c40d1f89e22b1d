/*
 * Builds the reconciliation view for one business project. It loads the project, its royalty
 * segments, revenue recognition intervals, monthly split rows, daily mobile-pay royalty totals and
 * shop expense rows, then walks the requested royalty IDs. For each ID it builds one group node,
 * with one child per recognition interval, and derives revenue, cash, royalty, fee and refund
 * figures for each child from those sources. Group and project totals are sums of their children.
 * When the whole project is shown, the special royalty IDs -1, 0 and -2 join the ID list, and the
 * top node ends with approval flags and a remark that joins per-period refund and settlement
 * amounts.
 */
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        /// <summary>
        /// If the project is not found, an empty model comes back and businessProjectModel is left
        /// as passed in; otherwise businessProjectModel is set to the loaded project at once.
        /// ShopRoyaltyId is a comma list, and blank means every segment. startMonth and endMonth
        /// narrow the income range; when both are blank, placeholder periods and the special IDs
        /// are added. StaffId decides whether the top node may be applied.
        /// </summary>
        public static ReconciliationModel GetReconciliation(SuperMap.RealEstate.ServiceModel.Transaction transaction, int BusinessProjectId, string ShopRoyaltyId, string startMonth, string endMonth, int? StaffId, ref BUSINESSPROJECTModel businessProjectModel)
        {
            // Multiplier for MINTURNOVER and RENTFEE on placeholder periods, so a stored 1.5
            // becomes 15000.
            long _tenthousand = 10000;
            // Captured before ShopRoyaltyId is filled in below, so it still records that the
            // caller asked for all segments; later it allows approved periods to be reused
            // unchanged.
            bool queryAllRoyalty = string.IsNullOrWhiteSpace(ShopRoyaltyId);
            var model = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, BusinessProjectId);
            // No project means nothing to reconcile, and every later step reads this model.
            if (model == null)
            {
                return new ReconciliationModel();
            }
            // Hands the loaded project back to the caller through the ref parameter, and is read
            // in place of model further down.
            businessProjectModel = model;
            var dsMobileTotal = "";
            ReconciliationModel results = new ReconciliationModel()
            {
                BusinessProject_Id = BusinessProjectId,
                BusinessProject_Name = model.BUSINESSPROJECT_NAME,
                RegisterCompact_Id = model.REGISTERCOMPACT_ID,
                SpregionType_Name = model.SPREGIONTYPE_NAME,
                SpregionType_Ids = model.SPREGIONTYPE_IDS,
                ServerPart_Name = model.SERVERPART_NAME,
                ServerPart_Ids = model.SERVERPART_IDS,
                ShopInfo_Name = model.SHOP_NAME,
                Dates = model.PROJECT_STARTDATE?.ToString("yyyy.MM.dd") + "-" + model.PROJECT_ENDDATE?.ToString("yyyy.MM.dd"),
                Project_StartDate = model.PROJECT_STARTDATE,
                Project_EndDate = model.PROJECT_ENDDATE,
                Project_Days = model.PROJECT_DAYS,
                Business_Type = model.BUSINESS_TYPE,
                Settlement_Modes = model.SETTLEMENT_MODES,
                Settlement_Cycle = model.SETTLEMENT_CYCLE,
                Switch_Modes = model.SWITCH_MODES,
                Guarantee_Price = model.GUARANTEE_PRICE,
                Merchants_Name = model.MERCHANTS_NAME,
                Merchants_Id = model.MERCHANTS_ID,
                ServerPartShop_Name = model.SERVERPARTSHOP_NAME,
                ServerPartShop_Id = model.SERVERPARTSHOP_ID,
                BusinessProject_Desc = model.BUSINESSPROJECT_DESC,
                LogList = model.LogList,
                SwitchLogList = model.SwitchLogList
            };
            // Decoration dates stay null when no sub-contract exists; the null comparisons in the
            // interval loop are then false, so no days are excluded.
            DateTime? DecorateStartDate = null;
            DateTime? DecorateEndDate = null;
            var SUBModel = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(transaction, null, businessProjectModel.REGISTERCOMPACT_ID);
            if (SUBModel != null && SUBModel.REGISTERCOMPACTSUB_ID != null)
            {
                if (SUBModel.REGISTERCOMPACTSUB_ID != null)
                {
                    DecorateStartDate = SUBModel.DECORATE_STARTDATE;
                    DecorateEndDate = SUBModel.DECORATE_ENDDATE;
                }
            }


            // Default upper month, such as "202412", for income recognition; .Value throws if the
            // project has no end date.
            var maxstrdate = model.PROJECT_ENDDATE.Value.ToString("yyyyMM");
            // Every royalty segment of the project, ordered by start date, is needed here because
            // later checks for the earliest and latest segment compare against all of them.
            var SHOPROYALTYList = SHOPROYALTYHelper.GetSHOPROYALTYList(transaction, new SearchModel<SHOPROYALTYSearchModel>
            {
                SearchParameter = new SHOPROYALTYSearchModel
                {
                    BUSINESSPROJECT_ID = BusinessProjectId
                },
                PageIndex = 1,
                PageSize = 9999,
                SortStr = "STARTDATE",
            });
            //业态租金变更
            if (SHOPROYALTYList.Count > 0)
            {
                // A blank selection becomes every segment ID, for example "12,15,18".
                if (string.IsNullOrWhiteSpace(ShopRoyaltyId))
                {
                    ShopRoyaltyId = string.Join(",", SHOPROYALTYList.Select(o => o.SHOPROYALTY_ID));
                }

                if (!string.IsNullOrWhiteSpace(ShopRoyaltyId))
                {
                    string[] ids = ShopRoyaltyId.Split(',');
                    var ShopRoyaltyList = SHOPROYALTYList.FindAll(o => ids.Contains(o.SHOPROYALTY_ID.ToString()));
                    // Special IDs are added only when no month range is given, meaning the whole
                    // project is shown.
                    if (string.IsNullOrWhiteSpace(startMonth) && string.IsNullOrWhiteSpace(endMonth))
                    {
                        if (!ids.Contains("-1") || !ids.Contains("0"))
                        {
                            // If a selected segment starts first among all segments, -1 and 0
                            // (whichever are not already there) are put in front, so "12" becomes
                            // "-1,0,12". ids still holds the original split, so these checks do
                            // not see the added values.
                            if (ShopRoyaltyList.Exists(o => SHOPROYALTYList.Count(p => p.STARTDATE < o.STARTDATE) == 0))
                            {
                                ShopRoyaltyId = (!ids.Contains("-1") ? "-1," : "") + (!ids.Contains("0") ? "0," : "") + ShopRoyaltyId;
                            }
                        }

                        if (!ids.Contains("-2"))
                        {
                            // If a selected segment ends last among all segments, -2 is appended,
                            // giving for example "-1,0,12,-2".
                            if (ShopRoyaltyList.Exists(o => SHOPROYALTYList.Count(p => p.ENDDATE > o.ENDDATE) == 0))
                            {
                                ShopRoyaltyId += ",-2";
                            }
                        }
                    }
                    // From here on SHOPROYALTYList holds only the selected segments, so the period
                    // ordinals computed below count within the selection.
                    SHOPROYALTYList = ShopRoyaltyList.OrderBy(o => o.STARTDATE).ToList();
                }
            }


            // Valid revenue confirmations; later they supply the settled amount of a segment and
            // mark it approved.
            var RevenueCheckList = REVENUECONFIRMHelper.GetREVENUECONFIRMList(transaction, new SearchModel<REVENUECONFIRMModel>
            {
                SearchParameter = new REVENUECONFIRMModel
                {
                    BUSINESSPROJECT_ID = BusinessProjectId,
                    REVENUE_VALID=1
                },
                PageIndex=1,
                PageSize=999999
            });


            // Monthly split rows in state 1 for the chosen IDs; ACCOUNT_TYPE 1000 rows feed the
            // royalty, sub-royalty and theory sums of each interval.
            var MoblieList = BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHList(transaction, new SearchModel<BIZPSPLITMONTHModel>
            {
                PageSize = 999999,
                SearchParameter = new BIZPSPLITMONTHModel
                {
                    BIZPSPLITMONTH_STATE = 1,
                    BUSINESSPROJECT_ID = BusinessProjectId,
                    SHOPROYALTY_IDS= ShopRoyaltyId
                }
            });
            
            // Latest split month as a number; if it is later than the project end month, income is
            // recognised up to that month instead.
            var m = MoblieList.Where(o => o.ACCOUNT_TYPE == 1000).Max(o => o.STATISTICS_MONTH).TryParseToInt(0);
            
            if (m > maxstrdate.TryParseToInt(0))
            {
                maxstrdate = MoblieList.Where(o => o.ACCOUNT_TYPE == 1000).Max(o => o.STATISTICS_MONTH);
            }
            List<RevenueRecognitionModel> RevenueRecognitionList;
            // An explicit end month takes priority over maxstrdate and passes the caller's range
            // through.
            if (!string.IsNullOrWhiteSpace(endMonth))
            {
                RevenueRecognitionList = GetProjectPeriodIncome(transaction, BusinessProjectId, ShopRoyaltyId, endMonth, startMonth, 0, 0);
            }
            else
            {
                // When the early-termination ID -2 is included, the range ends at the latest month
                // of its split rows.
                if (!string.IsNullOrWhiteSpace(ShopRoyaltyId) && ShopRoyaltyId.Split(',').Contains("-2"))
                {
                    //提前终止使用支付时间计算
                    var finishList = BIZPSPLITMONTHHelper.GetBIZPSPLITMONTHList(transaction, new SearchModel<BIZPSPLITMONTHModel>
                    {
                        SearchParameter = new BIZPSPLITMONTHModel
                        {
                            BUSINESSPROJECT_ID = BusinessProjectId,
                            SHOPROYALTY_ID = -2,
                            ACCOUNT_TYPE=1000,
                            BIZPSPLITMONTH_STATE=1
                        },
                        SortStr= "STATISTICS_MONTH desc"
                    });
                    if (finishList.Count > 0)
                    {
                        // Strips the separator so the month matches the yyyyMM form of maxstrdate,
                        // such as "2024/03" to "202403".
                        maxstrdate = finishList.Max(o=>o.STATISTICS_MONTH).Replace("/","");
                    }
                }
                // No range given, so income runs from the start up to maxstrdate.
                RevenueRecognitionList = GetProjectPeriodIncome(transaction, BusinessProjectId, ShopRoyaltyId, maxstrdate, "",0,0);
            }


            DataTable CostCenterList = null;
            // Daily mobile-pay royalty totals are fetched only when the project has shops.
            // Otherwise CostCenterList stays null and only the monthly split rows give the
            // royalty.
            if (!string.IsNullOrWhiteSpace(model.SERVERPARTSHOP_ID))
            {
                // IndexDesc holds "yyyy.MM.dd-yyyy.MM.dd". Because this fixed-width text sorts in
                // date order, taking the string Min of the starts and the Max of the ends gives
                // the full date span.
                var startIndex = RevenueRecognitionList.Min(o => o.IndexDesc.Split('-')[0]);

                var endIndex = RevenueRecognitionList.Max(o => o.IndexDesc.Split('-')[1]);

                dsMobileTotal = @"SELECT 
                        STATISTICS_DATE,SUM(ROYALTY_PRICE) AS ROYALTY_PRICE 
                    FROM 
                        PLATFORM_DASHBOARD.T_MOBILEPAYSHARE 
                    WHERE 
                        MOBILEPAYSHARE_STATE = 1 AND 
                        SERVERPARTSHOP_ID IN ({0}) AND 
                        STATISTICS_DATE BETWEEN {1} AND {2} 
                    GROUP BY 
                        STATISTICS_DATE";
                // Each shop ID goes through TryParseToInt with default 0 before it is placed in
                // the IN list, and the dates become yyyyMMdd numbers for the BETWEEN test.
                dsMobileTotal = string.Format(dsMobileTotal, string.Join(",", model.SERVERPARTSHOP_ID.Split(',').Select(o => o.TryParseToInt(0))), DateTime.Parse(startIndex).ToString("yyyyMMdd"), DateTime.Parse(endIndex).ToString("yyyyMMdd"));
                CostCenterList = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(dsMobileTotal);
            }


            // Expense rows joined to their project split rows, with the month cut to yyyyMM so the
            // per-month Compute filters below can match it. Rows are limited to the chosen segment
            // IDs when there are any.
            var sql = string.Format(@"SELECT   		                
 		        B.STARTDATE,B.ENDDATE,B.SHOPROYALTY_ID,B.BUSINESSPROJECT_ID,
                B.REVENUEDAILY_AMOUNT,B.ROYALTY_PRICE,A.SHOPEXPENSE_TYPE,
                SUBSTR(A.STATISTICS_MONTH,1,6) AS STATISTICS_MONTH
            FROM  
                HIGHWAY_STORAGE.T_SHOPEXPENSE A, 
                PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B
            WHERE 
 		        B.BUSINESSPROJECTSPLIT_STATE = 1 AND
                A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID {0}",
                string.Format(" AND B.BUSINESSPROJECT_ID ={0}", BusinessProjectId) +
                    (!string.IsNullOrWhiteSpace(ShopRoyaltyId) ? " AND B.SHOPROYALTY_ID IN (" + string.Join(",", ShopRoyaltyId.Split(',').Select(o => o.TryParseToInt(0))) + ")" : "")
                );

            DataTable ShopExpense = new SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
            //启动之前物业费，房屋租金
            var ProjectPeriodAccount = GetProjectPeriodAccount(transaction, BusinessProjectId, ShopRoyaltyId, "");
            // Keeps Split safe; an empty string yields one empty ID, and that ID matches no
            // segment and is not "0", so it is skipped.
            if (string.IsNullOrWhiteSpace(ShopRoyaltyId))
            {
                ShopRoyaltyId = "";
            }
            //有新旧租约的情况,,如果是0 则取业态配置的时间   //关联最新合同时间
            string[] roIds = ShopRoyaltyId.Split(',');
            // One pass per royalty ID, and each pass adds at most one group node to the result.
            for (var z=0;z< roIds.Length;z++)
            {
                var RoyaltyId = roIds[z];
                // Recognition intervals of this segment; when there are none, a placeholder may be
                // added or the ID skipped.
                var list = RevenueRecognitionList.FindAll(o => o.ShopRoyaltyId == RoyaltyId.TryParseToInt(0));
                if (list.Count == 0)
                {
                    // IDs that are not real segments: only "0" may get a decoration placeholder,
                    // and only when no -1 or 0 intervals were recognised.
                    if (!SHOPROYALTYList.Exists(o => o.SHOPROYALTY_ID == RoyaltyId.TryParseToInt(0)))
                    {
                        if (RoyaltyId != "0")
                        {
                            continue;
                        }
                        if (RevenueRecognitionList.Exists(o => o.ShopRoyaltyId == -1 || o.ShopRoyaltyId == 0))
                        {
                            continue;
                        }

                        if (string.IsNullOrWhiteSpace(startMonth) && string.IsNullOrWhiteSpace(endMonth))
                        {
                            //装修期
                            var decorateStart = DecorateStartDate ?? businessProjectModel.PROJECT_STARTDATE.Value.AddDays(-30);
                            // Without contract dates the decoration period defaults to the 30 days
                            // before project start; a start of 2024.03.01 gives
                            // 2024.01.31-2024.02.29.
                            var decorateEnd = DecorateEndDate ?? businessProjectModel.PROJECT_STARTDATE.Value.AddDays(-1);
                            results.ProjectPeriodList.children.Add(new NestingModel<AlsaRen.Common.Model.ReconciliationItemModel>
                            {
                                node = new AlsaRen.Common.Model.ReconciliationItemModel
                                {
                                    ShopRoyalty_Id = RoyaltyId.TryParseToInt(0),
                                    PeriodIndex = 0,
                                    PeriodDesc = decorateStart.ToString("yyyy.MM.dd") + "-" + decorateEnd.ToString("yyyy.MM.dd"),
                                    StartDate = decorateStart.ToString("yyyy.MM.dd"),
                                    EndDate = decorateEnd.ToString("yyyy.MM.dd"),
                                    PeriodIndexStr = "装修期",
                                    RevenueAmount = 0,
                                    GuaranteeFee = 0,
                                    TotalFee = 0,
                                    ReceivableAmount = 0,
                                    RefundSupplement = 0,
                                    IsApplySuccess = true
                                }
                            });
                            continue;
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(startMonth) && string.IsNullOrWhiteSpace(endMonth))
                    {
                        // A real segment with no recognised intervals yet gets a header-only
                        // placeholder built from its contract terms. Its ordinal is the number of
                        // selected segments starting on or before it, so the third one is labelled
                        // "第3期".
                        var ShopRoyaltyInfo = SHOPROYALTYList.Find(o => o.SHOPROYALTY_ID == RoyaltyId.TryParseToInt(0));
                        // For business type 2000 the placeholder shows RENTFEE scaled by 10000 as
                        // MinturnOver and has no guarantee ratio; other types use MINTURNOVER
                        // scaled by 10000 together with GUARANTEERATIO.
                        if (businessProjectModel.BUSINESS_TYPE == 2000)
                        {
                            results.ProjectPeriodList.children.Add(new NestingModel<AlsaRen.Common.Model.ReconciliationItemModel>
                            {
                                node = new AlsaRen.Common.Model.ReconciliationItemModel
                                {
                                    ShopRoyalty_Id = RoyaltyId.TryParseToInt(0),
                                    PeriodIndex = SHOPROYALTYList.Count(o => o.STARTDATE <= ShopRoyaltyInfo.STARTDATE),
                                    PeriodDesc = ShopRoyaltyInfo.STARTDATE.Value.ToString("yyyy.MM.dd") + "-" + ShopRoyaltyInfo.ENDDATE.Value.ToString("yyyy.MM.dd"),
                                    StartDate = ShopRoyaltyInfo.STARTDATE.Value.ToString("yyyy.MM.dd"),
                                    EndDate = ShopRoyaltyInfo.ENDDATE.Value.ToString("yyyy.MM.dd"),
                                    PeriodIndexStr = "第" + SHOPROYALTYList.Count(o => o.STARTDATE <= ShopRoyaltyInfo.STARTDATE).ToString() + "期",
                                    MinturnOver = (decimal?)(ShopRoyaltyInfo.RENTFEE * _tenthousand),
                                    AllowApply = false,
                                    IsApplySuccess = false
                                }
                            });
                            continue;
                        }
                        results.ProjectPeriodList.children.Add(new NestingModel<AlsaRen.Common.Model.ReconciliationItemModel>
                        {
                            node = new AlsaRen.Common.Model.ReconciliationItemModel
                            {
                                ShopRoyalty_Id = RoyaltyId.TryParseToInt(0),
                                PeriodIndex = SHOPROYALTYList.Count(o => o.STARTDATE <= ShopRoyaltyInfo.STARTDATE),
                                PeriodDesc = ShopRoyaltyInfo.STARTDATE.Value.ToString("yyyy.MM.dd") + "-" + ShopRoyaltyInfo.ENDDATE.Value.ToString("yyyy.MM.dd"),
                                StartDate = ShopRoyaltyInfo.STARTDATE.Value.ToString("yyyy.MM.dd"),
                                EndDate = ShopRoyaltyInfo.ENDDATE.Value.ToString("yyyy.MM.dd"),
                                PeriodIndexStr = "第" + SHOPROYALTYList.Count(o => o.STARTDATE <= ShopRoyaltyInfo.STARTDATE).ToString() + "期",
                                MinturnOver = (decimal?)ShopRoyaltyInfo.MINTURNOVER * _tenthousand,
                                GuaranteeRatio = (decimal?)ShopRoyaltyInfo.GUARANTEERATIO,
                                AllowApply = false,
                                IsApplySuccess = false
                            }
                        });
                        continue;
                    }
                }

                // When all segments were requested, a period already approved in the period
                // records is returned as stored, and nothing is recomputed.
                if (queryAllRoyalty && ProjectPeriodAccount.ProjectPeriodList != null)
                {
                    if (ProjectPeriodAccount.ProjectPeriodList.Exists(o => o.node.IsApplySuccess && o.node.ShopRoyalty_Id == RoyaltyId.TryParseToInt(0)))
                    {
                        results.ProjectPeriodList.children.Add(ProjectPeriodAccount.ProjectPeriodList.Find(o => o.node.IsApplySuccess && o.node.ShopRoyalty_Id == RoyaltyId.TryParseToInt(0)));
                        continue;
                    }
                }

                // The last interval in descending IndexDesc order is the latest, and it supplies
                // the group's PeriodIndex.
                var latestInterval = list.OrderByDescending(o => o.IndexDesc).ToList()[0];

                NestingModel<ReconciliationItemModel> fee = new NestingModel<ReconciliationItemModel>();
                fee.node = new AlsaRen.Common.Model.ReconciliationItemModel();
                fee.node.ShopRoyalty_Id = RoyaltyId.TryParseToInt(0);
                fee.node.PeriodIndex = latestInterval.Index;
                // The group runs from the earliest interval start to the segment's contract end
                // date, or to the latest interval end for special IDs that have no segment record.
                fee.node.StartDate = list.Min(o => o.IndexDesc).Split('-')[0];
                fee.node.EndDate = SHOPROYALTYList.Exists(o => o.SHOPROYALTY_ID == RoyaltyId.TryParseToInt(0)) ? SHOPROYALTYList.Find(o => o.SHOPROYALTY_ID == RoyaltyId.TryParseToInt(0)).ENDDATE.Value.ToString("yyyy.MM.dd") : list.Max(o => o.IndexDesc).Split('-')[1];
                fee.node.PeriodIndexStr = list[0].IndexStr;
                fee.node.GuaranteeRatio = list[0].GUARANTEERATIO;
                fee.children = new List<NestingModel<ReconciliationItemModel>>();
                fee.node.PeriodDesc = fee.node.StartDate + "-" + fee.node.EndDate;
                // Approval ID and settlement state come from the stored period when all segments
                // are shown; otherwise the state starts at 0.
                if (queryAllRoyalty && ProjectPeriodAccount.ProjectPeriodList != null && ProjectPeriodAccount.ProjectPeriodList.Exists(o => o.node.ShopRoyalty_Id == RoyaltyId.TryParseToInt(0)))
                {
                    var p = ProjectPeriodAccount.ProjectPeriodList.Find(o => o.node.ShopRoyalty_Id == RoyaltyId.TryParseToInt(0));
                    fee.node.BusinessApprovalId = p.node.BusinessApprovalId;
                    fee.node.SettlementState = p.node.SettlementState;
                }
                else
                {
                    fee.node.SettlementState = 0;
                }
   

                // Intervals without an index fall back to the numeric ID, so special groups get
                // -1, 0 or -2.
                if (fee.node.PeriodIndex == null)
                {
                    fee.node.PeriodIndex = RoyaltyId.TryParseToInt(0);
                }
                // Holds the previous interval. Revenue and mobile-pay figures are read as running
                // totals, so each child keeps only the increase since that interval.
                RevenueRecognitionModel fee_s = null;
                foreach (var add in list.OrderBy(o => o.IndexDesc))
                {
                    var StartDate = add.IndexDesc.Split('-')[0];
                    var key = add.IndexDesc.Split('-')[1];
                    // Split rows for the interval's start month; "2024.05.01" is turned into
                    // "2024/05" to match STATISTICS_MONTH.
                    var dr = MoblieList.FindAll(o => o.STATISTICS_MONTH == StartDate.Replace(".", "/").Substring(0, 7) && o.SHOPROYALTY_ID == RoyaltyId.TryParseToInt(0));
                    // Example: running revenue totals of 100 and then 250 give child revenue of
                    // 100 and then 150.
                    var fmp = add.REVENUEDAILY_AMOUNTTotal;
                    var fpf = add.MOBILEPAY_AMOUNT.GetValueOrDefault() + add.MOBILEPAY_CORRECT.GetValueOrDefault();
                    if (fee_s != null)
                    {
                        fmp = fmp - fee_s.REVENUEDAILY_AMOUNTTotal;
                        fpf = fpf - (fee_s.MOBILEPAY_AMOUNT.GetValueOrDefault() + fee_s.MOBILEPAY_CORRECT.GetValueOrDefault());
                    }

                    // Cash is what remains of the interval's revenue after mobile payment.
                    var fpp = fmp - fpf;
                    decimal minRoyalty = 0;
                    // An interval overlapping the decoration period sums daily royalty only for
                    // the days outside it. When the decoration dates are null these comparisons
                    // are false, so the whole interval is summed.
                    if (DateTime.Parse(StartDate) <= DecorateEndDate && DateTime.Parse(key) >= DecorateStartDate)
                    {
                        minRoyalty = CostCenterList.Compute("sum(ROYALTY_PRICE)", $"({"STATISTICS_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd")} and STATISTICS_DATE < {DecorateStartDate.Value.ToString("yyyyMMdd")}) or ({"STATISTICS_DATE > " + DecorateEndDate.Value.ToString("yyyyMMdd")} and STATISTICS_DATE <= {DateTime.Parse(key).ToString("yyyyMMdd")})").TryParseToDecimal(0);
                    }
                    else if (CostCenterList!=null)
                    {
                        minRoyalty = CostCenterList.Compute("sum(ROYALTY_PRICE)", $"{"STATISTICS_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd")} and STATISTICS_DATE <= {DateTime.Parse(key).ToString("yyyyMMdd")}").TryParseToDecimal(0);
                    }

                    // A zero daily sum, including when no daily table exists, falls back to the
                    // month's split royalty.
                    if (minRoyalty == 0)
                    {
                        minRoyalty = dr.Where(o => o.ACCOUNT_TYPE == 1000).Sum(o => o.ROYALTY_PRICE).TryParseToDecimal(0);
                    }
                    //应缴营业分成
                    var fcr = dr.Where(o => o.ACCOUNT_TYPE == 1000).Sum(o => o.SUBROYALTY_PRICE).TryParseToDecimal(0);
                    //应营业理论金额
                    var fpt = dr.Where(o => o.ACCOUNT_TYPE == 1000).Sum(o => o.ROYALTY_THEORY).TryParseToDecimal(0);
                    //提成考核理论金额
                    var frt = dr.Where(o => o.ACCOUNT_TYPE == 1000).Sum(o => o.SUBROYALTY_THEORY).TryParseToDecimal(0);
                    // Each expense type for this segment and month is summed and its sign flipped:
                    // 5000 feeds PropertyFee, 3000 HouseRent, 6000 BreachPenalty, 2000
                    // ElectricityCharge, 1000 WaterCharge and 9999 OtherFee.
                    var fsp = ShopExpense.Compute("sum(REVENUEDAILY_AMOUNT)", "SHOPROYALTY_ID = " + RoyaltyId + " and STATISTICS_MONTH = " + StartDate.Replace(".", "").Substring(0, 6) + " and SHOPEXPENSE_TYPE = 5000");

                    var pp = -fsp.TryParseToDecimal(0);
                    var pk = -ShopExpense.Compute("sum(REVENUEDAILY_AMOUNT)", "SHOPROYALTY_ID = " + RoyaltyId + " and SHOPEXPENSE_TYPE = 3000 and STATISTICS_MONTH = " + StartDate.Replace(".", "").Substring(0, 6)).TryParseToDecimal(0);
                    decimal? fr = -ShopExpense.Compute("sum(REVENUEDAILY_AMOUNT)", "SHOPROYALTY_ID = " + RoyaltyId + " and SHOPEXPENSE_TYPE = 6000 and STATISTICS_MONTH = " + StartDate.Replace(".", "").Substring(0, 6)).TryParseToDecimal(0);
                    var fk = -ShopExpense.Compute("sum(REVENUEDAILY_AMOUNT)", "SHOPROYALTY_ID = " + RoyaltyId + " and SHOPEXPENSE_TYPE = 2000 and STATISTICS_MONTH = " + StartDate.Replace(".", "").Substring(0, 6)).TryParseToDecimal(0);
                    var first = -ShopExpense.Compute("sum(REVENUEDAILY_AMOUNT)", "SHOPROYALTY_ID = " + RoyaltyId + " and SHOPEXPENSE_TYPE = 1000 and STATISTICS_MONTH = " + StartDate.Replace(".", "").Substring(0, 6)).TryParseToDecimal(0);
                    var fy = -ShopExpense.Compute("sum(REVENUEDAILY_AMOUNT)", "SHOPROYALTY_ID = " + RoyaltyId + " and SHOPEXPENSE_TYPE = 9999 and STATISTICS_MONTH = " + StartDate.Replace(".", "").Substring(0, 6)).TryParseToDecimal(0);
                    // When the minimum turnover equals the monthly total income, the whole RENTFEE
                    // is used. Otherwise it is prorated: RENTFEE 120000 over 3 months gives 10000
                    // × 3 = 30000.
                    decimal fi = add.MINTURNOVER == add.MonthlyTotalIncome ? (add.RENTFEE.Value) : Math.Round(Math.Round(add.RENTFEE.Value / 12, 2) * add.MonthlyCount.GetValueOrDefault(), 2);

                    //营业额保底
                    var fff = fi;
                    var fer = add.GUARANTEERATIO;
                    // Like revenue, the guarantee and receivable figures are cumulative, so
                    // amounts already placed in earlier children are subtracted; 30000 after 20000
                    // leaves 10000.
                    var pokp = fff - fee.children.Sum(o => o.node.MinturnOver);
                    var po = add.RECEIVABLEAMOUNT - fee.children.Sum(o => o.node.GuaranteeFee);
                    // Sum of all flipped expense amounts for the month, shown as TotalFee.
                    decimal st = pp + pk + fr.GetValueOrDefault() + fk + first + fy;
                    // Shared filter for the paid-fee sums; the start date is reparsed to produce
                    // the yyyyMM month.
                    var q = "SHOPROYALTY_ID = " + RoyaltyId + " and STATISTICS_MONTH = " + DateTime.Parse(StartDate.Replace(".", "/")).ToString("yyyyMM");
                    // Paid amount covers expense types 9000 through 9998.
                    var fv = ShopExpense.Compute("sum(ROYALTY_PRICE)", q + " and SHOPEXPENSE_TYPE >= 9000 and SHOPEXPENSE_TYPE < 9999").TryParseToDecimal(0);

                    // Receivable is the month's fees plus its share of the guarantee.
                    var fvp = st + po;

                    // RentPayment is the royalty left after fees.
                    var fw = minRoyalty - st;
                    //退补收

                    var ff = minRoyalty - fvp + fv;
                    // RefundSupplement works out as royalty − receivable + paid. For example,
                    // royalty 50000, fees 2000, guarantee 40000 and paid 5000 give 50000 − 42000 +
                    // 5000 = 13000. PaidFee_9099 sums exactly types 9000 and 9099.
                    NestingModel<AlsaRen.Common.Model.ReconciliationItemModel> node = new NestingModel<AlsaRen.Common.Model.ReconciliationItemModel>
                    {
                        node = new AlsaRen.Common.Model.ReconciliationItemModel
                    {

                        ShopRoyalty_Id = fee.node.ShopRoyalty_Id,
                        PeriodDesc = StartDate + "-" + key,
                        StartDate = StartDate,
                        EndDate = key,
                        BusinessType= businessProjectModel.BUSINESS_TYPE,
                        MobilePayAmount = fpf,
                        CashAmount = fpp,
                        RevenueAmount = fmp,
                        GuaranteeRatio = fer,
                        GuaranteeFee = po,
                        MinturnOver = pokp,
                        RoyaltyAmount = minRoyalty,
                        SubroyaltyAmount = fcr,
                        SubroyaltyTheory = frt,
                        RoyaltyTheory = fpt,
                        PropertyFee = pp,
                        HouseRent = pk,
                        BreachPenalty = fr,
                        ElectricityCharge = fk,
                        WaterCharge = first,
                        OtherFee = fy,
                        TotalFee = st,
                        PaidFee = fv,
                        PaidFee_9010 = ShopExpense.Compute("sum(ROYALTY_PRICE)", q + " and SHOPEXPENSE_TYPE = 9010").TryParseToDecimal(0),
                        PaidFee_9020 = ShopExpense.Compute("sum(ROYALTY_PRICE)", q + " and SHOPEXPENSE_TYPE = 9020").TryParseToDecimal(0),
                        PaidFee_9030 = ShopExpense.Compute("sum(ROYALTY_PRICE)", q + " and SHOPEXPENSE_TYPE = 9030").TryParseToDecimal(0),
                        PaidFee_9050 = ShopExpense.Compute("sum(ROYALTY_PRICE)", q + " and SHOPEXPENSE_TYPE = 9050").TryParseToDecimal(0),
                        PaidFee_9090 = ShopExpense.Compute("sum(ROYALTY_PRICE)", q + " and SHOPEXPENSE_TYPE = 9090").TryParseToDecimal(0),
                        PaidFee_9099 = ShopExpense.Compute("sum(ROYALTY_PRICE)", q + " and SHOPEXPENSE_TYPE in (9000,9099)").TryParseToDecimal(0),
                        ReceivableAmount = fvp,
                        RentPayment = fw,
                        RefundSupplement = ff,
                        IsApplySuccess = add.Approvalstate == 9,
                        BusinessApprovalId = add.BusinessApprovalId
                    }
                    };
                    fee.children.Add(node);
                    // Recorded only after the child is built, so the next interval subtracts this
                    // one's running totals.
                    fee_s = add;
                }
                // PeriodDesc starts with a fixed-width date, so sorting the text sorts the
                // children by date.
                fee.children = fee.children.OrderBy(o => o.node.PeriodDesc).ToList();
                fee.node.MinturnOver = fee.children.Sum(s => s.node.MinturnOver);
                fee.node.RevenueAmount = fee.children.Sum(s => s.node.RevenueAmount);
                fee.node.GuaranteeFee = fee.children.Sum(s => s.node.GuaranteeFee);
                fee.node.PropertyFee = fee.children.Sum(s => s.node.PropertyFee);
                fee.node.HouseRent = fee.children.Sum(s => s.node.HouseRent);
                fee.node.BreachPenalty = fee.children.Sum(s => s.node.BreachPenalty);
                fee.node.ElectricityCharge = fee.children.Sum(s => s.node.ElectricityCharge);
                fee.node.WaterCharge = fee.children.Sum(s => s.node.WaterCharge);
                fee.node.OtherFee = fee.children.Sum(s => s.node.OtherFee);
                fee.node.TotalFee = fee.children.Sum(s => s.node.TotalFee);
                fee.node.PaidFee = fee.children.Sum(s => s.node.PaidFee);
                fee.node.PaidFee_9010 = fee.children.Sum(s => s.node.PaidFee_9010);
                fee.node.PaidFee_9020 = fee.children.Sum(s => s.node.PaidFee_9020);
                fee.node.PaidFee_9030 = fee.children.Sum(s => s.node.PaidFee_9030);
                fee.node.PaidFee_9050 = fee.children.Sum(s => s.node.PaidFee_9050);
                fee.node.PaidFee_9090 = fee.children.Sum(s => s.node.PaidFee_9090);
                fee.node.PaidFee_9099 = fee.children.Sum(s => s.node.PaidFee_9099);
                fee.node.ReceivableAmount = fee.children.Sum(s => s.node.ReceivableAmount.GetValueOrDefault());
                fee.node.MobilePayAmount = fee.children.Sum(s => s.node.MobilePayAmount);
                fee.node.CashAmount = fee.children.Sum(s => s.node.CashAmount);
                fee.node.RoyaltyAmount = fee.children.Sum(s => s.node.RoyaltyAmount);
                fee.node.SubroyaltyAmount = fee.children.Sum(s => s.node.SubroyaltyAmount);
                fee.node.RoyaltyTheory = fee.children.Sum(s => s.node.RoyaltyTheory);
                fee.node.SubroyaltyTheory = fee.children.Sum(s => s.node.SubroyaltyTheory);
                // Rent payment is kept only per interval, and is cleared on the group.
                fee.node.RentPayment = null;

                // The group refund is shown only after the group's end date has passed, meaning it
                // ended yesterday or earlier; on 2024.06.10 an end of 2024.06.09 qualifies.
                var enddate = DateTime.Now;
                enddate=enddate.Date;
                if (enddate.AddDays(-1) >= fee.node.EndDate.Replace(".", "/").TryParseToDateTime())
                {
                    fee.node.RefundSupplement = fee.node.RoyaltyAmount - fee.node.ReceivableAmount + fee.node.PaidFee;
                }
                else
                {
                    fee.node.RefundSupplement = null;
                }

                // A confirmation record with a blank BUSINESS_MONTH gives the settled amount and
                // marks the group approved. Without one, the group is approved only if every
                // interval has Approvalstate 9.
                if (RevenueCheckList.Exists(s => s.SHOPROYALTY_ID == RoyaltyId.TryParseToInt(0)))
                {
                    fee.node.ApplySuccessRefundSupplement = RevenueCheckList.Find(o => o.SHOPROYALTY_ID == RoyaltyId.TryParseToInt(0) && string.IsNullOrWhiteSpace(o.BUSINESS_MONTH)).LIQUIDATION_AMOUNT.TryParseToDecimal(0);
                    fee.node.IsApplySuccess = true;
                }
                else if (!list.Exists(o => o.Approvalstate.TryParseToInt(0) != 9))
                {
                    fee.node.IsApplySuccess = true;
                }
                else 
                {
                    fee.node.IsApplySuccess = false;
                }


                results.ProjectPeriodList.children.Add(fee);
            }

            // Decoration placeholders are left out of the project totals; they hold zeros anyway,
            // except that their IsApplySuccess is true.
            var childrenList = results.ProjectPeriodList.children.Where(s => s.node.PeriodIndexStr != "装修期").ToList();
            results.ProjectPeriodList.node.MinturnOver = childrenList.Sum(s => s.node.MinturnOver.GetValueOrDefault());
            results.ProjectPeriodList.node.GuaranteeFee = childrenList.Sum(s => s.node.GuaranteeFee.GetValueOrDefault());
            results.ProjectPeriodList.node.GuaranteeRatio = childrenList.FirstOrDefault()?.node.GuaranteeRatio;
            results.ProjectPeriodList.node.PropertyFee = childrenList.Sum(s => s.node.PropertyFee);
            results.ProjectPeriodList.node.HouseRent = childrenList.Sum(s => s.node.HouseRent);
            results.ProjectPeriodList.node.BreachPenalty = childrenList.Sum(s => s.node.BreachPenalty);
            results.ProjectPeriodList.node.ElectricityCharge = childrenList.Sum(s => s.node.ElectricityCharge);
            results.ProjectPeriodList.node.WaterCharge = childrenList.Sum(s => s.node.WaterCharge);
            results.ProjectPeriodList.node.OtherFee = childrenList.Sum(s => s.node.OtherFee.GetValueOrDefault());
            results.ProjectPeriodList.node.TotalFee = childrenList.Sum(s => s.node.TotalFee.GetValueOrDefault());
            results.ProjectPeriodList.node.PaidFee = childrenList.Sum(s => s.node.PaidFee.GetValueOrDefault());
            results.ProjectPeriodList.node.PaidFee_9010 = childrenList.Sum(s => s.node.PaidFee_9010);
            results.ProjectPeriodList.node.PaidFee_9020 = childrenList.Sum(s => s.node.PaidFee_9020);
            results.ProjectPeriodList.node.PaidFee_9030 = childrenList.Sum(s => s.node.PaidFee_9030);
            results.ProjectPeriodList.node.PaidFee_9050 = childrenList.Sum(s => s.node.PaidFee_9050);
            results.ProjectPeriodList.node.ReceivableAmount = childrenList.Sum(s => s.node.ReceivableAmount.GetValueOrDefault());
            results.ProjectPeriodList.node.RevenueAmount = childrenList.Sum(s => s.node.RevenueAmount);
            results.ProjectPeriodList.node.MobilePayAmount = childrenList.Sum(s => s.node.MobilePayAmount);
            results.ProjectPeriodList.node.CashAmount = childrenList.Sum(s => s.node.CashAmount);
            results.ProjectPeriodList.node.RoyaltyAmount = childrenList.Sum(s => s.node.RoyaltyAmount);
            results.ProjectPeriodList.node.SubroyaltyAmount = childrenList.Sum(s => s.node.SubroyaltyAmount);
            results.ProjectPeriodList.node.RoyaltyTheory = childrenList.Sum(s => s.node.RoyaltyTheory);
            results.ProjectPeriodList.node.SubroyaltyTheory = childrenList.Sum(s => s.node.SubroyaltyTheory);
            results.ProjectPeriodList.node.RentPayment = null;
            // Sum of refunds minus sum of settled amounts; null child values are skipped by Sum.
            results.ProjectPeriodList.node.RefundSupplement = (childrenList.Sum(s => s.node.RefundSupplement) - childrenList.Sum(s => s.node.ApplySuccessRefundSupplement));

            var approvalRoute = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, 11, 1000, 1, false, results.ServerPart_Ids, "");
            // Only a staff member listed on the approval route may apply. Even then, applying is
            // allowed only when every real segment group (ID > 0) is already approved.
            if (StaffId != null && approvalRoute != null && !string.IsNullOrWhiteSpace(approvalRoute.APPROVALSTAFF_ID) && approvalRoute.APPROVALSTAFF_ID.Split(',').Contains(StaffId.ToString()))
            {
                results.ProjectPeriodList.node.IsApplySuccess = true;
                results.ProjectPeriodList.node.AllowApply = !results.ProjectPeriodList.children.Exists(o => o.node.ShopRoyalty_Id > 0 && !o.node.IsApplySuccess);
            }
            else
            {
                results.ProjectPeriodList.node.AllowApply = false;
            }

            // The before-start and after-end groups are found by the labels their recognition
            // intervals carry, not by ID.
            var before = results.ProjectPeriodList.children.FirstOrDefault(s => s.node.PeriodIndexStr == "项目开始前");
            var last = results.ProjectPeriodList.children.FirstOrDefault(s => s.node.PeriodIndexStr == "项目结束后");
            // Real segment groups only; the special IDs are folded into them below.
            List<NestingModel<AlsaRen.Common.Model.ReconciliationItemModel>> Zqs = results.ProjectPeriodList.children.Where(s => s.node.ShopRoyalty_Id > 0).ToList();
            // Each segment group gets a label, a refund figure and a settled figure. An approved
            // group uses its settled amount instead of the computed refund.
            var list2 = Zqs.Select<NestingModel<AlsaRen.Common.Model.ReconciliationItemModel>, (string PeriodIndexStr, decimal? RefundSupplement, decimal ApplySuccessRefundSupplement)>(s =>
            {
                // Period 1 also takes in the before-start group's amount, and a group whose
                // PeriodIndex equals its one-based position takes in the after-end amount; in both
                // cases nulls count as 0.
                if (s.node.PeriodIndex == 1 && before !=null)
                {
                    return (s.node.PeriodIndexStr, (s.node.IsApplySuccess?s.node.ApplySuccessRefundSupplement: s.node.RefundSupplement).GetValueOrDefault() + (before.node.IsApplySuccess ? before.node.ApplySuccessRefundSupplement : before.node.RefundSupplement).GetValueOrDefault(), s.node.ApplySuccessRefundSupplement.GetValueOrDefault() + before.node.ApplySuccessRefundSupplement.GetValueOrDefault());
                }else if (s.node.PeriodIndex == Zqs.IndexOf(s) + 1&& last != null)
                {
                    return (s.node.PeriodIndexStr, (s.node.IsApplySuccess ? s.node.ApplySuccessRefundSupplement : s.node.RefundSupplement).GetValueOrDefault() + (last.node.IsApplySuccess ? last.node.ApplySuccessRefundSupplement : last.node.RefundSupplement).GetValueOrDefault(), s.node.ApplySuccessRefundSupplement.GetValueOrDefault() + last.node.ApplySuccessRefundSupplement.GetValueOrDefault());
                }
                // The plain case keeps a null refund, so that group is left out of the refund part
                // of the remark.
                return (s.node.PeriodIndexStr, s.node.IsApplySuccess ? s.node.ApplySuccessRefundSupplement : s.node.RefundSupplement, s.node.ApplySuccessRefundSupplement.GetValueOrDefault());
            }).ToList();

            // The refund parts are joined with "+", then "-", then the settled parts joined with
            // "-". With no settled parts, "A退补款(100)+B退补款(200)-" loses its trailing "-".
            results.ProjectPeriodList.node.Remark = (list2.Where(s => s.RefundSupplement != null).Select(s => $"{s.PeriodIndexStr.Replace(" ", "")}退补款({s.RefundSupplement})").JoinAsString("+") + "-" + list2.Where(s =>s.ApplySuccessRefundSupplement != 0).Select(s => $"{s.PeriodIndexStr.Replace(" ", "")}结算款({s.ApplySuccessRefundSupplement})").JoinAsString("-")).TrimEnd('-');
            return results;
        }
    }
}
