/*
 * Builds one account-statement model for a single business approval record by reading that
 * approval first and choosing a query by its operation type. The 项目邀请 branch sums
 * revenue-confirmation rows for the approval. The 月度账单 branch reads one monthly split row. Each
 * branch maps the first returned row into ProjectAccountModel and then derives the inclusive day
 * count, the period label, the caller's pending state and several optional project fields. Every
 * database read runs on the caller's transaction, and a missing approval, an empty result or any
 * other operation type yields null.
 */
using System;
using System.Data;
using System.Linq;
using HZQR.Common;
using HZQR.Common.Common;
using ServiceModel = SuperMap.RealEstate.ServiceModel;
using Contract = SuperMap.RealEstate.Contract;
using HighWay = SuperMap.RealEstate.HighWay;

namespace AlsaRen.Common.GeneralMethod;

public partial class BUSINESSPROJECTHelper
{
    /// <summary>
    /// 获取指定业务项目进程的对账单详细
    /// </summary>
    public static Model.ProjectAccountModel GetProjectAccountDetail(ServiceModel.Transaction transaction, int BusinessApprovalId, int? UserId)
    {
        // Each switch case that reaches the final return assigns this, and the default case
        // returns early, so it is always set before use.
        Model.ProjectAccountModel accountModel;

        var model = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, BusinessApprovalId);

        // An approval that cannot be loaded, or that loads without an id, gives no statement.
        if (model == null || model.BUSINESSAPPROVAL_ID == null) return null;

        string strSql = "";
        DataTable dt, dt2;

