/*
 * Builds a reconciliation tree for one business project, with contract periods at the top and
 * monthly rows beneath each. GetProjectPeriodAccount loads the project, may widen the requested
 * royalty id list, and fetches revenue-confirmation rows. It also queries monthly split-account
 * corrections joined to their approval records. Each revenue row is turned into a
 * ReconciliationItemModel by bindPeriodAccountData, and monthly corrections and approval state are
 * then laid onto the month nodes and summed into their period.
 */
using System;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;
using System.Linq;
using HZQR.Common;
using System.Data;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {

        /// <summary>
        /// Returns null when the project cannot be found. The royalty and approval id arguments are
        /// comma-separated lists that narrow both the revenue rows and the correction rows.
        /// </summary>
        public static ProjectPeriodModel GetProjectPeriodAccount(SuperMap.RealEstate.ServiceModel.Transaction transaction, int BUSINESSPROJECT_ID, string SHOPROYALTY_ID, string BUSINESSAPPROVAL_ID)
        {
            ProjectPeriodModel projectPeriodAccount = new ProjectPeriodModel
            {
                ProjectModel = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, BUSINESSPROJECT_ID)
            };
            // A project without a BUSINESSPROJECT_ID counts as not found, the same as a null
            // detail.
            if (projectPeriodAccount.ProjectModel == null || !projectPeriodAccount.ProjectModel.BUSINESSPROJECT_ID.HasValue) return null;
            if (!string.IsNullOrWhiteSpace(SHOPROYALTY_ID))
            {
                // Loads every royalty of the project, capped at 9999 by the page size, so the
                // requested ids can be checked against the earliest and latest ones.
                List<SHOPROYALTYModel> sHOPROYALTYList = SHOPROYALTYHelper.GetSHOPROYALTYList(transaction, new SearchModel<SHOPROYALTYSearchModel>
                {
                    SearchParameter = new SHOPROYALTYSearchModel
                    {
                        BUSINESSPROJECT_ID = BUSINESSPROJECT_ID
                    },
                    PageIndex = 1,
                    PageSize = 9999
                });
                // With no royalties on record the requested id list is passed on unchanged.
                if (sHOPROYALTYList.Count > 0)
                {
                    string[] ids = SHOPROYALTY_ID.Split(',');
                    List<SHOPROYALTYModel> AllShopRoyaltyList = sHOPROYALTYList.FindAll(o => ids.Contains(o.SHOPROYALTY_ID.ToString()));
                    // If a requested royalty has no other royalty starting before it, "-1," and
                    // "0," are put in front of the list (unless already present). If one has no
                    // royalty ending after it, ",-2" is added at the end. Example: with royalties
                    // 5 (first half) and 6 (second half), "5" becomes "-1,0,5", "6" becomes
                    // "6,-2", and "5,6" becomes "-1,0,5,6,-2".
                    if (!ids.Contains("-1") && AllShopRoyaltyList.Exists(o => sHOPROYALTYList.Count(p => p.STARTDATE < o.STARTDATE) == 0))
                        SHOPROYALTY_ID = (!ids.Contains("-1") ? "-1," : "") + (!ids.Contains("0") ? "0," : "") + SHOPROYALTY_ID;
                    if (!ids.Contains("-2") && AllShopRoyaltyList.Exists(o => sHOPROYALTYList.Count(p => p.ENDDATE > o.ENDDATE) == 0))
                        SHOPROYALTY_ID += ",-2";
                }
            }
            // Uses the widened id list, so the marker ids added above also reach this query.
            List<REVENUECONFIRMModel> periodList = REVENUECONFIRMHelper.GetREVENUECONFIRMList(transaction, new SearchModel<REVENUECONFIRMModel>
            {
                SearchParameter = new REVENUECONFIRMModel
                {
                    BUSINESSPROJECT_ID = BUSINESSPROJECT_ID,
                    SHOPROYALTY_IDS = SHOPROYALTY_ID,
                    BUSINESSAPPROVAL_IDS = BUSINESSAPPROVAL_ID
                },
                PageIndex = 1,
                PageSize = 9999
            });
            string whereSql = " AND A.BUSINESSPROJECT_ID = " + BUSINESSPROJECT_ID;
            if (!string.IsNullOrWhiteSpace(SHOPROYALTY_ID))
            {
                // Keeps only tokens that parse as integers and rewrites them in canonical form, so
                // " 5" becomes "5". If none parse, IN (NULL) matches no rows.
                List<string> royaltyIds = SHOPROYALTY_ID.Split(',').Where(o => int.TryParse(o.Trim(), out int royaltyId))
                    .Select(o => int.Parse(o.Trim()).ToString()).ToList();
                whereSql += " AND A.SHOPROYALTY_ID IN (" + (royaltyIds.Count > 0 ? string.Join(",", royaltyIds) : "NULL") + ")";
            }
            // Joins each monthly split row to its approval record of operation type 12 and drops
            // approvals in states 0, 3000 and 9999.
            string sql = @"SELECT 
                    A.BUSINESSPROJECT_ID,A.SHOPROYALTY_ID,A.STATISTICS_MONTH,
                    A.CASHPAY_CORRECT,A.MOBILEPAY_CORRECT,A.ACCCASHPAY_CORRECT,A.ACCMOBILEPAY_CORRECT,
                    B.BUSINESSAPPROVAL_ID,B.BUSINESSAPPROVAL_STATE 
                FROM 
                    PLATFORM_DASHBOARD.T_BIZPSPLITMONTH A,
                    PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL B 
                WHERE 
                    A.BIZPSPLITMONTH_ID = B.BUSINESSPROCESS_ID AND B.OPERATION_TYPE = 12 AND 
                    B.BUSINESSAPPROVAL_STATE NOT IN (0,3000,9999)" + whereSql;
            DataTable accTable = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(sql, null, 0, 0);
            // With no revenue rows, ProjectPeriodList is left unassigned instead of being set to
            // an empty list.
            if (periodList.Count > 0)
            {
                projectPeriodAccount.ProjectPeriodList = new List<NestingModel<ReconciliationItemModel>>();
                // Rows with an empty BUSINESS_MONTH are period totals, taken in PERIOD_INDEX
                // order. Rows that have a month are attached below the period with the same
                // PERIOD_INDEX, ordered by start date.
                foreach (var item in periodList.FindAll(o => string.IsNullOrWhiteSpace(o.BUSINESS_MONTH)).OrderBy(o => o.PERIOD_INDEX))
                {
                    NestingModel<ReconciliationItemModel> period = new NestingModel<ReconciliationItemModel>
                    {
                        node = bindPeriodAccountData(item),
                        children = new List<NestingModel<ReconciliationItemModel>>()
                    };
                    period.node.BusinessType = projectPeriodAccount.ProjectModel.BUSINESS_TYPE;
                    period.node.IsApplySuccess = item.REVENUE_VALID == 1;
                    // SettlementState 1 means the period's revenue is valid (REVENUE_VALID is 1),
                    // and 2 means it is not.
                    period.node.SettlementState = period.node.IsApplySuccess ? 1 : 2;
                    foreach (var day in periodList.FindAll(o => !string.IsNullOrWhiteSpace(o.BUSINESS_MONTH) && o.PERIOD_INDEX == item.PERIOD_INDEX)
                        .OrderBy(o => o.BUSINESS_STARTDATE.TryParseToDateTime()))
                    {
                        NestingModel<ReconciliationItemModel> end = new NestingModel<ReconciliationItemModel>
                        {
                            node = bindPeriodAccountData(day)
                        };
                        // The month text loses its slashes so it can be compared as a number with
                        // STATISTICS_MONTH; "YYYY/MM" becomes YYYYMM. Only the first matching row
                        // is used.
                        if (accTable.Select("SHOPROYALTY_ID = '" + day.SHOPROYALTY_ID + "' and STATISTICS_MONTH = " + day.BUSINESS_MONTH.Replace("/", "")).Length > 0)
                        {
                            DataRow db = accTable.Select("SHOPROYALTY_ID = '" + day.SHOPROYALTY_ID + "' and STATISTICS_MONTH = " + day.BUSINESS_MONTH.Replace("/", ""))[0];
                            end.node.CashCorrect = db["CASHPAY_CORRECT"].TryParseToDecimal();
                            end.node.MobilePayCorrect = db["MOBILEPAY_CORRECT"].TryParseToDecimal();
                            end.node.BusinessApprovalId = db["BUSINESSAPPROVAL_ID"].TryParseToInt(0);
                            // The month counts as applied only when its approval state is exactly
                            // 9000.
                            end.node.IsApplySuccess = db["BUSINESSAPPROVAL_STATE"].ToString() == "9000";
                            end.node.SettlementState = end.node.IsApplySuccess ? 1 : 2;
                            // Month corrections are added into the period, and a period that has
                            // no correction yet starts from 0.
                            period.node.CashCorrect = (period.node.CashCorrect ?? 0) + end.node.CashCorrect;
                            period.node.MobilePayCorrect = (period.node.MobilePayCorrect ?? 0) + end.node.MobilePayCorrect;
                        }
                        else
                        {
                            // A month with no correction row gets SettlementState 0, which sets it
                            // apart from approved (1) and unapproved (2).
                            end.node.IsApplySuccess = false;
                            end.node.SettlementState = 0;
                        }
                        // Early settlement is true only when the value is present and equals 1.
                        end.node.EarlySettlement = day.EARLY_SETTLEMENT.HasValue && day.EARLY_SETTLEMENT.Value == 1;
                        period.children.Add(end);
                    }
                    projectPeriodAccount.ProjectPeriodList.Add(period);
                }
            }
            return projectPeriodAccount;
        }

        /// <summary>
        /// Copies one revenue-confirmation row into a reconciliation item and derives the cash,
        /// total-fee, rent and receivable figures from it. It also splits the description into
        /// per-code paid amounts.
        /// </summary>
        public static ReconciliationItemModel bindPeriodAccountData(REVENUECONFIRMModel periodModel)
        {
            ReconciliationItemModel ReconciliationItemModel = new ReconciliationItemModel
            {
                RevenueConfirmId = periodModel.REVENUECONFIRM_ID,
                ShopRoyalty_Id = periodModel.SHOPROYALTY_ID,
                PeriodIndexStr = periodModel.BUSINESS_PERIOD,
                PeriodIndex = periodModel.PERIOD_INDEX,
                PeriodDesc = periodModel.BUSINESS_STARTDATE?.Replace("/", ".") + "-" + periodModel.BUSINESS_ENDDATE?.Replace("/", "."),
                StartDate = periodModel.BUSINESS_STARTDATE,
                EndDate = periodModel.BUSINESS_ENDDATE,
                CashAmount = periodModel.ACTUAL_REVENUE.TryParseToDecimal() - periodModel.MOBILEPAY_AMOUNT.TryParseToDecimal(),
                MobilePayAmount = (decimal?)periodModel.MOBILEPAY_AMOUNT,
                RevenueAmount = (decimal?)periodModel.ACTUAL_REVENUE,
                CorrectAmount = (decimal?)periodModel.CORRECT_AMOUNT,
                GuaranteeFee = (decimal?)periodModel.ACTUAL_ACCOUNTS,
                GuaranteeRatio = (decimal?)periodModel.GUARANTEERATIO,
                MinturnOver = (decimal?)periodModel.GUARANTEE_AMOUNT,
                RoyaltyAmount = (decimal?)periodModel.ROYALTY_PRICE,
                SubroyaltyAmount = (decimal?)periodModel.SUBROYALTY_PRICE,
                RoyaltyTheory = (decimal?)periodModel.PARTYA_SHAREPROFIT,
                SubroyaltyTheory = (decimal?)periodModel.PARTYB_SHAREPROFIT,
                PropertyFee = (decimal?)periodModel.PROPERTYFEE,
                HouseRent = (decimal?)periodModel.HOUSERENT,
                BreachPenalty = (decimal?)periodModel.BREACHPENALTY,
                ElectricityCharge = (decimal?)periodModel.ELECTRICITYCHARGE,
                WaterCharge = (decimal?)periodModel.WATERCHARGE,
                OtherFee = (decimal?)periodModel.OTHERFEE,
                PaidFee = (decimal?)periodModel.PAID_AMOUNT,
                TotalFee = periodModel.PROPERTYFEE.TryParseToDecimal() + periodModel.HOUSERENT.TryParseToDecimal() +
                    periodModel.BREACHPENALTY.TryParseToDecimal() + periodModel.ELECTRICITYCHARGE.TryParseToDecimal() +
                    periodModel.WATERCHARGE.TryParseToDecimal() + periodModel.OTHERFEE.TryParseToDecimal(),
                RefundSupplement = (decimal?)periodModel.LIQUIDATION_AMOUNT,
                Remark = periodModel.REVENUECONFIRM_DESC
            };
            // RentPayment is the royalty price minus TotalFee, and ReceivableAmount is
            // ACTUAL_ACCOUNTS plus TotalFee. With royalty 500, accounts 300 and fees 120, they
            // come to 380 and 420.
            ReconciliationItemModel.RentPayment = periodModel.ROYALTY_PRICE.TryParseToDecimal() - ReconciliationItemModel.TotalFee.TryParseToDecimal();
            ReconciliationItemModel.ReceivableAmount = periodModel.ACTUAL_ACCOUNTS.TryParseToDecimal() + ReconciliationItemModel.TotalFee.TryParseToDecimal();
            // The description is read as comma-separated "code:amount" pairs, and codes not listed
            // in the switch are ignored.
            if (!string.IsNullOrWhiteSpace(periodModel.REVENUECONFIRM_DESC))
            {
                string[] payType = periodModel.REVENUECONFIRM_DESC.Split(',');
                foreach (var item in payType)
                {
                    switch (item.Split(':')[0])
                    {
                        // Each of these codes overwrites its field, so if a code appears twice the
                        // last amount is kept.
                        case "9010":
                            ReconciliationItemModel.PaidFee_9010 = item.Split(':')[1].TryParseToDecimal();
                            break;
                        case "9020":
                            ReconciliationItemModel.PaidFee_9020 = item.Split(':')[1].TryParseToDecimal();
                            break;
                        case "9030":
                            ReconciliationItemModel.PaidFee_9030 = item.Split(':')[1].TryParseToDecimal();
                            break;
                        case "9050":
                            ReconciliationItemModel.PaidFee_9050 = item.Split(':')[1].TryParseToDecimal();
                            break;
                        case "9090":
                            ReconciliationItemModel.PaidFee_9090 = item.Split(':')[1].TryParseToDecimal();
                            break;
                        // Codes 9099 and 9000 add into the same field, so "9000:20,9099:30" gives
                        // PaidFee_9099 = 50.
                        case "9099":
                        case "9000":
                            ReconciliationItemModel.PaidFee_9099 = ReconciliationItemModel.PaidFee_9099.TryParseToDecimal() + item.Split(':')[1].TryParseToDecimal();
                            break;
                    }
                }
            }
            return ReconciliationItemModel;
        }
    }
}
