/*
 * Creates, rejects and lists monthly settlement records for a business project, running every
 * query and helper call inside the caller's Transaction. ApprovePeriodAccount walks a month range
 * and, for each shop royalty that has period income but no live approval, writes a monthly split
 * row and then a completed approval linked to it. RejectPeriodAccount finds the live approvals in
 * the range and marks them rejected, adding a log entry for each. GetPeriodSupplementList reads
 * nonzero cash corrections from end-of-day accounts and returns them as one total node with a
 * child per row. Each comma-separated ID list passes through ToSafeIdList before it is placed in
 * SQL text.
 */
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using System.Text.RegularExpressions;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        #region 月度结算

        /// <summary>
        /// Returns false only when writing an approval fails. A failed split-row write skips that
        /// record and the loop carries on. Rows already written stay in the transaction for the
        /// caller to commit or roll back.
        /// </summary>
        public static bool ApprovePeriodAccount(Transaction transaction, int ProjectId, string ShopRoyaltyId, string StartMonth, string EndMonth, int? StaffId, string StaffName)
        {
            // The staff name is looked up only when it is blank and an ID is given. Otherwise it
            // is used as passed, so it can stay blank.
            if (string.IsNullOrWhiteSpace(StaffName) && StaffId.HasValue)
            {
                StaffName = USERHelper.GetUSERDetail(transaction, StaffId.Value).USER_NAME;
            }
            // Income records for the whole range are fetched once here and then filtered month by
            // month inside the loop.
            List<RevenueRecognitionModel> revenueRecognitionList = GetProjectPeriodIncome(transaction, ProjectId, ShopRoyaltyId, EndMonth, StartMonth);
            // Selects split rows already tied to a monthly-settlement approval (operation type 12)
            // whose state is not 0, 3000 or 9999. Such a row for a given month and shop royalty
            // blocks creating another one, so running the method again does not duplicate
            // settlements.
            string sql = $@"SELECT 
                    A.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.STATISTICS_MONTH,
                    A.REVENUE_AMOUNT,A.ROYALTY_PRICE,A.ROYALTY_THEORY,
                    A.MOBILEPAY_AMOUNT,A.CASHPAY_AMOUNT,A.ACCREVENUE_AMOUNT,A.ACCROYALTY_PRICE,
                    A.ACCROYALTY_THEORY,A.MOBILEPAY_CORRECT,A.CASHPAY_CORRECT,
                    B.BUSINESSAPPROVAL_ID,B.BUSINESSAPPROVAL_STATE 
                FROM 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,
                    PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                WHERE 
                    A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND B.OPERATION_TYPE = 12 AND 
                    B.BUSINESSAPPROVAL_STATE NOT IN (0,3000,9999) AND 
                    A.BUSINESSPROJECT_ID = {ProjectId} AND 
                    A.SHOPROYALTY_ID IN ({ToSafeIdList(ShopRoyaltyId)})";
            DataTable dtApprove = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql);

            // Months are handled as integers and advanced with CommonHelper.GetNextMonth. EndMonth
            // is parsed again on each pass. If StartMonth is after EndMonth the loop never runs
            // and the method returns true.
            int curMonth = StartMonth.TryParseToInt();
            while (curMonth <= EndMonth.TryParseToInt())
            {
                // A record belongs to this month when its STATISTICS_MONTH equals the month
                // converted by TranslateDateTime. Several shop royalties can match the same month.
                List<RevenueRecognitionModel> revList = revenueRecognitionList.FindAll(o => o.STATISTICS_MONTH == HZQR.Common.Common.Common.TranslateDateTime(curMonth.ToString()));
                foreach (RevenueRecognitionModel curMonthRevenue in revList)
                {
                    // This filters the in-memory approval rows rather than querying again. The
                    // month is compared as a number and the shop royalty ID as quoted text.
                    if (dtApprove.Select("STATISTICS_MONTH = " + curMonth.ToString() + " and SHOPROYALTY_ID = '" + curMonthRevenue.ShopRoyaltyId + "'").Length == 0)
                    {
                        // The dates span the whole income list, not just this month: the part
                        // before the first '-' of the smallest IndexDesc and the part after the
                        // first '-' of the largest, compared as strings. The list cannot be empty
                        // here because revList was taken from it.
                        string startDate = revenueRecognitionList.Min(o => o.IndexDesc).Split('-')[0];
                        string endDate = revenueRecognitionList.Max(o => o.IndexDesc).Split('-')[1];

                        // The new split row starts in the 待审批 state with the 月度默认 account type.
                        // Its dots in the dates become slashes, and its decimal amounts are cast
                        // to double.
                        BIZPSPLITMONTHModel bizpsmonthInfo = new BIZPSPLITMONTHModel()
                        {
                            STATISTICS_MONTH = curMonthRevenue.STATISTICS_MONTH,
                            SHOPROYALTY_ID = curMonthRevenue.ShopRoyaltyId,
                            REGISTERCOMPACT_ID = curMonthRevenue.REGISTERCOMPACT_ID,
                            BUSINESSPROJECT_ID = curMonthRevenue.BUSINESSPROJECT_ID,
                            MERCHANTS_ID = curMonthRevenue.MERCHANTS_ID,
                            SERVERPART_ID = curMonthRevenue.SERVERPART_ID.TryParseToString(),
                            SERVERPART_NAME = curMonthRevenue.SERVERPART_NAME,
                            SERVERPARTSHOP_ID = curMonthRevenue.SERVERPARTSHOP_ID,
                            SERVERPARTSHOP_NAME = curMonthRevenue.SERVERPARTSHOP_NAME,
                            BUSINESS_TYPE = (int?)curMonthRevenue.BusinessType,
                            STARTDATE = startDate.Replace(".", "/"),
                            ENDDATE = endDate.Replace(".", "/"),
                            REVENUE_AMOUNT = (double)curMonthRevenue.CurMonthRevenue,
                            ROYALTY_PRICE = (double)curMonthRevenue.GUARANTEERATIOAMOUNT,
                            ROYALTY_THEORY = (double)curMonthRevenue.GUARANTEERATIOINCOME,
                            MINTURNOVER = (double?)curMonthRevenue.RENTFEE,
                            GUARANTEERATIO = (double?)curMonthRevenue.GUARANTEERATIO,
                            MOBILEPAY_AMOUNT = (double?)curMonthRevenue.MOBILEPAY_AMOUNT,
                            CASHPAY_AMOUNT = (double?)curMonthRevenue.CASHPAY_AMOUNT,
                            MOBILEPAY_CORRECT = (double?)curMonthRevenue.MOBILEPAY_CORRECT,
                            CASHPAY_CORRECT = (double?)curMonthRevenue.CASHPAY_CORRECT,
                            ACCREVENUE_AMOUNT = (double)curMonthRevenue.REVENUEDAILY_AMOUNTTotal,
                            ACCROYALTY_PRICE = (double)curMonthRevenue.ROYALTYTHEORYMUST,
                            ACCROYALTY_THEORY = (double)curMonthRevenue.ROYALTYTHEORYOK,
                            ACCOUNT_TYPE = (int)BIZPSPLITMONTHHelper.BIZPSPLITMONTH_ACCOUNT_TYPE.月度默认,
                            BIZPSPLITMONTH_STATE = (short)BIZPSPLITMONTHHelper.BIZPSPLITMONTH_STATE_ENUM.待审批,
                            RECORD_DATE = DateTime.Now,
                        };
                        // The approval is written only after the split row syncs. It takes
                        // BIZPSPLITMONTH_ID from the same model as its BUSINESSPROCESS_ID, which
                        // is the link the query above joins on.
                        if (BIZPSPLITMONTHHelper.SynchroBIZPSPLITMONTH(transaction, bizpsmonthInfo))
                        {
                            // The approval is created already in the 已审结 state. Its accept code
                            // has the form "operation type-project ID", and its start and end
                            // dates are both the current time.
                            BUSINESSAPPROVALModel approveInfo = new BUSINESSAPPROVALModel()
                            {
                                OPERATION_TYPE = (int)APPLYAPPROVEHelper.SynchroRefreshType.月度结算,
                                BUSINESSPROCESS_ID = bizpsmonthInfo.BIZPSPLITMONTH_ID,
                                BUSINESSPROCESS_NAME = $"{curMonthRevenue.BUSINESSPROJECT_NAME}【{curMonthRevenue.IndexDesc}】月度结算",
                                PROINST_ID = ProjectId,
                                ACCEPT_CODE = $"{(int)APPLYAPPROVEHelper.SynchroRefreshType.月度结算}-{ProjectId}",
                                SERVERPART_ID = curMonthRevenue.SERVERPART_ID,
                                SERVERPART_NAME = curMonthRevenue.SERVERPART_NAME,
                                SERVERPARTSHOP_ID = curMonthRevenue.SERVERPARTSHOP_ID,
                                SERVERPARTSHOP_NAME = curMonthRevenue.SERVERPARTSHOP_NAME,
                                SERVERPART_IDS = $"{curMonthRevenue.SERVERPART_ID}",
                                BUSINESS_STARTDATE = DateTime.Now.ToString(),
                                BUSINESS_ENDDATE = DateTime.Now.ToString(),
                                STAFF_ID = StaffId,
                                STAFF_NAME = StaffName,
                                BUSINESSAPPROVAL_STATE = (int)BUSINESSAPPROVALHelper.BUSINESSAPPROVAL_STATE_ENUM.已审结,
                                BUSINESSAPPROVAL_DESC = "系统自动生成月度结算"
                            };
                            // The first failure returns at once, so later records and months go
                            // unprocessed.
                            if (!BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approveInfo))
                            {
                                return false;
                            }
                        }
                    }
                }
                curMonth = CommonHelper.GetNextMonth(curMonth.ToString()).TryParseToInt();
            }
            return true;
        }

        /// <summary>
        /// Always returns true. An approval that cannot be loaded or saved is skipped silently.
        /// </summary>
        public static bool RejectPeriodAccount(Transaction transaction, int ProjectId, string ShopRoyaltyId, string StartMonth, string EndMonth, int? StaffId, string StaffName)
        {
            if (string.IsNullOrWhiteSpace(StaffName) && StaffId.HasValue)
            {
                StaffName = USERHelper.GetUSERDetail(transaction, StaffId.Value).USER_NAME;
            }
            // Unlike approval, the month range is filtered in SQL with BETWEEN, which includes
            // both ends. GROUP BY returns each approval ID once.
            string sql = $@"SELECT 
                    B.BUSINESSAPPROVAL_ID 
                FROM 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,
                    PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                WHERE 
                    A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND B.OPERATION_TYPE = 12 AND 
                    B.BUSINESSAPPROVAL_STATE NOT IN (0,3000,9999) AND 
                    A.STATISTICS_MONTH BETWEEN {StartMonth.TryParseToInt()} AND {EndMonth.TryParseToInt()} AND 
                    A.BUSINESSPROJECT_ID = {ProjectId} AND 
                    A.SHOPROYALTY_ID IN ({ToSafeIdList(ShopRoyaltyId)}) 
                GROUP BY 
                    B.BUSINESSAPPROVAL_ID";
            DataTable dtApprove = new BUSINESSPROJECT(transaction).ExecuteDataTable(sql);

            foreach (DataRow drApprove in dtApprove.Rows)
            {
                // The full approval is reloaded so that all of its other fields are kept when it
                // is saved back.
                BUSINESSAPPROVALModel approveInfo = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, drApprove["BUSINESSAPPROVAL_ID"].TryParseToInt());
                if (approveInfo != null)
                {
                    // Rows whose approval is missing or has no ID are left untouched.
                    if (approveInfo.BUSINESSAPPROVAL_ID != null)
                    {
                        approveInfo.BUSINESS_ENDDATE = DateTime.Now.ToString();
                        approveInfo.BUSINESSAPPROVAL_STATE = (int)BUSINESSAPPROVALHelper.BUSINESSAPPROVAL_STATE_ENUM.已驳回;
                        // The approver IDs and names are cleared, and the rejecting staff name and
                        // reason are recorded.
                        approveInfo.APPOVED_IDS = "";
                        approveInfo.APPOVED_NAME = "";
                        approveInfo.REJECTSTAFF_NAME = StaffName;
                        approveInfo.REJECT_INFO = "流程驳回，重新处理";
                        // The log record is added only after the approval saves. Its own result is
                        // not checked.
                        if (BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, approveInfo))
                        {
                            APPLYAPPROVEModel refreshInfo = new APPLYAPPROVEModel()
                            {
                                TABLE_ID = approveInfo.BUSINESSAPPROVAL_ID,
                                TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                                APPLYAPPROVE_TYPE = (int)APPLYAPPROVEHelper.SynchroType.驳回,
                                APPLYAPPROVE_NAME = "年度审批驳回",
                                APPLYAPPROVE_INFO = approveInfo.REJECT_INFO,
                                APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                                STAFF_ID = StaffId,
                                STAFF_NAME = StaffName,
                            };
                            APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, refreshInfo);
                        }
                    }
                }
            }
            return true;
        }

        //  月度结算-异常修正
        public static List<NestingModel<PeriodCorrectModel>> GetPeriodSupplementList(Transaction transaction, int ProjectId, string ShopRoyaltyId, string ServerpartShopId, string StartDate, string EndDate)
        {
            // An exception is thrown when the project is missing or has no shop ID. The query
            // below filters on the ServerpartShopId argument, not on the project's shop ID.
            BUSINESSPROJECTModel businessInfo = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, ProjectId);
            if (businessInfo == null || string.IsNullOrWhiteSpace(businessInfo.SERVERPARTSHOP_ID))
            {
                throw new Exception("请传入正确的经营项目");
            }
            List<NestingModel<PeriodCorrectModel>> resultData = new List<NestingModel<PeriodCorrectModel>>();

            // StartDate and EndDate must be in YYYY/MM/DD form, and any single quotes are doubled.
            // The upper bound is EndDate plus one day, exclusive, so rows timed at any point on
            // the last day are included. Only valid rows with a nonzero cash correction are
            // returned.
            string sqlSupplement = $@"SELECT 
                    A.ENDACCOUNT_ID,A.SERVERPART_ID,A.SERVERPART_NAME,A.SHOPCODE,A.SHOPNAME,
                    A.ENDACCOUNT_DATE,B.SERVERPARTSHOP_ID,A.CASH_CORRECT,
                    A.DIFFERENCE_REASON,A.DESCRIPTION_STAFF,A.DESCRIPTION_DATE 
                FROM 
                    HIGHWAY_SELLDATA.T_ENDACCOUNT A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND 
                    A.VALID = 1 AND B.SERVERPARTSHOP_ID IN ({ToSafeIdList(ServerpartShopId)}) AND 
                    A.STATISTICS_DATE >= TO_DATE('{StartDate?.Replace("'", "''")}','YYYY/MM/DD') AND 
                    A.STATISTICS_DATE < TO_DATE('{EndDate?.Replace("'", "''")}','YYYY/MM/DD') + 1 AND 
                    A.CASH_CORRECT <> 0";
            DataTable dtSupplement = new SERVERPARTSHOP(transaction).ExecuteDataTable(sqlSupplement);

            // With no correction rows, an empty list is returned instead of a total node holding
            // zero.
            if (dtSupplement.Rows.Count == 0)
            {
                return resultData;
            }
            NestingModel<PeriodCorrectModel> nesPirodMonth = new NestingModel<PeriodCorrectModel>()
            {
                children = new List<NestingModel<PeriodCorrectModel>>()
            };
            // An empty filter with ENDACCOUNT_DATE as the sort returns every row in ascending date
            // order, so the children are listed chronologically.
            foreach (DataRow d in dtSupplement.Select("", "ENDACCOUNT_DATE"))
            {
                NestingModel<PeriodCorrectModel> nesPirod = new NestingModel<PeriodCorrectModel>()
                {
                    node = new PeriodCorrectModel
                    {
                        BusinessProjectId = ProjectId,
                        StatisticsDate = d["ENDACCOUNT_DATE"].ToString(),
                        ServerpartId = d["SERVERPART_ID"].TryParseToInt(),
                        ServerpartName = d["SERVERPART_NAME"].ToString(),
                        ServerpartShopId = d["SERVERPARTSHOP_ID"].TryParseToInt(),
                        ServerpartShopCode = d["SHOPCODE"].ToString(),
                        ServerpartShopName = d["SHOPNAME"].ToString(),
                        CorrectAmount = d["CASH_CORRECT"].TryParseToDecimal(),
                        CorrectStaff = d["DESCRIPTION_STAFF"].ToString(),
                        CorrectDesc = d["DIFFERENCE_REASON"].ToString()
                    }
                };
                nesPirodMonth.children.Add(nesPirod);
            }
            //计算合计
            nesPirodMonth.node = new PeriodCorrectModel
            {
                BusinessProjectId = ProjectId,
                StatisticsDate = "合计",
                ServerpartId = dtSupplement.Rows[0]["SERVERPART_ID"].TryParseToInt(),
                ServerpartName = dtSupplement.Rows[0]["SERVERPART_NAME"].ToString(),
                CorrectAmount = nesPirodMonth.children.Sum(o => o.node.CorrectAmount),
            };
            // The result holds at most one node. For example, children with corrections of 10.5
            // and -3 give a total of 7.5. The total's service area comes from Rows[0] in query
            // order, not in sorted order.
            resultData.Add(nesPirodMonth);
            return resultData;
        }

        /// <summary>
        /// Splits on commas, trims each entry and keeps only optionally negative whole numbers. For
        /// example, " 12, abc,-3 ,4.5" becomes "12,-3". A null input is treated as empty, and the
        /// result is then an empty string.
        /// </summary>
        private static string ToSafeIdList(string idList)
        {
            return string.Join(",", (idList ?? "").Split(',').Select(o => o.Trim()).Where(o => Regex.IsMatch(o, @"^-?\d+$")));
        }

        #endregion
    }
}