        // Only two operation types produce a model; the default case turns every other type into
        // null.
        switch (model.OPERATION_TYPE)
        {
            case (int)BUSINESS_OPERATION_TYPE.项目邀请:
                // Collapses the approval's confirmation rows that have no BUSINESS_MONTH into one
                // row per project and REVENUE_VALID value, with the earliest start, latest end,
                // summed ACTUAL_REVENUE and the largest SHOPROYALTY_ID and PERIOD_INDEX.
                // Placeholder {1} picks the schema: CONTRACT_HISTORY when the approval is 已否决,
                // otherwise CONTRACT_STORAGE. Because REVENUE_VALID is grouped, more than one row
                // can return, and only the first is read below.
                strSql = string.Format(@"SELECT 
                            A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.REGISTERCOMPACT_ID,A.COMPACT_NAME,
                            A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.CLOSED_DATE,
                            A.SWITCH_DATE,A.SWITCH_MODES,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,
                            MIN(B.BUSINESS_STARTDATE) AS STARTDATE,MAX(B.BUSINESS_ENDDATE) AS ENDDATE,
                            SUM(B.ACTUAL_REVENUE) AS REVENUE_AMOUNT,MAX(B.SHOPROYALTY_ID) AS SHOPROYALTY_ID,
                            MAX(B.PERIOD_INDEX) AS PERIOD_INDEX,B.REVENUE_VALID 
                        FROM 
                            CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                            {1}.T_REVENUECONFIRM B 
                        WHERE 
                            A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                            B.BUSINESS_MONTH IS NULL AND B.BUSINESSAPPROVAL_ID = {0} 
                        GROUP BY 
                            A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.REGISTERCOMPACT_ID,A.COMPACT_NAME,A.CLOSED_DATE,
                            A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.SWITCH_DATE,A.SWITCH_MODES,
                            A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,B.REVENUE_VALID", BusinessApprovalId, model.BUSINESSAPPROVAL_STATE == (int)BUSINESS_APPROOVAL_STATE.已否决 ? "CONTRACT_HISTORY" : "CONTRACT_STORAGE");
                dt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(strSql);

                if (dt.Rows.Count == 0) return null;

                var dataRow = dt.Rows[0];

                // The shop id text is placed inside IN (...), so a comma-separated id list matches
                // several shops. SERVERPART_ID and SERVERPART_NAME come from whichever shop row is
                // first, or stay null when none matches.
                var serverPartShop = new HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable("WHERE SERVERPARTSHOP_ID IN (" + dataRow["SERVERPARTSHOP_ID"]?.ToString() + ")");

                // Dates keep only the text before the first space, dropping the time part.
                // SETTLEMENT_DATE repeats the end date, and the settlement counts as 已确认 only when
                // REVENUE_VALID is "1". For PEND_STATE, with APPOVED_IDS "3,17" and UserId 17,
                // ",3,17," contains ",17," and gives 0. UserId 1 looks for ",1," and gives -1. An
                // approved record gives 1 regardless of user. The added commas stop 1 from
                // matching inside 17.
                accountModel = new Model.ProjectAccountModel
                {
                    BUSINESSPROJECT_ID = dataRow["BUSINESSPROJECT_ID"].TryParseToInt(),
                    BUSINESSPROJECT_NAME = dataRow["BUSINESSPROJECT_NAME"].ToString(),
                    REGISTERCOMPACT_ID = dataRow["REGISTERCOMPACT_ID"].TryParseToInt(),
                    COMPACT_NAME = dataRow["COMPACT_NAME"].ToString(),
                    MERCHANTS_ID = dataRow["MERCHANTS_ID"].TryParseToInt(),
                    MERCHANTS_NAME = dataRow["MERCHANTS_NAME"].ToString(),
                    SERVERPART_ID = serverPartShop.Select().FirstOrDefault()?["SERVERPART_ID"].ToString(),
                    SERVERPART_NAME = serverPartShop.Select().FirstOrDefault()?["SERVERPART_NAME"].ToString(),
                    SERVERPARTSHOP_ID = dataRow["SERVERPARTSHOP_ID"].ToString(),
                    SERVERPARTSHOP_NAME = dataRow["SERVERPARTSHOP_NAME"].ToString(),
                    STARTDATE = dataRow["STARTDATE"].ToString().Split(' ')[0],
                    ENDDATE = dataRow["ENDDATE"].ToString().Split(' ')[0],
                    REVENUE_AMOUNT = dataRow["REVENUE_AMOUNT"].TryParseToDecimal(),
                    SETTLEMENT_DATE = dataRow["ENDDATE"].ToString().Split(' ')[0],
                    SETTLEMENT_STATE = dataRow["REVENUE_VALID"].ToString() == "1" ? (int)FINANCE_CONFIRM_STATE.已确认 : (int)FINANCE_CONFIRM_STATE.未确认,
                    SETTLEMENT_TYPE = 1,
                    PERIOD_STATE = 1,
                    BUSINESSAPPROVAL_ID = model.BUSINESSAPPROVAL_ID,
                    APPLY_PROCCESS = model.BUSINESSAPPROVAL_STATE == (int)BUSINESS_APPROOVAL_STATE.审批中,
                    APPOVED_IDS = model.APPOVED_IDS,
                    PEND_STATE = model.BUSINESSAPPROVAL_STATE == (int)BUSINESS_APPROOVAL_STATE.已同意 ? (short?)1 : ("," + model.APPOVED_IDS + ",").Contains("," + UserId.ToString() + ",") ? (short?)0 : (short?)(-1)
                };

                // Counts both ends, so equal start and end dates give 1 and an end 30 days after
                // the start gives 31. Both strings must be parseable by DateTime.Parse.
                accountModel.NATUREDAY = (double)(DateTime.Parse(accountModel.ENDDATE) - DateTime.Parse(accountModel.STARTDATE)).Days + 1;

                // A database null reaches here as DBNull, whose ToString is empty. In that case
                // SHOPROYALTY_ID is left unset and no period label is written.
                if (dataRow["SHOPROYALTY_ID"].ToString() != "")
                {
                    accountModel.SHOPROYALTY_ID = dataRow["SHOPROYALTY_ID"].TryParseToInt();
                }

                if (accountModel.SHOPROYALTY_ID != null)
                {
                    // Ids 0, -1 and -2 map to fixed labels. Any other id uses the aggregated
                    // PERIOD_INDEX, so PERIOD_INDEX 3 becomes "第3期".
                    switch (accountModel.SHOPROYALTY_ID)
                    {
                        case 0:
                            accountModel.CURRENT_PERIOD = "装修期";
                            break;
                        case -1:
                            accountModel.CURRENT_PERIOD = "项目开始前";
                            break;
                        case -2:
                            accountModel.CURRENT_PERIOD = "项目结束后";
                            break;
                        default:
                            accountModel.CURRENT_PERIOD = "第" + dataRow["PERIOD_INDEX"] + "期";
                            break;
                    }
                }

                // Each optional column is copied only when it is not null in the database;
                // otherwise the model keeps its default.
                if (dataRow["BUSINESS_TYPE"].ToString() != "")
                {
                    accountModel.BUSINESS_TYPE = dataRow["BUSINESS_TYPE"].TryParseToShort();
                }

                if (dataRow["SETTLEMENT_MODES"].ToString() != "")
                {
                    accountModel.SETTLEMENT_MODES = dataRow["SETTLEMENT_MODES"].TryParseToInt();
                }

                if (dataRow["CLOSED_DATE"].ToString() != "")
                {
                    accountModel.CLOSED_DATE = dataRow["CLOSED_DATE"].ToString().TranslateDateTime();
                }

                if (dataRow["SWITCH_DATE"].ToString() != "")
                {
                    accountModel.SWITCH_DATE = dataRow["SWITCH_DATE"].ToString().TranslateDateTime();
                }

                if (dataRow["SWITCH_MODES"].ToString() != "")
                {
                    accountModel.SWITCH_MODES = dataRow["SWITCH_MODES"].TryParseToInt();
                }

                break;

            case (int)BUSINESS_OPERATION_TYPE.月度账单:
                // Reads the single T_BIZPSPLITMONTH row whose id is the approval's
                // BUSINESSPROCESS_ID. DATA_TYPE is 2 when the first six characters of ENDDATE
                // equal STATISTICS_MONTH, meaning the row ends inside its statistics month, and 1
                // otherwise.
                strSql = string.Format(@"SELECT 
                            A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,A.REGISTERCOMPACT_ID,A.COMPACT_NAME,
                            A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESS_TYPE,A.SETTLEMENT_MODES,A.CLOSED_DATE,
                            A.SWITCH_DATE,A.SWITCH_MODES,A.SERVERPARTSHOP_ID,A.SERVERPARTSHOP_NAME,
                            B.SERVERPART_ID,B.SERVERPART_NAME,B.STATISTICS_MONTH,B.STARTDATE,B.ENDDATE,
                            B.ACCREVENUE_AMOUNT,B.ACCMOBILEPAY_CORRECT,B.ACCCASHPAY_CORRECT,
                            B.REVENUE_AMOUNT,B.MOBILEPAY_CORRECT,B.CASHPAY_CORRECT,B.SHOPROYALTY_ID,
                            CASE WHEN SUBSTR(B.ENDDATE,1,6) = B.STATISTICS_MONTH THEN 2 ELSE 1 END AS DATA_TYPE 
                        FROM 
                            CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                            PLATFORM_DASHBOARD.T_BIZPSPLITMONTH B 
                        WHERE 
                            A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND B.BIZPSPLITMONTH_ID = {0}", model.BUSINESSPROCESS_ID);
                dt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(strSql.ToString());

                if (dt.Rows.Count == 0) return null;

                var row = dt.Rows[0];

                // When DATA_TYPE is 2 the row's own ENDDATE is used. Otherwise the end is the last
                // day of STATISTICS_MONTH from CommonHelper, with dashes turned into slashes.
                // REVENUE_AMOUNT adds the accumulated amount to its mobile and cash corrections,
                // and CURREVENUE_AMOUNT does the same for the current columns, so 1000 + 20 + (-5)
                // gives 1015. Unlike the invitation branch, settlement state follows the approval
                // state, and PERIOD_STATE is 1 only for DATA_TYPE 2.
                accountModel = new Model.ProjectAccountModel
                {
                    BUSINESSPROJECT_ID = row["BUSINESSPROJECT_ID"].TryParseToInt(),
                    BUSINESSPROJECT_NAME = row["BUSINESSPROJECT_NAME"].ToString(),
                    REGISTERCOMPACT_ID = row["REGISTERCOMPACT_ID"].TryParseToInt(),
                    COMPACT_NAME = row["COMPACT_NAME"].ToString(),
                    MERCHANTS_ID = row["MERCHANTS_ID"].TryParseToInt(),
                    MERCHANTS_NAME = row["MERCHANTS_NAME"].ToString(),
                    SERVERPART_ID = row["SERVERPART_ID"].ToString(),
                    SERVERPART_NAME = row["SERVERPART_NAME"].ToString(),
                    SERVERPARTSHOP_ID = row["SERVERPARTSHOP_ID"].ToString(),
                    SERVERPARTSHOP_NAME = row["SERVERPARTSHOP_NAME"].ToString(),
                    STARTDATE = row["STARTDATE"].ToString().TranslateDateTime(),
                    ENDDATE = row["DATA_TYPE"].ToString() == "2" ? row["ENDDATE"].ToString().TranslateDateTime() : CommonHelper.GetLastDayOfMonth(row["STATISTICS_MONTH"].ToString(), true).Replace("-", "/"),
                    REVENUE_AMOUNT = (row["ACCREVENUE_AMOUNT"].TryParseToDecimal() + row["ACCMOBILEPAY_CORRECT"].TryParseToDecimal() + row["ACCCASHPAY_CORRECT"].TryParseToDecimal()),
                    CURREVENUE_AMOUNT = (row["REVENUE_AMOUNT"].TryParseToDecimal() + row["MOBILEPAY_CORRECT"].TryParseToDecimal() + row["CASHPAY_CORRECT"].TryParseToDecimal()),
                    SETTLEMENT_DATE = row["STATISTICS_MONTH"].ToString().TranslateDateTime(),
                    SETTLEMENT_STATE = model.BUSINESSAPPROVAL_STATE == (int)BUSINESS_APPROOVAL_STATE.已同意 ? (int)FINANCE_CONFIRM_STATE.已确认 : (int)FINANCE_CONFIRM_STATE.未确认,
                    SETTLEMENT_TYPE = 2,
                    PERIOD_STATE = row["DATA_TYPE"].ToString() == "2" ? 1 : 0,
                    BUSINESSAPPROVAL_ID = model.BUSINESSAPPROVAL_ID,
                    APPLY_PROCCESS = model.BUSINESSAPPROVAL_STATE == (int)BUSINESS_APPROOVAL_STATE.审批中,
                    APPOVED_IDS = model.APPOVED_IDS
                };

                // Applies the same three-way pending rule as the invitation branch: 1 when
                // approved, 0 when UserId is in APPOVED_IDS, -1 otherwise.
                if (model.BUSINESSAPPROVAL_STATE == (int)BUSINESS_APPROOVAL_STATE.已同意)
                {
                    accountModel.PEND_STATE = (short?)1;
                }
                else
                {
                    if (("," + model.APPOVED_IDS + ",").Contains("," + UserId.ToString() + ","))
                    {
                        accountModel.PEND_STATE = (short?)0;
                    }
                    else
                    {
                        accountModel.PEND_STATE = (short?)(-1);
                    }
                }

                // Inclusive day count, as in the invitation branch. The end date may here be the
                // computed month end.
                accountModel.NATUREDAY = (double)(DateTime.Parse(accountModel.ENDDATE) - DateTime.Parse(accountModel.STARTDATE)).Days + 1;

                // An empty string means a database null, so no id and no period label are set.
                if (row["SHOPROYALTY_ID"].ToString() != "")
                {
                    accountModel.SHOPROYALTY_ID = row["SHOPROYALTY_ID"].TryParseToInt();
                }

                if (accountModel.SHOPROYALTY_ID != null)
                {
                    switch (accountModel.SHOPROYALTY_ID)
                    {
                        case 0:
                            accountModel.CURRENT_PERIOD = "装修期";
                            break;
                        case -1:
                            accountModel.CURRENT_PERIOD = "项目开始前";
                            break;
                        case -2:
                            accountModel.CURRENT_PERIOD = "项目结束后";
                            break;
                        default:
                            // This row carries no PERIOD_INDEX, so the period number is the
                            // royalty's position among all SHOPROYALTY rows of the project ordered
                            // by STARTDATE. With sorted ids 11, 12, 15 and current id 15, index
                            // reaches 3 and the label is "第3期". When no row matches, index ends
                            // one past the row count.
                            int index = 1;
                            dt2 = new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction).FillDataTable("WHERE BUSINESSPROJECT_ID = " + row["BUSINESSPROJECT_ID"]?.ToString());
                            foreach (DataRow item in dt2.Select("", "STARTDATE"))
                            {
                                if (item["SHOPROYALTY_ID"].TryParseToInt() == accountModel.SHOPROYALTY_ID)
                                {
                                    break;
                                }
                                else
                                {
                                    index += 1;
                                }
                            }
                            accountModel.CURRENT_PERIOD = $"第{index}期";
                            break;
                    }
                }

                // Optional project fields are copied only when the database value is not null, as
                // in the invitation branch.
                if (row["BUSINESS_TYPE"].ToString() != "")
                {
                    accountModel.BUSINESS_TYPE = row["BUSINESS_TYPE"].TryParseToShort();
                }

                if (row["SETTLEMENT_MODES"].ToString() != "")
                {
                    accountModel.SETTLEMENT_MODES = row["SETTLEMENT_MODES"].TryParseToInt();
                }

                if (row["CLOSED_DATE"].ToString() != "")
                {
                    accountModel.CLOSED_DATE = row["CLOSED_DATE"].ToString().TranslateDateTime();
                }

                if (row["SWITCH_DATE"].ToString() != "")
                {
                    accountModel.SWITCH_DATE = row["SWITCH_DATE"].ToString().TranslateDateTime();
                }

                if (row["SWITCH_MODES"].ToString() != "")
                {
                    accountModel.SWITCH_MODES = row["SWITCH_MODES"].TryParseToInt();
                }
                break;

            default:
                // Operation types other than the two handled above have no statement layout and
                // return null.
                return null;
        }

        // Only a fully mapped model from one of the two handled branches reaches this return.
        return accountModel;
    }
}
