/*
 * Builds the monthly revenue-recognition ledger for one business project. It loads the project,
 * its contract deposit and decoration dates, and resolves a tax rate, then reads two DataTables:
 * the active monthly split rows and the approval rows tied to them. Both later passes filter these
 * two tables in memory. A first pass emits rows for split data filed under the pseudo period ids
 * -1, 0 and -2. A second pass walks each real shop royalty period month by month, deriving rent,
 * royalty and period income with and without tax; both passes stop at StatisticsMonth and the
 * result is returned newest range first.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.Interface;
using SuperMap.RealEstate.Contract.Storage.Model;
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
        /// 获取商铺租金收入账
        /// </summary>
        public static List<RevenueRecognitionModel> GetProjectPeriodIncome(Transaction transaction, int BusinessProjectId, string ShopRoyaltyId, string StatisticsMonth, string StatisticsMonthStart, decimal MobilePayCorrect = 0, decimal CashPayCorrect = 0)
        {
            // Round_N is the percentage base used only in the tier-detail branch for BUSINESS_TYPE
            // 3000. There the stored detail ratio is subtracted from it, and the product is
            // divided by it again.
            int Round_N = 100;

            // Everything below depends on this project record. A missing record, or one without
            // BUSINESSPROJECT_ID, ends the method with null rather than an empty list, so callers
            // must handle both outcomes.
            BUSINESSPROJECTModel BUSINESSPROJECTModel = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, BusinessProjectId);
            if (BUSINESSPROJECTModel == null || BUSINESSPROJECTModel.BUSINESSPROJECT_ID == null)
            {
                return null;
            }
            // These three values stay null unless the contract and its sub-record are found. They
            // are copied unchanged onto every period row, and the decoration dates also drive the
            // rent-free month deductions in the second pass.
            decimal? SECURITYDEPOSIT = null;
            DateTime? DecorateStartDate = null;
            DateTime? DecorateEndDate = null;
            // When the project has no contract id, 0 is passed. If the lookup returns null,
            // SECURITYDEPOSIT simply stays null.
            REGISTERCOMPACTModel REGISTERCOMPACTModel = REGISTERCOMPACTHelper.GetREGISTERCOMPACTDetail(transaction, BUSINESSPROJECTModel.REGISTERCOMPACT_ID.GetValueOrDefault());
            if (REGISTERCOMPACTModel != null)
            {
                SECURITYDEPOSIT = (decimal?)REGISTERCOMPACTModel.SECURITYDEPOSIT;
            }
            REGISTERCOMPACTSUBModel REGISTERCOMPACTSUBModel = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(transaction, null, BUSINESSPROJECTModel.REGISTERCOMPACT_ID);
            if (REGISTERCOMPACTSUBModel != null)
            {
                DecorateStartDate = REGISTERCOMPACTSUBModel.DECORATE_STARTDATE;
                DecorateEndDate = REGISTERCOMPACTSUBModel.DECORATE_ENDDATE;
            }

            // Tax rate in percent, 5 unless overridden below. Every figure "excluding tax" in this
            // method is amount / (1 + TaxRate / 100), so at 5 an amount of 21000 becomes 20000.
            decimal TaxRate = 5m;
            if (!string.IsNullOrWhiteSpace(BUSINESSPROJECTModel.SERVERPARTSHOP_ID))
            {
                List<SERVERPARTSHOPModel> SERVERPARTSHOPModelList = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new SearchModel<SERVERPARTSHOPModel>
                {
                    SearchParameter = new SERVERPARTSHOPModel
                    {
                        SERVERPARTSHOP_IDS = BUSINESSPROJECTModel.SERVERPARTSHOP_ID
                    },
                    PageIndex = 1,
                    PageSize = 99,
                });
                // A shop BUSINESSAREA value takes precedence as the rate. Max over nullable values
                // skips nulls, so once Exists has found a non-null entry the result has a value.
                // Only when no shop has one does the code fall back to the service-part records
                // behind those shops.
                if (SERVERPARTSHOPModelList.Exists(o => o.BUSINESSAREA != null))
                {
                    //每个铺位权益筛到的门店面积是一样的 随便取一个
                    TaxRate = (decimal)SERVERPARTSHOPModelList.Max(o => o.BUSINESSAREA).Value;
                }
                else
                {
                    List<SERVERPARTCRTModel> SERVERPARTCRTModelList = SERVERPARTCRTHelper.GetSERVERPARTCRTList(transaction, new SearchModel<SERVERPARTCRTModel>
                    {
                        SearchParameter = new SERVERPARTCRTModel
                        {
                            SERVERPART_IDS = string.Join(",", SERVERPARTSHOPModelList.Select(o => o.SERVERPART_ID))
                        },
                        PageIndex = 1,
                        PageSize = 999,
                    });
                    if (SERVERPARTCRTModelList.Exists(o => o.ACCOUNTTAX != null))
                    {
                        // Find returns the first record in list order with ACCOUNTTAX set, so any
                        // later record with a different rate is not consulted.
                        TaxRate = SERVERPARTCRTModelList.Find(o => o.ACCOUNTTAX != null).ACCOUNTTAX.Value;
                    }
                }
            }

            // Shop royalty periods ordered by STARTDATE, at most 99 of them. The second pass
            // numbers periods in this order, and the first pass borrows the ratio of the first
            // one.
            List<SHOPROYALTYModel> SHOPROYALTYModelList = SHOPROYALTYHelper.GetSHOPROYALTYList(transaction, new SearchModel<SHOPROYALTYSearchModel>()
            {
                SearchParameter = new SHOPROYALTYSearchModel()
                {
                    BUSINESSPROJECT_ID = BusinessProjectId,
                },
                PageIndex = 1,
                PageSize = 99,
                SortStr = "STARTDATE"
            });



            /// 特殊结算模式表t_shoproyalty_detail
            /// 履约季度M0结算 履约年度M1结算 审批单审批M2结算
            List<SHOPROYALTYDETAILModel> SHOPROYALTYDETAILModelList = null;
            // Tier details are read only for BUSINESS_TYPE 3000 or SETTLEMENT_MODES of 9998 and
            // up; otherwise the list stays null. The later switch reads it only under modes 9998
            // and 9999, which imply that it was loaded.
            if (BUSINESSPROJECTModel.BUSINESS_TYPE == 3000 || BUSINESSPROJECTModel.SETTLEMENT_MODES >= 9998)
            {
                SHOPROYALTYDETAILModelList = SHOPROYALTYDETAILHelper.GetSHOPROYALTYDETAILList(transaction, new SearchModel<SHOPROYALTYDETAILSearchModel>
                {
                    SearchParameter = new SHOPROYALTYDETAILSearchModel
                    {
                        BUSINESSPROJECT_ID = BusinessProjectId,
                        SHOPROYALTYDETAIL_STATE = 1
                    },
                    PageIndex = 1,
                    PageSize = 99,
                });
            }




            // The default SQL filter caps split months at StatisticsMonth. When ShopRoyaltyId is
            // given, the next assignment replaces this filter rather than appending to it, so the
            // SQL then selects by period id alone and only the loops apply the month limit. Each
            // comma-separated id goes through TryParseToInt(0) before being joined back into the
            // IN list.
            string WhereSql = " AND B.STATISTICS_MONTH <= " + StatisticsMonth.TryParseToInt(0);/// 只查指定月份
            if (!string.IsNullOrWhiteSpace(ShopRoyaltyId))
            {
                WhereSql = " AND SHOPROYALTY_ID IN (" + string.Join(",", ShopRoyaltyId.Split(',').Select(o => o.TryParseToInt(0))) + ")";
            }
            // Selects monthly split rows in state 1 with ACCOUNT_TYPE 1000 for the project.
            // REVENUE_AMOUNT and ROYALTY_PRICE are aliased, so later Compute calls must use
            // REVENUEDAILY_AMOUNT and ROYALTYDAILY_PRICE.
            string Query = string.Format(@"SELECT  
                    B.STARTDATE,B.ENDDATE,B.STATISTICS_MONTH,B.REGISTERCOMPACT_ID,
                    B.REVENUE_AMOUNT AS REVENUEDAILY_AMOUNT,B.MOBILEPAY_AMOUNT,B.CASHPAY_AMOUNT,
                    B.ROYALTY_PRICE AS ROYALTYDAILY_PRICE,B.ROYALTY_THEORY,
                    B.ACCREVENUE_AMOUNT,B.ACCROYALTY_PRICE,B.ACCSUBROYALTY_PRICE,
                    B.ACCTICKET_FEE,B.ACCROYALTY_THEORY,B.ACCSUBROYALTY_THEORY,
                    B.ACCOUNT_TYPE,B.SHOPROYALTY_ID,B.MOBILEPAY_CORRECT,B.CASHPAY_CORRECT 
                FROM 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                WHERE 
                    B.BIZPSPLITMONTH_STATE = 1 AND 
                    B.ACCOUNT_TYPE = 1000 AND 
                    B.BUSINESSPROJECT_ID = {0}{1}", BusinessProjectId, WhereSql);
            DataTable BizpSplitMonthID = new BUSINESSPROJECT(transaction).ExecuteDataTable(Query);

            /// bug： B.BUSINESSAPPROVAL_STATE NOT IN(0, 3000, 9999)  审批单审批中 要能显示期收入 方便付款申请使用
            Query = string.Format(@"SELECT 
                    A.BUSINESSAPPROVAL_ID,A.BUSINESSAPPROVAL_STATE,B.BIZPSPLITMONTH_ID,
                    B.STATISTICS_MONTH,B.SHOPROYALTY_ID,B.REVENUE_AMOUNT,B.ROYALTY_PRICE,B.ROYALTY_THEORY,
                    B.MOBILEPAY_AMOUNT,B.CASHPAY_AMOUNT,B.ACCREVENUE_AMOUNT,B.ACCROYALTY_PRICE,
                    B.ACCROYALTY_THEORY,B.MOBILEPAY_CORRECT,B.CASHPAY_CORRECT 
                FROM 
                    PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL A,
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                WHERE 
                    A.BUSINESSPROCESS_ID = B.BIZPSPLITMONTH_ID AND 
                    A.BUSINESSAPPROVAL_STATE NOT IN (0,3000,9999) AND 
                    A.OPERATION_TYPE = 12 AND B.BUSINESSPROJECT_ID = {0}{1}", BusinessProjectId, WhereSql);
            // Approval records are linked to split rows through BUSINESSPROCESS_ID, with
            // OPERATION_TYPE 12 and any state except 0, 3000 and 9999. Downstream, state 9000
            // (reported as Approvalstate 9) marks a month whose stored figures replace
            // recalculation, and every other state here is reported as 1.
            DataTable BusinessApproval = new BUSINESSPROJECT(transaction).ExecuteDataTable(Query);

            List<RevenueRecognitionModel> RevenueRecognitionModelList = new List<RevenueRecognitionModel>();

            // Pseudo period ids hold split rows that fall outside any real shop royalty period.
            // The labels below show that -1 is before the project, 0 is the decoration rent-free
            // period and -2 is after the project. Each id with at least one split row gets its own
            // month-by-month run.
            int[] ShopRoyaltyIdArr = new[] { -1, 0, -2 };
            for (int ShopRoyaltyIdArrIndex = 0; ShopRoyaltyIdArrIndex < ShopRoyaltyIdArr.Length; ShopRoyaltyIdArrIndex++)
            {
                int ShopRoyaltyId1 = ShopRoyaltyIdArr[ShopRoyaltyIdArrIndex];
                string Select = "SHOPROYALTY_ID = " + ShopRoyaltyId1;
                if (BizpSplitMonthID.Select(Select).Length > 0)
                {
                    // The run spans from the earliest STARTDATE to the latest ENDDATE among this
                    // id's split rows. Compute returns each value as an object, which is turned
                    // into text, normalised and parsed back to a DateTime.
                    DateTime minin = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(BizpSplitMonthID.Compute("min(STARTDATE)", Select).ToString()));
                    DateTime MaxDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(BizpSplitMonthID.Compute("max(ENDDATE)", Select).ToString()));

                    decimal? GUARANTEERATIO = null;
                    // The royalty ratio for pseudo rows comes from the first real period by
                    // STARTDATE. For BUSINESS_TYPE 2000 it stays null, so the royalty amounts
                    // computed below fall to 0.
                    if (BUSINESSPROJECTModel.BUSINESS_TYPE != 2000)
                    {
                        GUARANTEERATIO = SHOPROYALTYModelList.FirstOrDefault().GUARANTEERATIO.TryParseToDecimal(0);
                    }

                    // Holds the previous month's income excluding tax for this pseudo id, used to
                    // derive each month's increment. It is reset for each id.
                    decimal SHOPROYALTYTheoryOld = 0;//上个月铺位权益
                    // Month coefficient: a start on days 1 to 10 counts the first month as full,
                    // days 11 to 20 as half, and later days as nothing. It then grows by one per
                    // month, so a start on the 15th gives 0.5, then 1.5, then 2.5.
                    decimal TempTax = minin.Day < 11 ? 1m : (minin.Day < 21 ? 0.5m : 0);
                    // Steps one calendar month at a time, comparing yyyyMM as integers so the
                    // cursor's day does not matter. AddMonths clamps the day, so a cursor starting
                    // on the 31st moves to shorter month ends without skipping any month.
                    for (DateTime DateTimetemp = minin; DateTimetemp.ToString("yyyyMM").TryParseToInt() <= MaxDate.ToString("yyyyMM").TryParseToInt(); DateTimetemp = DateTimetemp.AddMonths(1))
                    {
                        // ED and ED2 clip each month to the run: the first month starts at minin,
                        // the last ends at MaxDate, and the others span the whole month. For
                        // example, a run from the 15th to the 10th two months later yields the
                        // 15th to month end, a full middle month, then the 1st to the 10th. ED2
                        // moves to the first of the next month and steps back one day.
                        DateTime ED = DateTimetemp.ToString("yyyyMM") == minin.ToString("yyyyMM") ? minin : DateTimetemp.AddDays(1 - DateTimetemp.Day);//月开始日期
                        DateTime ED2 = DateTimetemp.ToString("yyyyMM") == MaxDate.ToString("yyyyMM") ? MaxDate : DateTimetemp.AddMonths(1).AddDays(1 - DateTimetemp.AddMonths(1).Day).AddDays(-1);//月结束日期

                        decimal RevenueAmount2 = 0;
                        decimal GUARANTEERATIOAMOUNT2 = 0;
                        decimal GUARANTEERATIOINCOME2 = 0;
                        int? Approvalstate = null;
                        int? BusinessApprovalId = null, bizpsplitMonthId = null;
                        int? AllowSettlement = null, LastSettlementState = null;
                        string LastSettlementMonth = "";

                        // A month with an approval in state 9000 reuses the cumulative revenue,
                        // royalty and income stored on that row. Such a month is not recomputed
                        // from split data or the current tax rate.
                        if (BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM") + " and BUSINESSAPPROVAL_STATE = 9000").Length > 0)/// 最近已反审批的一条
                        {
                            DataRow dr = BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM") + " and BUSINESSAPPROVAL_STATE = 9000")[0];
                            RevenueAmount2 = dr["ACCREVENUE_AMOUNT"].TryParseToDecimal();//累计营业额
                            GUARANTEERATIOAMOUNT2 = dr["ROYALTY_PRICE"].TryParseToDecimal();// 权益金
                            GUARANTEERATIOINCOME2 = dr["ROYALTY_THEORY"].TryParseToDecimal();// 期收入   (不含税) 特殊结算结算模式 计算税费 
                        }
                        else
                        {
                            /// bugfix：传入的StatisticsMonth 可能不为查询结果里的最后一个月 而查询出来的是从头算的可能包含了 StatisticsMonth月以后的收入
                            string WhereSql2 = Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM");/// 只查指定月份
                            // Otherwise cumulative revenue is rebuilt. It is this month's
                            // ACCREVENUE_AMOUNT (0 when the month has no split row), plus all
                            // stored mobile and cash corrections up to this month. The caller's
                            // two correction arguments are added only in StatisticsMonth.
                            DataRow dr1 = BizpSplitMonthID.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).FirstOrDefault();
                            RevenueAmount2 = (dr1?.Field<decimal?>("ACCREVENUE_AMOUNT") ?? 0) + BizpSplitMonthID.Compute("sum(MOBILEPAY_CORRECT)", WhereSql2).TryParseToDecimal(0) + BizpSplitMonthID.Compute("sum(CASHPAY_CORRECT)", WhereSql2).TryParseToDecimal(0)
                                             + (DateTimetemp.ToString("yyyyMM") == StatisticsMonth ? MobilePayCorrect + CashPayCorrect : 0);//累计营业额 含移动/现金支付返点
                            // Royalty is rounded to cents before tax is removed. With cumulative
                            // revenue 200000 and ratio 10 this gives 20000, and at rate 5 the
                            // income is 20000 / 1.05 = 19047.62. A null ratio yields 0 for both.
                            GUARANTEERATIOAMOUNT2 = GUARANTEERATIO.HasValue ? Math.Round(RevenueAmount2 * GUARANTEERATIO.Value / 100, 2) : 0;//权益金
                            GUARANTEERATIOINCOME2 = Math.Round(GUARANTEERATIOAMOUNT2 / (1 + TaxRate / 100), 2);
                        }

                        // The first approval matching this month supplies the approval and split
                        // ids. State 9000 maps to 9, any other listed state maps to 1, and no
                        // approval maps to 0, leaving both ids null.
                        if (BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).Length > 0)
                        {
                            DataRow dr = BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM"))[0];
                            ///审批状态
                            BusinessApprovalId = dr["BUSINESSAPPROVAL_ID"].TryParseToInt(0);
                            bizpsplitMonthId = dr["BIZPSPLITMONTH_ID"].TryParseToInt(0);
                            if (dr["BUSINESSAPPROVAL_STATE"].ToString() == "9000")
                            {
                                Approvalstate = 9;//已反审批
                            }
                            else
                            {
                                Approvalstate = 1;//审批中
                            }
                        }
                        else
                        {
                            Approvalstate = 0;//未审批
                        }

                        // Settlement gate: the first month of the run is always allowed (1). Later
                        // months check the previous month's approval: state 9000 gives 1 and any
                        // other state gives 2, and that previous month is recorded as the last
                        // settlement.
                        if (DateTimetemp.ToString("yyyyMM") == minin.ToString("yyyyMM"))
                        {
                            AllowSettlement = 1;
                        }
                        else
                        {
                            if (BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.AddMonths(-1).ToString("yyyyMM")).Length > 0)
                            {
                                DataRow dr = BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.AddMonths(-1).ToString("yyyyMM"))[0];
                                if (dr["BUSINESSAPPROVAL_STATE"].ToString() == "9000")
                                {
                                    AllowSettlement = 1;
                                }
                                else
                                {
                                    AllowSettlement = 2;
                                }
                                LastSettlementMonth = DateTimetemp.AddMonths(-1).ToString("yyyy/MM");
                            }
                            else
                            {
                                // With no approval for the previous month, the month is blocked
                                // (0) and the latest earlier approval decides what is reported. A
                                // 9000 approval points to the month after it with state 1, and
                                // another state points to its own month with state 2. With no
                                // earlier approval at all, the run's start month is reported with
                                // state 0.
                                AllowSettlement = 0;
                                if (BusinessApproval.Select(Select + " and STATISTICS_MONTH < " + DateTimetemp.AddMonths(-1).ToString("yyyyMM")).Length > 0)
                                {
                                    // Sorting by STATISTICS_MONTH descending makes element 0 the
                                    // most recent earlier approval.
                                    DataRow dr = BusinessApproval.Select(Select + " and STATISTICS_MONTH < " + DateTimetemp.AddMonths(-1).ToString("yyyyMM"), "STATISTICS_MONTH desc")[0];
                                    if (dr["BUSINESSAPPROVAL_STATE"].ToString() == "9000")
                                    {
                                        LastSettlementMonth = HZQR.Common.Common.Common.TranslateDateTime(CommonHelper.GetNextMonth(dr["STATISTICS_MONTH"].ToString()));
                                        LastSettlementState = 1;
                                    }
                                    else
                                    {
                                        LastSettlementMonth = HZQR.Common.Common.Common.TranslateDateTime(dr["STATISTICS_MONTH"].ToString());
                                        LastSettlementState = 2;
                                    }
                                }
                                else
                                {
                                    LastSettlementMonth = minin.ToString("yyyy/MM");
                                    LastSettlementState = 0;
                                }
                            }
                        }

                        // Ids -1 and 0 carry royalty figures and a running previous-month base.
                        // Rows for id -2 report revenue, but every royalty and income field is
                        // zero and GUARANTEERATIO is left unset.
                        if (ShopRoyaltyId1 > -2)
                        {
                            // CurMonthRevenue and the two correction fields are this month's sums,
                            // while MOBILEPAY_AMOUNT and CASHPAY_AMOUNT accumulate all months up
                            // to this one. ROYALTYTHEORYMONTHLYMUST is this month's income minus
                            // the previous month's, so 19047.62 after 14285.71 gives 4761.91.
                            RevenueRecognitionModelList.Add(new RevenueRecognitionModel
                            {
                                Id = BUSINESSPROJECTModel.SERVERPARTSHOP_ID,
                                Name = BUSINESSPROJECTModel.SERVERPARTSHOP_NAME,
                                SERVERPART_ID = BUSINESSPROJECTModel.SERVERPART_IDS.TryParseToInt(0),
                                SERVERPART_NAME = BUSINESSPROJECTModel.SERVERPART_NAME,
                                SERVERPARTSHOP_ID = BUSINESSPROJECTModel.SERVERPARTSHOP_ID,
                                SERVERPARTSHOP_NAME = BUSINESSPROJECTModel.SERVERPARTSHOP_NAME,
                                IndexStr = ShopRoyaltyId1 == 0 ? "装修免租期" : "项目开始前",
                                IndexDesc = string.Format("{0:yyyy.MM.dd}-{1:yyyy.MM.dd}", ED, ED2),
                                ShopRoyaltyId = ShopRoyaltyId1,
                                BusinessType = BUSINESSPROJECTModel.BUSINESS_TYPE,
                                MERCHANTS_ID = BUSINESSPROJECTModel.MERCHANTS_ID,
                                MERCHANTS_NAME = BUSINESSPROJECTModel.MERCHANTS_NAME,
                                REGISTERCOMPACT_ID = BUSINESSPROJECTModel.REGISTERCOMPACT_ID,
                                BUSINESSPROJECT_ID = BUSINESSPROJECTModel.BUSINESSPROJECT_ID,
                                BUSINESSPROJECT_NAME = BUSINESSPROJECTModel.BUSINESSPROJECT_NAME,
                                RENTFEE = 0,
                                GUARANTEERATIO = GUARANTEERATIO,
                                TaxRate = TaxRate,
                                MINTURNOVER = 0,
                                MonthlyIncome = 0,
                                MonthlyCount = TempTax,
                                MonthlyTotalIncome = 0,
                                CurMonthRevenue = BizpSplitMonthID.Compute("sum(REVENUEDAILY_AMOUNT)", Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                MOBILEPAY_AMOUNT = BizpSplitMonthID.Compute("sum(MOBILEPAY_AMOUNT)", Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                CASHPAY_AMOUNT = BizpSplitMonthID.Compute("sum(CASHPAY_AMOUNT)", Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                MOBILEPAY_CORRECT = BizpSplitMonthID.Compute("sum(MOBILEPAY_CORRECT)", Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                CASHPAY_CORRECT = BizpSplitMonthID.Compute("sum(CASHPAY_CORRECT)", Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                REVENUEDAILY_AMOUNTTotal = RevenueAmount2,
                                GUARANTEERATIOAMOUNT = GUARANTEERATIOAMOUNT2,
                                GUARANTEERATIOINCOME = GUARANTEERATIOINCOME2,
                                RECEIVABLEAMOUNT = GUARANTEERATIOAMOUNT2,
                                ROYALTYTHEORYMUST = GUARANTEERATIOINCOME2,
                                ROYALTYTHEORYOK = SHOPROYALTYTheoryOld,
                                ROYALTYTHEORYMONTHLYMUST = GUARANTEERATIOINCOME2 - SHOPROYALTYTheoryOld,
                                AllowSettlement = AllowSettlement,
                                BusinessApprovalId = BusinessApprovalId,
                                bizpsplitMonthId = bizpsplitMonthId,
                                Approvalstate = Approvalstate,
                                LastSettlementMonth = LastSettlementMonth,
                                LastSettlementState = LastSettlementState,
                                STATISTICS_MONTH = DateTimetemp.ToString("yyyy/MM")
                            });
                            // A coefficient of exactly 0, from a first month starting after day
                            // 20, is reported as null rather than 0.
                            if (RevenueRecognitionModelList[RevenueRecognitionModelList.Count - 1].MonthlyCount == 0)
                            {
                                RevenueRecognitionModelList[RevenueRecognitionModelList.Count - 1].MonthlyCount = null;
                            }

                            // Only the royalty-bearing ids update the base, so the next month's
                            // increment is measured from this month's income.
                            SHOPROYALTYTheoryOld = GUARANTEERATIOINCOME2;
                        }
                        else
                        {
                            RevenueRecognitionModelList.Add(new RevenueRecognitionModel
                            {
                                Id = BUSINESSPROJECTModel.SERVERPARTSHOP_ID,
                                Name = BUSINESSPROJECTModel.SERVERPARTSHOP_NAME,
                                SERVERPART_ID = BUSINESSPROJECTModel.SERVERPART_IDS.TryParseToInt(0),
                                SERVERPART_NAME = BUSINESSPROJECTModel.SERVERPART_NAME,
                                SERVERPARTSHOP_ID = BUSINESSPROJECTModel.SERVERPARTSHOP_ID,
                                SERVERPARTSHOP_NAME = BUSINESSPROJECTModel.SERVERPARTSHOP_NAME,
                                IndexStr = "项目结束后",
                                IndexDesc = string.Format("{0:yyyy.MM.dd}-{1:yyyy.MM.dd}", ED, ED2),
                                ShopRoyaltyId = ShopRoyaltyId1,
                                BusinessType = BUSINESSPROJECTModel.BUSINESS_TYPE,
                                MERCHANTS_ID = BUSINESSPROJECTModel.MERCHANTS_ID,
                                MERCHANTS_NAME = BUSINESSPROJECTModel.MERCHANTS_NAME,
                                REGISTERCOMPACT_ID = BUSINESSPROJECTModel.REGISTERCOMPACT_ID,
                                BUSINESSPROJECT_ID = BUSINESSPROJECTModel.BUSINESSPROJECT_ID,
                                BUSINESSPROJECT_NAME = BUSINESSPROJECTModel.BUSINESSPROJECT_NAME,
                                RENTFEE = 0,
                                TaxRate = TaxRate,
                                MINTURNOVER = 0,
                                MonthlyIncome = 0,
                                MonthlyCount = TempTax,
                                MonthlyTotalIncome = 0,
                                CurMonthRevenue = BizpSplitMonthID.Compute("sum(REVENUEDAILY_AMOUNT)", Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                MOBILEPAY_AMOUNT = BizpSplitMonthID.Compute("sum(MOBILEPAY_AMOUNT)", Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                CASHPAY_AMOUNT = BizpSplitMonthID.Compute("sum(CASHPAY_AMOUNT)", Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                MOBILEPAY_CORRECT = BizpSplitMonthID.Compute("sum(MOBILEPAY_CORRECT)", Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                CASHPAY_CORRECT = BizpSplitMonthID.Compute("sum(CASHPAY_CORRECT)", Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                                REVENUEDAILY_AMOUNTTotal = RevenueAmount2,
                                GUARANTEERATIOAMOUNT = 0,
                                GUARANTEERATIOINCOME = 0,
                                RECEIVABLEAMOUNT = 0,
                                ROYALTYTHEORYMUST = 0,
                                ROYALTYTHEORYOK = 0,
                                ROYALTYTHEORYMONTHLYMUST = 0,
                                AllowSettlement = AllowSettlement,
                                BusinessApprovalId = BusinessApprovalId,
                                bizpsplitMonthId = bizpsplitMonthId,
                                Approvalstate = Approvalstate,
                                LastSettlementMonth = LastSettlementMonth,
                                LastSettlementState = LastSettlementState,
                                STATISTICS_MONTH = DateTimetemp.ToString("yyyy/MM")
                            });
                            if (RevenueRecognitionModelList[RevenueRecognitionModelList.Count - 1].MonthlyCount == 0)
                            {
                                RevenueRecognitionModelList[RevenueRecognitionModelList.Count - 1].MonthlyCount = null;
                            }
                        }

                        // Grows by one per month while below 12, so a run starting with
                        // coefficient 1 reaches 12 in its twelfth month and stays there.
                        if (TempTax < 12)
                        {
                            TempTax += 1;//第二个月开始 系数都是整月的
                        }
                        // The run stops after emitting the month whose yyyyMM text equals
                        // StatisticsMonth. If no month matches that text, the run continues to
                        // MaxDate.
                        if (DateTimetemp.ToString("yyyyMM") == StatisticsMonth)
                        {
                            break;
                        }

                    }
                }
            }

            //按铺位权益顺序计算铺位期权益 铺位权益
            int v = 1;
            // Second pass: one sequence of monthly rows for each real shop royalty period. v is
            // the period number shown in the 第N期 label. It also advances for periods that are
            // filtered out, so each number stays tied to the period's position in STARTDATE order.
            foreach (var shopRoyaltyModel in SHOPROYALTYModelList)
            {
                if (!string.IsNullOrWhiteSpace(ShopRoyaltyId))
                {
                    // Ids are compared as the raw text pieces of ShopRoyaltyId, so an entry with
                    // surrounding spaces matches no period.
                    if (!ShopRoyaltyId.Split(',').Contains(shopRoyaltyModel.SHOPROYALTY_ID.ToString()))
                    {
                        v++;
                        continue;
                    }
                }
                string Select = "SHOPROYALTY_ID = " + shopRoyaltyModel.SHOPROYALTY_ID;
                DateTime minin = shopRoyaltyModel.STARTDATE.Value;//开始日期
                // The period is cut at today's date when it ends later, so months after the
                // current one are not generated; the loop below also stops after StatisticsMonth.
                DateTime MaxDate = shopRoyaltyModel.ENDDATE < DateTime.Now.Date ? shopRoyaltyModel.ENDDATE.Value : DateTime.Now.Date;//截止日期
                // The first-month coefficient uses the same day thresholds as the first pass (1,
                // 0.5 or 0), and the decoration block below may replace it.
                decimal MonthlyCount = minin.Day < 11 ? 1m : (minin.Day < 21 ? 0.5m : 0);

                bool NestDays = false;//装修期是否与铺位权益期重叠
                // Decoration overlap applies when decoration ends on or after the period start; a
                // null end date compares false, so there is no overlap. If decoration began no
                // later than the start month, the first-month coefficient is recomputed from an
                // adjusted day number.
                if (DecorateEndDate >= minin && DecorateStartDate != null)
                {
                    NestDays = true;
                    if (DecorateStartDate.Value.ToString("yyyyMM").TryParseToInt() <= minin.ToString("yyyyMM").TryParseToInt())
                    {
                        int Day = minin.Day;
                        if (DecorateEndDate.Value.ToString("yyyyMM") == minin.ToString("yyyyMM"))
                        {
                            if (DecorateStartDate >= minin)
                            {
                                // When decoration lies within the start month and begins on or
                                // after minin, the decoration days are added to the start day. For
                                // a start on the 5th and decoration from the 5th to the 12th, the
                                // day is 5 + 7 + 1 = 13, giving 0.5.
                                Day = Day + (DecorateEndDate.Value - DecorateStartDate.Value).Days + 1;
                            }
                            else
                            {
                                // When decoration began before minin and ends within the start
                                // month, the decoration end day is used as the effective start
                                // day.
                                Day = DecorateEndDate.Value.Day;
                            }
                        }
                        else
                        {
                            if (DecorateStartDate >= minin)
                            {
                                // When decoration begins at or after minin and runs past the start
                                // month, the days from decoration start to the next month's first
                                // are added. For a start on the 5th and decoration from the 10th
                                // of a 30-day month, that is 5 + 21 = 26, giving 0.
                                Day = Day + (DecorateStartDate.Value.AddDays(1 - DecorateStartDate.Value.Day).AddMonths(1) - DecorateStartDate.Value).Days;
                            }
                            else
                            {
                                // When decoration began before minin and runs past the start
                                // month, day 30 forces the first-month coefficient to 0.
                                Day = 30;
                            }
                        }

                        MonthlyCount = Day < 11 ? 1m : (Day < 21 ? 0.5m : 0);
                    }
                }

                // A period with no split rows produces no output, although v still advances below.
                if (BizpSplitMonthID.Select(Select).Length > 0)
                {
                    string Remark;
                    string StatisticsMonth2 = "";
                    // StatisticsMonth2 holds the latest month in which this period has a 9000
                    // approval. It bounds the stored correction sums used when the caller passes
                    // corrections.
                    if (BusinessApproval.Select("BUSINESSAPPROVAL_STATE = 9000 and " + Select).Length > 0)
                    {
                        StatisticsMonth2 = BusinessApproval.Select("BUSINESSAPPROVAL_STATE = 9000 and " + Select, "STATISTICS_MONTH desc")[0]["STATISTICS_MONTH"].ToString();//最大月份为最新结算审批通过月份
                    }

                    decimal? DAY = 0;
                    decimal? RENTFEE = 0;
                    decimal? GUARANTEERATIO2 = null;
                    // DAY is the minimum amount, MINTURNOVER or RENTFEE scaled by 10000, and
                    // RENTFEE is the charge that monthly income divides by 12. For type 3000 with
                    // a tier detail, RENTFEE is DAY times (100 - detail ratio) / 100, so
                    // MINTURNOVER 50 and a detail ratio of 20 give DAY 500000 and RENTFEE 400000.
                    // Type 2000 has no base ratio.
                    if (BUSINESSPROJECTModel.BUSINESS_TYPE == 3000)
                    {
                        if (SHOPROYALTYDETAILModelList != null && SHOPROYALTYDETAILModelList.Exists(o => o.SHOPROYALTY_ID == shopRoyaltyModel.SHOPROYALTY_ID))
                        {
                            SHOPROYALTYDETAILModel SHOPROYALTYDETAILModel = SHOPROYALTYDETAILModelList.Find(o => o.SHOPROYALTY_ID == shopRoyaltyModel.SHOPROYALTY_ID);
                            DAY = (decimal)SHOPROYALTYDETAILModel.MINTURNOVER.Value * 10000;
                            GUARANTEERATIO2 = Round_N - (decimal?)SHOPROYALTYDETAILModel.GUARANTEERATIO;
                            RENTFEE = DAY * GUARANTEERATIO2 / Round_N;
                        }
                        else
                        {
                            DAY = (decimal)shopRoyaltyModel.MINTURNOVER * 10000;
                            GUARANTEERATIO2 = shopRoyaltyModel.GUARANTEERATIO.TryParseToDecimal(0);
                            RENTFEE = DAY;
                        }
                    }
                    else if (BUSINESSPROJECTModel.BUSINESS_TYPE == 2000)
                    {
                        DAY = (decimal)shopRoyaltyModel.RENTFEE * 10000;
                        RENTFEE = DAY;
                    }
                    else
                    {
                        DAY = (decimal)shopRoyaltyModel.MINTURNOVER * 10000;
                        GUARANTEERATIO2 = shopRoyaltyModel.GUARANTEERATIO.TryParseToDecimal(0);
                        RENTFEE = DAY;
                    }

                    // Holds the previous month's ROYALTYTHEORYMUST for this period and is reset
                    // for each period. It feeds ROYALTYTHEORYOK and the monthly increment.
                    decimal SHOPROYALTYTheoryOld = 0;//上个月铺位权益必须
                    for (DateTime DateTimetemp = minin; DateTimetemp.ToString("yyyyMM").TryParseToInt() <= MaxDate.ToString("yyyyMM").TryParseToInt(); DateTimetemp = DateTimetemp.AddMonths(1))
                    {
                        // Months after StatisticsMonth are never emitted; the comparison is
                        // between integers parsed from yyyyMM text.
                        if (DateTimetemp.ToString("yyyyMM").TryParseToInt() > StatisticsMonth.TryParseToInt())
                        {
                            break;
                        }
                        //分月表时间是开始日和月一致的 计算期收入需要用到
                        DateTime ED = DateTimetemp.ToString("yyyyMM") == minin.ToString("yyyyMM") ? minin : DateTimetemp.AddDays(-DateTimetemp.Day + 1);//月开始日期
                        DateTime ED2 = DateTimetemp.ToString("yyyyMM") == MaxDate.ToString("yyyyMM") ? MaxDate : DateTimetemp.AddMonths(1).AddDays(1 - DateTimetemp.AddMonths(1).Day).AddDays(-1);//月结束日期

                        #region 装修免租期整月数 例子：25-28日开工 如果是28-1月出装修月租金 2-3月出项目月租金 [装修免租期整月数] 应为 1/2月

                        // After the first month, each month up to the decoration end lowers the
                        // coefficient by its share under decoration. Because the coefficient grows
                        // by one at the end of every month, a full decoration month (deduction 1)
                        // keeps it flat. A month holding both decoration start and end deducts by
                        // span: under 11 days 0, under 21 days half, otherwise 1.
                        if (NestDays && DateTimetemp.ToString("yyyyMM") != minin.ToString("yyyyMM"))
                        {
                            if (DateTimetemp.ToString("yyyyMM").TryParseToInt() <= DecorateEndDate.Value.ToString("yyyyMM").TryParseToInt())
                            {
                                decimal Day2 = 0;
                                if (DateTimetemp.ToString("yyyyMM") == DecorateStartDate.Value.ToString("yyyyMM"))
                                {
                                    if (DateTimetemp.ToString("yyyyMM") == DecorateEndDate.Value.ToString("yyyyMM"))
                                    {
                                        int Day = (DecorateEndDate.Value - DecorateStartDate.Value).Days + 1;
                                        Day2 = Day < 11 ? 0 : (Day < 21 ? 0.5m : 1m);
                                    }
                                    else
                                    {
                                        // In the decoration start month, the deduction follows the
                                        // start day: a start on days 1 to 10 removes a full month,
                                        // 11 to 20 removes half, and later removes nothing.
                                        int Day = DecorateStartDate.Value.Day;
                                        Day2 = Day < 11 ? 1m : (Day < 21 ? 0.5m : 0);
                                    }
                                }
                                else
                                {
                                    if (DateTimetemp.ToString("yyyyMM") == DecorateEndDate.Value.ToString("yyyyMM"))
                                    {
                                        // In the decoration end month, the deduction follows the
                                        // end day: ending on day 21 or later removes a full month,
                                        // 11 to 20 removes half, and earlier removes nothing.
                                        // Months strictly between the start and end months deduct
                                        // 1.
                                        Day2 = DecorateEndDate.Value.Day >= 11 ? (DecorateEndDate.Value.Day < 21 ? 0.5m : 1m) : 0;
                                    }
                                    else
                                    {
                                        Day2 = 1;
                                    }
                                }
                                MonthlyCount -= Day2;
                            }
                        }

                        #endregion

                        #region 计算

                        Remark = "";//备注
                        // Monthly income is a twelfth of RENTFEE, with and without tax, and the
                        // untaxed figure is rounded twice. RENTFEE 120000 at rate 5 gives 10000
                        // and 114285.71 / 12 = 9523.81. Math.Round on decimal rounds midpoints to
                        // the even digit.
                        decimal MonthlyIncome = Math.Round(RENTFEE.Value / 12, 2);//月收入(含税)
                        decimal MonthlyIncome2 = Math.Round(Math.Round(RENTFEE.Value / (1 + TaxRate / 100), 2) / 12, 2);//月收入(不含税)
                        decimal MonthlyTotalIncome = 0//期收入(不含税)
                            , PeriodIncome = 0//期收入(含税)
                            , NewIncome = 0//应收金额(含税)
                            , ROYALTYTHEORYMUST = 0//铺位权益(不含税)
                            , GUARANTEERATIOINCOME = 0;//权益金(不含税)
                        decimal RevenueAmount = 0//月营业额
                            , RevenueAmount2 = 0//累计营业额
                            , GUARANTEERATIOAMOUNT2 = 0//权益金
                            , MOBILEPAY_CORRECT2 = 0
                            , CASHPAY_CORRECT2 = 0;

                        // The month containing the period's ENDDATE recognises the whole RENTFEE
                        // at once. Other months use coefficient times monthly income, so
                        // coefficient 3 gives 30000 with tax and 28571.43 without. Remark records
                        // which formula was used.
                        if (ED2.ToString("yyyyMM") == shopRoyaltyModel.ENDDATE.Value.ToString("yyyyMM"))
                        {
                            PeriodIncome = RENTFEE.Value;
                            MonthlyTotalIncome = Math.Round(RENTFEE.Value / (1 + TaxRate / 100), 2);
                            Remark = "期收入(" + Math.Round(RENTFEE.Value / (1 + TaxRate / 100), 2).ToString() + ")";
                        }
                        else
                        {
                            PeriodIncome = Math.Round(MonthlyIncome * MonthlyCount, 2);
                            MonthlyTotalIncome = Math.Round(MonthlyIncome2 * MonthlyCount, 2);
                            Remark = "月收入(" + MonthlyIncome2.ToString() + ")*月数(" + MonthlyCount.ToString() + ")";
                        }

                        // A 9000 month takes revenue, royalty, income and ROYALTYTHEORYMUST
                        // straight from the approval row. Only NewIncome is derived, as the larger
                        // of period income and stored royalty. The exception is the final month of
                        // a type 3000 period, where NewIncome is the royalty if cumulative revenue
                        // reached DAY and RENTFEE otherwise.
                        if (BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM") + " and BUSINESSAPPROVAL_STATE = 9000").Length > 0)/// 最近已反审批的一条
                        {
                            DataRow dr = BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM") + " and BUSINESSAPPROVAL_STATE = 9000")[0];
                            RevenueAmount = dr["REVENUE_AMOUNT"].TryParseToDecimal();
                            RevenueAmount2 = dr["ACCREVENUE_AMOUNT"].TryParseToDecimal();
                            GUARANTEERATIOAMOUNT2 = dr["ROYALTY_PRICE"].TryParseToDecimal();
                            GUARANTEERATIOINCOME = dr["ROYALTY_THEORY"].TryParseToDecimal();
                            /// 最后一月的期收入
                            if (BUSINESSPROJECTModel.BUSINESS_TYPE == 3000)
                            {
                                if (ED2.ToString("yyyyMM") == shopRoyaltyModel.ENDDATE.Value.ToString("yyyyMM"))
                                {
                                    if (RevenueAmount2 >= DAY)//大于最低营业额 含税权益金
                                    {
                                        NewIncome = GUARANTEERATIOAMOUNT2;//期收入(月份内) 新期收 含税
                                    }
                                    else
                                    {
                                        NewIncome = RENTFEE.Value;//期收入(月份内) 新期收 含税
                                    }
                                }
                                else
                                {
                                    NewIncome = PeriodIncome > GUARANTEERATIOAMOUNT2 ? PeriodIncome : GUARANTEERATIOAMOUNT2;// 期收入(月份内) 新期收 含税
                                }
                            }
                            else
                            {
                                NewIncome = PeriodIncome > GUARANTEERATIOAMOUNT2 ? PeriodIncome : GUARANTEERATIOAMOUNT2;// 期收入(月份内) 新期收 含税
                            }
                            ROYALTYTHEORYMUST = dr["ACCROYALTY_PRICE"].TryParseToDecimal();
                            MOBILEPAY_CORRECT2 = dr["MOBILEPAY_CORRECT"].TryParseToDecimal();
                            CASHPAY_CORRECT2 = dr["CASHPAY_CORRECT"].TryParseToDecimal();
                        }
                        else
                        {
                            // Months without a 9000 approval are recomputed from split data. When
                            // the caller passes corrections, the base is this month's
                            // ACCREVENUE_AMOUNT plus stored corrections up to the last 9000 month,
                            // or the plain amount if there is none. In this branch the caller's
                            // corrections are then added for every month.
                            RevenueAmount = BizpSplitMonthID.Compute("sum(REVENUEDAILY_AMOUNT)", Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0);//月营业额
                            DataRow dr = BizpSplitMonthID.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).FirstOrDefault();
                            if (MobilePayCorrect + CashPayCorrect != 0)//计算移动/现金支付返点
                            {
                                if (StatisticsMonth2 != "")
                                {
                                    string WhereSql2 = Select + " and STATISTICS_MONTH <= " + StatisticsMonth2;/// 累计到指定的月份 最近通过的月份
                                    RevenueAmount2 = (dr?.Field<decimal?>("ACCREVENUE_AMOUNT") ?? 0) + BizpSplitMonthID.Compute("sum(MOBILEPAY_CORRECT)", WhereSql2).TryParseToDecimal(0) + BizpSplitMonthID.Compute("sum(CASHPAY_CORRECT)", WhereSql2).TryParseToDecimal(0);
                                }
                                else
                                {
                                    RevenueAmount2 = dr?.Field<decimal?>("ACCREVENUE_AMOUNT") ?? 0;
                                }
                                RevenueAmount2 = RevenueAmount2 + MobilePayCorrect + CashPayCorrect;
                            }
                            else
                            {
                                /// bugfix：传入的StatisticsMonth 可能不为查询结果里的最后一个月 而查询出来的是从头算的可能包含了 StatisticsMonth月以后的收入
                                string WhereSql2 = Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM");/// 只查指定月份
                                // Without caller corrections, the base is the month's
                                // ACCREVENUE_AMOUNT. If the month has no split row, the sum of
                                // monthly revenue up to this month is used instead; stored
                                // corrections up to this month are added in both cases.
                                RevenueAmount2 = (dr?.Field<decimal?>("ACCREVENUE_AMOUNT") ?? BizpSplitMonthID.Compute("sum(REVENUEDAILY_AMOUNT)", WhereSql2).TryParseToDecimal(0)) + BizpSplitMonthID.Compute("sum(MOBILEPAY_CORRECT)", WhereSql2).TryParseToDecimal(0) + BizpSplitMonthID.Compute("sum(CASHPAY_CORRECT)", WhereSql2).TryParseToDecimal(0);
                            }

                            // The row's correction fields show the caller's figures only for
                            // StatisticsMonth and 0 for every other month.
                            MOBILEPAY_CORRECT2 = DateTimetemp.ToString("yyyyMM") == StatisticsMonth ? MobilePayCorrect : 0;
                            CASHPAY_CORRECT2 = DateTimetemp.ToString("yyyyMM") == StatisticsMonth ? CashPayCorrect : 0;
                            ///权益金
                            GUARANTEERATIOAMOUNT2 = Math.Round(RevenueAmount2 * GUARANTEERATIO2.GetValueOrDefault() / 100, 2);

                            // Type 3000: in the final month the outcome depends on DAY. With DAY
                            // 500000, cumulative revenue of 600000 recognises the royalty, while
                            // 400000 recognises the full RENTFEE. Other months recognise the
                            // larger of coefficient income and royalty, with and without tax.
                            if (BUSINESSPROJECTModel.BUSINESS_TYPE == 3000)
                            {
                                GUARANTEERATIOINCOME = Math.Round(GUARANTEERATIOAMOUNT2 / (1 + TaxRate / 100), 2);
                                if (DateTimetemp.ToString("yyyyMM") == shopRoyaltyModel.ENDDATE.Value.ToString("yyyyMM"))//最后月计算方法不同
                                {
                                    if (RevenueAmount2 >= DAY)
                                    {
                                        NewIncome = GUARANTEERATIOAMOUNT2;//期收入(月份内) 新期收 含税
                                        ROYALTYTHEORYMUST = GUARANTEERATIOINCOME;//期收入(月份内) 新期收 不含税
                                    }
                                    else
                                    {
                                        NewIncome = RENTFEE.Value;//期收入(月份内) 新期收 含税
                                        ROYALTYTHEORYMUST = Math.Round(RENTFEE.Value / (1 + TaxRate / 100), 2);//期收入(月份内) 新期收 不含税
                                    }
                                }
                                else
                                {
                                    NewIncome = PeriodIncome > GUARANTEERATIOAMOUNT2 ? PeriodIncome : GUARANTEERATIOAMOUNT2;// 期收入(月份内) 新期收 含税
                                    ROYALTYTHEORYMUST = MonthlyTotalIncome > GUARANTEERATIOINCOME ? MonthlyTotalIncome : GUARANTEERATIOINCOME;// 期收入(月份内) 新期收 不含税
                                }
                            }
                            else
                            {
                                // Other business types may replace the base royalty with tier
                                // rules taken from this period's detail entries.
                                switch (BUSINESSPROJECTModel.SETTLEMENT_MODES)
                                {
                                    case 9998:
                                        // Mode 9998 picks the single tier with the highest
                                        // MINTURNOVER whose threshold, scaled by 10000, is
                                        // strictly below cumulative revenue. Its ratio is applied
                                        // to the whole revenue, and if no threshold is passed the
                                        // base-ratio royalty stays.
                                        if (SHOPROYALTYDETAILModelList.Exists(o => (decimal?)o.MINTURNOVER * 10000 < RevenueAmount2 && o.SHOPROYALTY_ID == shopRoyaltyModel.SHOPROYALTY_ID))
                                        {
                                            SHOPROYALTYDETAILModel SHOPROYALTYDETAILModel = SHOPROYALTYDETAILModelList.Where(o => (decimal?)o.MINTURNOVER * 10000 < RevenueAmount2 && o.SHOPROYALTY_ID == shopRoyaltyModel.SHOPROYALTY_ID).OrderByDescending(o => o.MINTURNOVER).ToList()[0];
                                            GUARANTEERATIOAMOUNT2 = Math.Round(RevenueAmount2 * ((decimal?)SHOPROYALTYDETAILModel.GUARANTEERATIO).GetValueOrDefault() / 100, 2);
                                        }
                                        break;
                                    case 9999:
                                        GUARANTEERATIOAMOUNT2 = 0;
                                        // Mode 9999 discards the base royalty and sums over every
                                        // tier whose threshold is at or below revenue: (revenue -
                                        // threshold) times the tier ratio. Tiers of 0 at 5 and 100
                                        // at 3 with revenue 1500000 give 75000 + 15000 = 90000,
                                        // with each term rounded to cents.
                                        foreach (var item in SHOPROYALTYDETAILModelList.Where(o => (decimal?)o.MINTURNOVER * 10000 <= RevenueAmount2 && o.SHOPROYALTY_ID == shopRoyaltyModel.SHOPROYALTY_ID).OrderByDescending(o => o.MINTURNOVER).ToList())
                                        {
                                            GUARANTEERATIOAMOUNT2 = GUARANTEERATIOAMOUNT2 + Math.Round((RevenueAmount2 - (item.MINTURNOVER.TryParseToDecimal(0) * 10000)) * item.GUARANTEERATIO.TryParseToDecimal(0) / 100, 2);
                                        }
                                        break;
                                    default:
                                        break;
                                }

                                // Whichever rule set the royalty, it is then compared with
                                // coefficient income. NewIncome takes the larger value with tax,
                                // and ROYALTYTHEORYMUST takes the larger value without tax.
                                GUARANTEERATIOINCOME = Math.Round(GUARANTEERATIOAMOUNT2 / (1 + TaxRate / 100), 2);
                                NewIncome = PeriodIncome > GUARANTEERATIOAMOUNT2 ? PeriodIncome : GUARANTEERATIOAMOUNT2;// 期收入(月份内) 新期收 含税
                                ROYALTYTHEORYMUST = MonthlyTotalIncome > GUARANTEERATIOINCOME ? MonthlyTotalIncome : GUARANTEERATIOINCOME;// 期收入(月份内) 新期收 不含税
                            }
                        }

                        // In this row, MINTURNOVER carries RENTFEE without tax, and decoration
                        // dates are cut to their date part at the first space. Payment amounts are
                        // cumulative up to this month. ROYALTYTHEORYMONTHLYMUST is this month's
                        // value minus the previous month's, so 28571.43 after 19047.62 gives
                        // 9523.81.
                        RevenueRecognitionModel newModel = new RevenueRecognitionModel
                        {
                            Id = BUSINESSPROJECTModel.SERVERPARTSHOP_ID,
                            Name = BUSINESSPROJECTModel.SERVERPARTSHOP_NAME,
                            SERVERPART_ID = BUSINESSPROJECTModel.SERVERPART_IDS.TryParseToInt(0),
                            SERVERPART_NAME = BUSINESSPROJECTModel.SERVERPART_NAME,
                            SERVERPARTSHOP_ID = BUSINESSPROJECTModel.SERVERPARTSHOP_ID,
                            SERVERPARTSHOP_NAME = BUSINESSPROJECTModel.SERVERPARTSHOP_NAME,

                            Index = v,
                            IndexStr = string.Format("第{0}期", v), //账期序号
                            IndexDesc = string.Format("{0:yyyy.MM.dd}-{1:yyyy.MM.dd}", ED, ED2),
                            ShopRoyaltyId = shopRoyaltyModel.SHOPROYALTY_ID,

                            BusinessType = BUSINESSPROJECTModel.BUSINESS_TYPE,
                            MERCHANTS_ID = BUSINESSPROJECTModel.MERCHANTS_ID,
                            MERCHANTS_NAME = BUSINESSPROJECTModel.MERCHANTS_NAME,
                            REGISTERCOMPACT_ID = BUSINESSPROJECTModel.REGISTERCOMPACT_ID,
                            SECURITYDEPOSIT = SECURITYDEPOSIT,
                            DecorateStartDate = DecorateStartDate.TryParseToString().Split(' ')[0],
                            DecorateEndDate = DecorateEndDate.TryParseToString().Split(' ')[0],
                            DecorateDesc = DecorateStartDate == null || DecorateEndDate == null ? "" : DecorateStartDate.Value.ToString("yyyy.MM.dd") + "-" + DecorateEndDate.Value.ToString("yyyy.MM.dd"),
                            BUSINESSPROJECT_ID = BUSINESSPROJECTModel.BUSINESSPROJECT_ID,
                            BUSINESSPROJECT_NAME = BUSINESSPROJECTModel.BUSINESSPROJECT_NAME,
                            RENTFEE = RENTFEE,
                            GUARANTEERATIO = GUARANTEERATIO2,
                            TaxRate = TaxRate,//税率
                            MINTURNOVER = Math.Round(RENTFEE.Value / (1 + TaxRate / 100), 2),//铺位权益 不含税
                            MonthlyIncome = MonthlyIncome2,//月收入(不含税)
                            MonthlyCount = MonthlyCount,//月数
                            MonthlyTotalIncome = MonthlyTotalIncome,//期收入(不含税)
                            CurMonthRevenue = RevenueAmount,//月营业额
                            REVENUEDAILY_AMOUNTTotal = RevenueAmount2,
                            GUARANTEERATIOAMOUNT = GUARANTEERATIOAMOUNT2,
                            GUARANTEERATIOINCOME = GUARANTEERATIOINCOME,
                            MOBILEPAY_AMOUNT = BizpSplitMonthID.Compute("sum(MOBILEPAY_AMOUNT)", Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                            CASHPAY_AMOUNT = BizpSplitMonthID.Compute("sum(CASHPAY_AMOUNT)", Select + " and STATISTICS_MONTH <= " + DateTimetemp.ToString("yyyyMM")).TryParseToDecimal(0),
                            MOBILEPAY_CORRECT = MOBILEPAY_CORRECT2,//手动输入点返
                            CASHPAY_CORRECT = CASHPAY_CORRECT2,//手动输入点返
                            RECEIVABLEAMOUNT = NewIncome,//期收入(月份内) 
                            ROYALTYTHEORYMUST = ROYALTYTHEORYMUST,//铺位期权益(不含税)
                            ROYALTYTHEORYOK = SHOPROYALTYTheoryOld,//上月铺位期权益(不含税)
                            ROYALTYTHEORYMONTHLYMUST = ROYALTYTHEORYMUST - SHOPROYALTYTheoryOld,//铺位期权益(本月)
                            Remark = Remark,//备注
                            STATISTICS_MONTH = DateTimetemp.ToString("yyyy/MM")
                        };
                        // A zero coefficient is shown as null.
                        if (newModel.MonthlyCount == 0)
                        {
                            newModel.MonthlyCount = null;
                        }
                        // Approval state mapping matches the first pass: 9000 gives 9, another
                        // listed state gives 1, and no approval gives 0.
                        if (BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM")).Length > 0)
                        {
                            DataRow dr = BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.ToString("yyyyMM"))[0];
                            newModel.BusinessApprovalId = dr["BUSINESSAPPROVAL_ID"].TryParseToInt(0);
                            newModel.bizpsplitMonthId = dr["BIZPSPLITMONTH_ID"].TryParseToInt(0);
                            if (dr["BUSINESSAPPROVAL_STATE"].ToString() == "9000")
                            {
                                newModel.Approvalstate = 9;//已反审批
                            }
                            else
                            {
                                newModel.Approvalstate = 1;//审批中
                            }
                        }
                        else
                        {
                            newModel.Approvalstate = 0;//未审批
                        }

                        // Here any approval on the previous month allows settlement (1), whatever
                        // its state. Otherwise the month is blocked, and the latest earlier
                        // approval reports the month after it, with state 1 for 9000 and 2
                        // otherwise. With no earlier approval, the period start month is reported
                        // with state 0.
                        if (DateTimetemp.ToString("yyyyMM") == minin.ToString("yyyyMM"))
                        {
                            newModel.AllowSettlement = 1;
                        }
                        else
                        {
                            if (BusinessApproval.Select(Select + " and STATISTICS_MONTH = " + DateTimetemp.AddMonths(-1).ToString("yyyyMM")).Length > 0)
                            {
                                newModel.AllowSettlement = 1;
                                newModel.LastSettlementMonth = DateTimetemp.AddMonths(-1).ToString("yyyy/MM");
                            }
                            else
                            {
                                newModel.AllowSettlement = 0;
                                if (BusinessApproval.Select(Select + " and STATISTICS_MONTH < " + DateTimetemp.AddMonths(-1).ToString("yyyyMM")).Length > 0)
                                {
                                    DataRow dr = BusinessApproval.Select(Select + " and STATISTICS_MONTH < " + DateTimetemp.AddMonths(-1).ToString("yyyyMM"), "STATISTICS_MONTH desc")[0];
                                    if (dr["BUSINESSAPPROVAL_STATE"].ToString() == "9000")
                                    {
                                        newModel.LastSettlementMonth = CommonHelper.GetNextMonth(dr["STATISTICS_MONTH"].ToString()).TranslateDateTime();
                                        newModel.LastSettlementState = 1;
                                    }
                                    else
                                    {
                                        newModel.LastSettlementMonth = CommonHelper.GetNextMonth(dr["STATISTICS_MONTH"].ToString()).TranslateDateTime();
                                        newModel.LastSettlementState = 2;
                                    }
                                }
                                else
                                {
                                    newModel.LastSettlementMonth = minin.ToString("yyyy/MM");
                                    newModel.LastSettlementState = 0;
                                }
                            }
                        }
                        // Months before StatisticsMonthStart are computed but not returned. The
                        // base and coefficient still advance for them, so the first returned
                        // month's increment and coefficient match those of an unfiltered run.
                        if (string.IsNullOrWhiteSpace(StatisticsMonthStart) || int.Parse(DateTimetemp.ToString("yyyyMM")) >= StatisticsMonthStart.TryParseToInt(0))
                        {
                            RevenueRecognitionModelList.Add(newModel);
                        }

                        SHOPROYALTYTheoryOld = ROYALTYTHEORYMUST;
                        // Grows by one per month and is capped at 12, so a start coefficient of
                        // 0.5 reaches 11.5 and then 12.
                        if (MonthlyCount < 12)
                        {
                            MonthlyCount += 1;//第二个月开始 系数都是整月的
                            MonthlyCount = MonthlyCount > 12 ? 12 : MonthlyCount;
                        }

                        #endregion
                    }
                }
                v++;
            }

            // IndexDesc begins with the range's start date in yyyy.MM.dd form, so descending text
            // order puts the newest start first. OrderByDescending is stable, so rows with
            // identical ranges keep their insertion order.
            if (RevenueRecognitionModelList.Count > 0)
            {
                RevenueRecognitionModelList = RevenueRecognitionModelList.OrderByDescending(o => o.IndexDesc).ToList();
            }

            return RevenueRecognitionModelList;
        }
    }
}
