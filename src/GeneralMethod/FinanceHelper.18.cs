/*
 * Records revenue corrections for each business project and shop royalty as split-month rows in a
 * target statistics month. The method first loads, through one transaction, the NORMAL-state rows
 * for the correction month and for the target month, plus the acting user when one is given. For
 * each correction it builds a readable change note. It then takes amounts as deltas against the
 * old month's row, or takes the correction's full amounts when no old row exists. An existing
 * target-month row is first saved as IGNORE and its object reused, and each correction ends with
 * one final save.
 */
using AlsaRen.Common.Model;
using Newtonsoft.Json;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using AlsaRen.Common.Auxiliary;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        /// <summary>
        /// 收入校正生成或更新未确认款数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="UserId">由谁触发的调整,为空则表示系统调整</param>
        /// <param name="CorrectList">需要校正的数据</param>
        /// <param name="StatisticsMonth">校正数据的统计月份</param>
        public static void CorrectRevenueAccountData(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? UserId, List<RevenueRecognitionModel> CorrectList, string StatisticsMonth)
        {
            #region  获取数据
            // Old rows come only from the first correction's STATISTICS_MONTH, so CorrectList must
            // be non-empty, and the months of the other items play no part in this query. The
            // project filter is a comma-joined ID list. Enum GetHashCode yields the underlying
            // integer value, which is cast to short for the state filter. PageIndex 1 with
            // PageSize 9999 fetches up to 9999 rows in one page.
            List<PROJECTSPLITMONTHModel> OldPROJECTSPLITMONTHModels = PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHList(transaction, new SearchModel<PROJECTSPLITMONTHModel>
            {
                SearchParameter = new PROJECTSPLITMONTHModel
                {
                    STATISTICS_MONTH_Start = CorrectList[0].STATISTICS_MONTH,
                    STATISTICS_MONTH_End = CorrectList[0].STATISTICS_MONTH,
                    BUSINESSPROJECT_IDS = string.Join(",", CorrectList.Select(o => o.BUSINESSPROJECT_ID)),
                    PROJECTSPLITMONTH_STATE = (short)PROJECTSPLITMONTH_STATE.NORMAL.GetHashCode()
                },
                PageIndex = 1,
                PageSize = 9999
            });
            // This is the same query for the target StatisticsMonth. Its rows are the ones
            // replaced or created below, while the old rows give the baseline for the deltas.
            List<PROJECTSPLITMONTHModel> CurrentPROJECTSPLITMONTHModels = PROJECTSPLITMONTHHelper.GetPROJECTSPLITMONTHList(transaction, new SearchModel<PROJECTSPLITMONTHModel>
            {
                SearchParameter = new PROJECTSPLITMONTHModel
                {
                    STATISTICS_MONTH_Start = StatisticsMonth,
                    STATISTICS_MONTH_End = StatisticsMonth,
                    BUSINESSPROJECT_IDS = string.Join(",", CorrectList.Select(o => o.BUSINESSPROJECT_ID)),
                    PROJECTSPLITMONTH_STATE = (short)PROJECTSPLITMONTH_STATE.NORMAL.GetHashCode()
                },
                PageIndex = 1,
                PageSize = 9999
            });
            // This stays null for a system adjustment, when UserId is null. In that case the note
            // starts with an empty name, and STAFF_ID and STAFF_NAME are saved as null.
            USERModel uSERModel = null;
            if (UserId != null)
            {
                uSERModel = USERHelper.GetUSERDetail(transaction, UserId.Value, false);
            }
            #endregion
            #region  具体过程
            // Each correction is handled on its own and ends with exactly one save at the bottom
            // of the loop, plus an extra save when an existing target-month row is found.
            foreach (var correctModel in CorrectList)
            {
                // The match uses both the project and the shop royalty ID. Find returns the first
                // match or null, and that null decides below whether a new object is built or the
                // found one is reused.
                var CurrentPROJECTSPLITMONTHModel = CurrentPROJECTSPLITMONTHModels.Find(o => o.BUSINESSPROJECT_ID == correctModel.BUSINESSPROJECT_ID && o.SHOPROYALTY_ID == correctModel.ShopRoyaltyId);
                // The note ends with a full-width colon, and the timestamp uses the current
                // culture. Each appended change checks for that colon, so the first change follows
                // it directly and later ones are joined with a full-width comma. For example, if
                // only the monthly amount differs, the note ends in 数据：本月应确认收入从X调整为Y.
                var PROJECTSPLITMONTHModel_DESC = $"{uSERModel?.USER_NAME ?? ""}于{DateTime.Now.ToString()}调整项目【{correctModel.BUSINESSPROJECT_NAME}】{correctModel.IndexStr}【{correctModel.STATISTICS_MONTH}】的应收款数据：";
                //如果当月已存在记录则需修正数据
                if (OldPROJECTSPLITMONTHModels.Exists(o => o.BUSINESSPROJECT_ID == correctModel.BUSINESSPROJECT_ID && o.SHOPROYALTY_ID == correctModel.ShopRoyaltyId))
                {
                    // This uses the same predicate as the Exists check just above, so the result
                    // is not null inside this branch.
                    var OldPROJECTSPLITMONTHModel = OldPROJECTSPLITMONTHModels.Find(o => o.BUSINESSPROJECT_ID == correctModel.BUSINESSPROJECT_ID && o.SHOPROYALTY_ID == correctModel.ShopRoyaltyId);
                    #region CI
                    // Each stored double is converted to decimal? before being compared with the
                    // corrected amount. A null on only one side counts as a change. If none of the
                    // three amounts differ, the note keeps its trailing colon and lists no change.
                    if (correctModel.ROYALTYTHEORYMUST != (decimal?)OldPROJECTSPLITMONTHModel.CONFIRM_INCOME)
                    {
                        PROJECTSPLITMONTHModel_DESC = $"{PROJECTSPLITMONTHModel_DESC}{(PROJECTSPLITMONTHModel_DESC.EndsWith("：") ? "" : "，")}累计应确认收入从{OldPROJECTSPLITMONTHModel.CONFIRM_INCOME}调整为{correctModel.ROYALTYTHEORYMUST}";
                    }
                    // The corrected cumulative confirmed amount is compared against the old row's
                    // LMONTH_COMINCOME.
                    if (correctModel.ROYALTYTHEORYOK != (decimal?)OldPROJECTSPLITMONTHModel.LMONTH_COMINCOME)
                    {
                        PROJECTSPLITMONTHModel_DESC = $"{PROJECTSPLITMONTHModel_DESC}{(PROJECTSPLITMONTHModel_DESC.EndsWith("：") ? "" : "，")}累计已确认收入从{OldPROJECTSPLITMONTHModel.LMONTH_COMINCOME}调整为{correctModel.ROYALTYTHEORYOK}";
                    }
                    // The corrected monthly amount is compared against the old row's
                    // CMONTH_COMINCOME.
                    if (correctModel.ROYALTYTHEORYMONTHLYMUST != (decimal?)OldPROJECTSPLITMONTHModel.CMONTH_COMINCOME)
                    {
                        PROJECTSPLITMONTHModel_DESC = $"{PROJECTSPLITMONTHModel_DESC}{(PROJECTSPLITMONTHModel_DESC.EndsWith("：") ? "" : "，")}本月应确认收入从{OldPROJECTSPLITMONTHModel.CMONTH_COMINCOME}调整为{correctModel.ROYALTYTHEORYMONTHLYMUST}";
                    }
                    #endregion
                    // With no target-month row, a new one is built from the old row's identity and
                    // contract fields, stamped with the target month.
                    if (CurrentPROJECTSPLITMONTHModel == null)
                    {
                        // The amounts are deltas. A corrected cumulative amount of 1500 against an
                        // old CONFIRM_INCOME of 1200 stores 300, and a null on either side stores
                        // null. The new row starts in the CONFIRM state with the acting user and
                        // the current time.
                        CurrentPROJECTSPLITMONTHModel = new PROJECTSPLITMONTHModel()
                        {
                            STATISTICS_MONTH = StatisticsMonth,
                            SHOPROYALTY_ID = OldPROJECTSPLITMONTHModel.SHOPROYALTY_ID,
                            REGISTERCOMPACT_ID = OldPROJECTSPLITMONTHModel.REGISTERCOMPACT_ID,
                            BUSINESSPROJECT_ID = OldPROJECTSPLITMONTHModel.BUSINESSPROJECT_ID,
                            MERCHANTS_ID = OldPROJECTSPLITMONTHModel.MERCHANTS_ID,
                            SERVERPART_ID = OldPROJECTSPLITMONTHModel.SERVERPART_ID,
                            SERVERPART_NAME = OldPROJECTSPLITMONTHModel.SERVERPART_NAME,
                            SERVERPARTSHOP_ID = OldPROJECTSPLITMONTHModel.SERVERPARTSHOP_ID,
                            SERVERPARTSHOP_NAME = OldPROJECTSPLITMONTHModel.SERVERPARTSHOP_NAME,
                            COMPACT_STARTDATE = OldPROJECTSPLITMONTHModel.COMPACT_STARTDATE,
                            COMPACT_ENDDATE = OldPROJECTSPLITMONTHModel.COMPACT_ENDDATE,
                            PERIOD_INDEX = OldPROJECTSPLITMONTHModel.PERIOD_INDEX,

                            BUSINESS_TYPE =OldPROJECTSPLITMONTHModel.BUSINESS_TYPE,
                            SETTLEMENT_MODES = OldPROJECTSPLITMONTHModel.SETTLEMENT_MODES,
                            SWITCH_DATE = OldPROJECTSPLITMONTHModel.SWITCH_DATE,
                            STARTDATE = OldPROJECTSPLITMONTHModel.STARTDATE,
                            ENDDATE = OldPROJECTSPLITMONTHModel.ENDDATE,
                            DUTY_PARAGRAPH = OldPROJECTSPLITMONTHModel.DUTY_PARAGRAPH,
                            CONFIRM_INCOME = (double?)(correctModel.ROYALTYTHEORYMUST - (decimal?)OldPROJECTSPLITMONTHModel.CONFIRM_INCOME),
                            LMONTH_COMINCOME = (double?)(correctModel.ROYALTYTHEORYOK - (decimal?)OldPROJECTSPLITMONTHModel.LMONTH_COMINCOME),
                            CMONTH_COMINCOME = (double?)(correctModel.ROYALTYTHEORYMONTHLYMUST - (decimal?)OldPROJECTSPLITMONTHModel.CMONTH_COMINCOME),
                            PROJECTSPLITMONTH_STATE = (short)PROJECTSPLITMONTH_STATE.CONFIRM.GetHashCode(),
                            RECORD_DATE = DateTime.Now,
                            STAFF_ID = uSERModel?.USER_ID,
                            STAFF_NAME = uSERModel?.USER_NAME,
                            PROJECTSPLITMONTH_DESC = PROJECTSPLITMONTHModel_DESC,
                        };
                    }
                    else
                    {
                        // The existing target-month row is saved first with the IGNORE state,
                        // before its object is refilled and saved again at the loop's end.
                        CurrentPROJECTSPLITMONTHModel.PROJECTSPLITMONTH_STATE = (short)PROJECTSPLITMONTH_STATE.IGNORE.GetHashCode();
                        PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(transaction, CurrentPROJECTSPLITMONTHModel);
                        // Clearing the ID means the second save of this same object no longer
                        // carries the existing row's key.
                        CurrentPROJECTSPLITMONTHModel.PROJECTSPLITMONTH_ID = null;
                        // Only the descriptive and contract fields are copied from the old row.
                        // Month, project, shop royalty and the other keys keep the current row's
                        // values.
                        CurrentPROJECTSPLITMONTHModel.SERVERPART_NAME = OldPROJECTSPLITMONTHModel.SERVERPART_NAME;
                        CurrentPROJECTSPLITMONTHModel.COMPACT_STARTDATE = OldPROJECTSPLITMONTHModel.COMPACT_STARTDATE;
                        CurrentPROJECTSPLITMONTHModel.COMPACT_ENDDATE = OldPROJECTSPLITMONTHModel.COMPACT_ENDDATE;
                        CurrentPROJECTSPLITMONTHModel.PERIOD_INDEX = OldPROJECTSPLITMONTHModel.PERIOD_INDEX;
                        CurrentPROJECTSPLITMONTHModel.BUSINESS_TYPE = OldPROJECTSPLITMONTHModel.BUSINESS_TYPE;
                        CurrentPROJECTSPLITMONTHModel.SETTLEMENT_MODES = OldPROJECTSPLITMONTHModel.SETTLEMENT_MODES;
                        CurrentPROJECTSPLITMONTHModel.SWITCH_DATE = OldPROJECTSPLITMONTHModel.SWITCH_DATE;
                        CurrentPROJECTSPLITMONTHModel.STARTDATE = OldPROJECTSPLITMONTHModel.STARTDATE;
                        CurrentPROJECTSPLITMONTHModel.ENDDATE = OldPROJECTSPLITMONTHModel.ENDDATE;
                        CurrentPROJECTSPLITMONTHModel.DUTY_PARAGRAPH = OldPROJECTSPLITMONTHModel.DUTY_PARAGRAPH;
                        // These are the same delta calculations as in the creation branch:
                        // corrected value minus the old month's stored value, or null if either
                        // side is null.
                        CurrentPROJECTSPLITMONTHModel.CONFIRM_INCOME = (double?)(correctModel.ROYALTYTHEORYMUST - (decimal?)OldPROJECTSPLITMONTHModel.CONFIRM_INCOME);
                        CurrentPROJECTSPLITMONTHModel.LMONTH_COMINCOME = (double?)(correctModel.ROYALTYTHEORYOK - (decimal?)OldPROJECTSPLITMONTHModel.LMONTH_COMINCOME);
                        CurrentPROJECTSPLITMONTHModel.CMONTH_COMINCOME = (double?)(correctModel.ROYALTYTHEORYMONTHLYMUST - (decimal?)OldPROJECTSPLITMONTHModel.CMONTH_COMINCOME);
                        CurrentPROJECTSPLITMONTHModel.PROJECTSPLITMONTH_DESC = PROJECTSPLITMONTHModel_DESC;
                    }
                }
                //如果当月没有记录则直接生成
                else
                {
                    // With no old row there is no baseline, so the full corrected amounts are
                    // logged as changes from 0. The cumulative and monthly amounts that must be
                    // confirmed are always logged. The cumulative confirmed amount is logged only
                    // when it is non-zero.
                    PROJECTSPLITMONTHModel_DESC = $"{PROJECTSPLITMONTHModel_DESC}{(PROJECTSPLITMONTHModel_DESC.EndsWith("：") ? "" : "，")}累计应确认收入从0调整为{correctModel.ROYALTYTHEORYMUST}";
                    if (correctModel.ROYALTYTHEORYOK != 0m) PROJECTSPLITMONTHModel_DESC = $"{PROJECTSPLITMONTHModel_DESC}{(PROJECTSPLITMONTHModel_DESC.EndsWith("：") ? "" : "，")}累计已确认收入从0调整为{correctModel.ROYALTYTHEORYOK}";
                    PROJECTSPLITMONTHModel_DESC = $"{PROJECTSPLITMONTHModel_DESC}{(PROJECTSPLITMONTHModel_DESC.EndsWith("：") ? "" : "，")}本月应确认收入从0调整为{correctModel.ROYALTYTHEORYMONTHLYMUST}";

                    // A new row takes every field from the correction itself, since no old row
                    // exists to copy from.
                    if (CurrentPROJECTSPLITMONTHModel == null)
                    {
                        // Index, BusinessType and TaxRate are narrowed to short, int and double
                        // only when present, and stay null otherwise. IndexDesc must contain '-':
                        // the part before it becomes STARTDATE and the part after it becomes
                        // ENDDATE, with dots turned into slashes, so A.B.C-D.E.F gives A/B/C and
                        // D/E/F. Without a '-', index 1 throws. The amounts are stored in full,
                        // not as deltas.
                        CurrentPROJECTSPLITMONTHModel = new PROJECTSPLITMONTHModel()
                        {
                            STATISTICS_MONTH = StatisticsMonth,
                            SHOPROYALTY_ID = correctModel.ShopRoyaltyId,
                            REGISTERCOMPACT_ID = correctModel.REGISTERCOMPACT_ID,
                            BUSINESSPROJECT_ID = correctModel.BUSINESSPROJECT_ID,
                            MERCHANTS_ID = correctModel.MERCHANTS_ID,
                            SERVERPART_ID = correctModel.SERVERPART_ID,
                            SERVERPART_NAME = correctModel.SERVERPART_NAME,
                            SERVERPARTSHOP_ID = correctModel.SERVERPARTSHOP_ID,
                            SERVERPARTSHOP_NAME = correctModel.SERVERPARTSHOP_NAME,
                            COMPACT_STARTDATE = correctModel.COMPACT_STARTDATE,
                            COMPACT_ENDDATE = correctModel.COMPACT_ENDDATE,
                            PERIOD_INDEX = correctModel.Index == null ? default(short?) : (short)correctModel.Index,
                            BUSINESS_TYPE =correctModel.BusinessType == null ? default(int?) : (int)correctModel.BusinessType,
                            SETTLEMENT_MODES = correctModel.SettlementModes,
                            SWITCH_DATE = correctModel.SwitchDate,
                            STARTDATE = correctModel.IndexDesc.Split('-')[0].Replace(".", "/"),
                            ENDDATE = correctModel.IndexDesc.Split('-')[1].Replace(".", "/"),
                            DUTY_PARAGRAPH = correctModel.TaxRate == null ? default(double?): (double)correctModel.TaxRate,
                            CONFIRM_INCOME = (double)correctModel.ROYALTYTHEORYMUST,
                            LMONTH_COMINCOME = (double)correctModel.ROYALTYTHEORYOK,
                            CMONTH_COMINCOME = (double)correctModel.ROYALTYTHEORYMONTHLYMUST,
                            PROJECTSPLITMONTH_STATE = (short)PROJECTSPLITMONTH_STATE.CONFIRM.GetHashCode(),
                            RECORD_DATE = DateTime.Now,
                            STAFF_ID = uSERModel?.USER_ID,
                            STAFF_NAME = uSERModel?.USER_NAME,
                            PROJECTSPLITMONTH_DESC = PROJECTSPLITMONTHModel_DESC,
                        };
                    }
                    else
                    {
                        // This matches the reuse path above: the existing target-month row is
                        // saved as IGNORE first.
                        CurrentPROJECTSPLITMONTHModel.PROJECTSPLITMONTH_STATE = (short)PROJECTSPLITMONTH_STATE.IGNORE.GetHashCode();
                        PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(transaction, CurrentPROJECTSPLITMONTHModel);
                        // The ID is cleared so the save at the loop's end does not carry the
                        // existing row's key.
                        CurrentPROJECTSPLITMONTHModel.PROJECTSPLITMONTH_ID = null;
                        // The fields are refreshed from the correction, using the same IndexDesc
                        // split and full amounts as the creation branch. Month, project, shop
                        // royalty and the other keys stay as they were on the current row.
                        CurrentPROJECTSPLITMONTHModel.SERVERPART_NAME = correctModel.SERVERPART_NAME;
                        CurrentPROJECTSPLITMONTHModel.COMPACT_STARTDATE = correctModel.COMPACT_STARTDATE;
                        CurrentPROJECTSPLITMONTHModel.COMPACT_ENDDATE = correctModel.COMPACT_ENDDATE;
                        CurrentPROJECTSPLITMONTHModel.PERIOD_INDEX = correctModel.Index == null ? default(short?) : (short)correctModel.Index;
                        CurrentPROJECTSPLITMONTHModel.BUSINESS_TYPE = correctModel.BusinessType == null ? default(int?) : (int)correctModel.BusinessType;
                        CurrentPROJECTSPLITMONTHModel.SETTLEMENT_MODES = correctModel.SettlementModes;
                        CurrentPROJECTSPLITMONTHModel.SWITCH_DATE = correctModel.SwitchDate;
                        CurrentPROJECTSPLITMONTHModel.STARTDATE = correctModel.IndexDesc.Split('-')[0].Replace(".", "/");
                        CurrentPROJECTSPLITMONTHModel.ENDDATE = correctModel.IndexDesc.Split('-')[1].Replace(".", "/");
                        CurrentPROJECTSPLITMONTHModel.DUTY_PARAGRAPH = correctModel.TaxRate == null ? default(double?) : (double)correctModel.TaxRate;
                        CurrentPROJECTSPLITMONTHModel.CONFIRM_INCOME = (double)correctModel.ROYALTYTHEORYMUST;
                        CurrentPROJECTSPLITMONTHModel.LMONTH_COMINCOME = (double)correctModel.ROYALTYTHEORYOK;
                        CurrentPROJECTSPLITMONTHModel.CMONTH_COMINCOME = (double)correctModel.ROYALTYTHEORYMONTHLYMUST ;
                        CurrentPROJECTSPLITMONTHModel.PROJECTSPLITMONTH_DESC = PROJECTSPLITMONTHModel_DESC;
                    }
                }
                // This final save runs after either branch for every correction. For a reused
                // object it is the second save in this iteration, made after the IGNORE save and
                // with the ID cleared.
                PROJECTSPLITMONTHHelper.SynchroPROJECTSPLITMONTH(transaction, CurrentPROJECTSPLITMONTHModel);
            }
            #endregion
        }
    }
}
