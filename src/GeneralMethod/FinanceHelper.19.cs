/*
 * Recomputes the settlement figures of a project whose contract closed partway through a payment
 * period, records and reverses the finance lading step on a business approval, and sends notices
 * by SMS and WeChat push. RebuildClosedPeriod edits the caller's ReconciliationModel in place. It
 * finds the period that contains the closing date, prorates the minimum turnover over the days
 * actually used, and folds the remainder into the first open month. It then drops later unsettled
 * months and re-totals the root. LadingBill and RejectLadingBill toggle BILL_STATE on the same
 * approval record and each writes an approval log entry, so the two must alternate; LadingBill
 * then starts PushLadingBillResult on a background task.
 */
using Aliyun.Acs.Core;
using Aliyun.Acs.Core.Exceptions;
using Aliyun.Acs.Core.Profile;
using Aliyun.Acs.Dysmsapi.Model.V20170525;
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class FinanceHelper
    {
        public static bool RebuildClosedPeriod(Transaction transaction, ReconciliationModel projectPeriodModel, ref string failureStr)
        {
            // Divisor for GuaranteeRatio, which is read as a percentage: a ratio of 10 gives 10%
            // of RevenueAmount.
            int num = 100;

            BUSINESSPROJECTModel projectModel = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, projectPeriodModel.BusinessProject_Id.TryParseToInt(0));

            // Failures are reported through failureStr and a false return, and the model is left
            // unchanged on these early exits.
            if (projectModel == null || !projectModel.BUSINESSPROJECT_ID.HasValue)
            {
                failureStr = "项目信息不存在！";
                return false;
            }

            string closedDate = projectModel.CLOSED_DATE;

            // A project qualifies only when CLOSED_DATE is set and lies strictly inside one
            // period; a closing date equal to a period's start or end date matches no period and
            // is rejected.
            if (string.IsNullOrWhiteSpace(closedDate) || !projectPeriodModel.ProjectPeriodList.children.Exists(o => o.node.StartDate.TryParseToDateTime() < closedDate.TryParseToDateTime() && o.node.EndDate.TryParseToDateTime() > closedDate.TryParseToDateTime()))
            {
                failureStr = "不是撤场项目无法重新结算！";
                return false;
            }

            // 付款周期
            NestingModel<ReconciliationItemModel> projectPeriodNested = projectPeriodModel.ProjectPeriodList.children.Find(o => o.node.StartDate.TryParseToDateTime() < closedDate.TryParseToDateTime() && o.node.EndDate.TryParseToDateTime() > closedDate.TryParseToDateTime());

            // Inclusive day count of the period, e.g. an end date 364 days after the start gives
            // 365; it is replaced below when a royalty contract is found.
            int periodDays = (DateTime.Parse(projectPeriodNested.node.EndDate) - DateTime.Parse(projectPeriodNested.node.StartDate)).Days + 1;
            // Days from the period start up to, but not including, the closing date, e.g. closing
            // 100 days after the start gives 100.
            int periodClosedDays = (DateTime.Parse(closedDate) - DateTime.Parse(projectPeriodNested.node.StartDate)).Days;

            // 扣点合同信息
            SHOPROYALTYModel shopRoyaltyModel = SHOPROYALTYHelper.GetSHOPROYALTYDetail(transaction, projectPeriodNested.node.ShopRoyalty_Id.TryParseToInt(0));
            // With a royalty contract, the contract's NATUREDAY count becomes the divisor and its
            // amount is multiplied by 10000; business type 2000 takes the rent fee, every other
            // type takes the minimum turnover.
            if (shopRoyaltyModel != null && shopRoyaltyModel.SHOPROYALTY_ID.HasValue)
            {
                periodDays = shopRoyaltyModel.NATUREDAY.TryParseToInt(0);
                if (projectModel.BUSINESS_TYPE == 2000)
                {
                    // Example: a RENTFEE of 36.5 becomes 365000.
                    projectPeriodNested.node.MinturnOver = (decimal)shopRoyaltyModel.RENTFEE.Value * 10000;
                }
                else
                {
                    projectPeriodNested.node.MinturnOver = (decimal)shopRoyaltyModel.MINTURNOVER.Value * 10000;
                }
            }
            else
            {
                // Without a contract there is no minimum, so the guarantee below comes from the
                // revenue share alone.
                projectPeriodNested.node.MinturnOver = 0M;
            }

            // 装修免费期
            REGISTERCOMPACTSUBModel registerCompactSubModel = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(transaction, RegisterCompactSubId: null, RegisterCompactId: projectModel.REGISTERCOMPACT_ID);

            // A decoration-free period is subtracted only when the sub-contract has both dates; it
            // is clipped to the part that lies between the period start and the closing date.
            if (registerCompactSubModel != null && registerCompactSubModel.REGISTERCOMPACTSUB_ID != null && registerCompactSubModel.DECORATE_STARTDATE != null && registerCompactSubModel.DECORATE_ENDDATE != null)
            {
                DateTime decorateStartDate = DateTime.Parse(projectPeriodNested.node.StartDate);

                if (registerCompactSubModel.DECORATE_STARTDATE > DateTime.Parse(projectPeriodNested.node.StartDate))
                {
                    decorateStartDate = registerCompactSubModel.DECORATE_STARTDATE.Value;
                }

                DateTime decorateEndDate = registerCompactSubModel.DECORATE_ENDDATE.Value;
                if (registerCompactSubModel.DECORATE_ENDDATE > DateTime.Parse(closedDate))
                {
                    decorateEndDate = DateTime.Parse(closedDate);
                }

                // The inclusive free days are removed from the billable days, e.g. 100 days with a
                // 20-day decoration window leaves 80.
                periodClosedDays -= (decorateEndDate - decorateStartDate).Days + 1;
            }

            // Revenue-based guarantee; the result is null if either operand is null.
            decimal? guaranteeAmount = projectPeriodNested.node.RevenueAmount * projectPeriodNested.node.GuaranteeRatio;
            decimal? guaranteeFee = guaranteeAmount / num;

            // Prorates the minimum by billable days: 365000 / 365 * 80 = 80000.00.
            projectPeriodNested.node.MinturnOver = Math.Round(projectPeriodNested.node.MinturnOver.Value / periodDays * periodClosedDays, 2);
            // The guarantee charged is the larger of the prorated minimum and the revenue share,
            // e.g. revenue 1,000,000 at ratio 10 gives 100000, which beats 80000.
            projectPeriodNested.node.GuaranteeFee = projectPeriodNested.node.MinturnOver > (guaranteeFee ?? 0) ? projectPeriodNested.node.MinturnOver : Math.Round(guaranteeFee.Value, 2);
            projectPeriodNested.node.ReceivableAmount = (projectPeriodNested.node.TotalFee ?? 0) + projectPeriodNested.node.GuaranteeFee;
            projectPeriodNested.node.RentPayment = (projectPeriodNested.node.RoyaltyAmount ?? 0) - (projectPeriodNested.node.TotalFee ?? 0);
            projectPeriodNested.node.RefundSupplement = ((projectPeriodNested.node.RoyaltyAmount ?? 0) - projectPeriodNested.node.ReceivableAmount) + (projectPeriodNested.node.PaidFee ?? 0);

            // Only the first qualifying month absorbs the remainder; once this flag is set, every
            // later qualifying month is marked for removal instead.
            bool earlySettlement = false;
            foreach (NestingModel<ReconciliationItemModel> monthModel in projectPeriodNested.children)
            {
                // Months already tied to an approval keep their figures; only unapproved months
                // ending on or after the closing date are candidates.
                if (monthModel.node.BusinessApprovalId == null && monthModel.node.EndDate.TryParseToDateTime() >= closedDate.TryParseToDateTime())
                {
                    if (earlySettlement)
                    {
                        // -1 is the marker that the RemoveAll below looks for.
                        monthModel.node.RevenueConfirmId = -1;
                    }
                    else
                    {
                        // The month takes what remains of the period total after all months that
                        // end earlier, so the months add up to the recalculated period amount;
                        // e.g. a period total of 80000 with two earlier months of 30000 each
                        // leaves 20000 here.
                        monthModel.node.MinturnOver = projectPeriodNested.node.MinturnOver - projectPeriodNested.children.Where(o => o.node.EndDate.TryParseToDateTime() < monthModel.node.EndDate.TryParseToDateTime()).Sum(o => o.node.MinturnOver);
                        monthModel.node.GuaranteeFee = projectPeriodNested.node.GuaranteeFee - projectPeriodNested.children.Where(o => o.node.EndDate.TryParseToDateTime() < monthModel.node.EndDate.TryParseToDateTime()).Sum(o => o.node.GuaranteeFee);
                        monthModel.node.ReceivableAmount = (monthModel.node.TotalFee ?? 0) + monthModel.node.GuaranteeFee;
                        monthModel.node.RentPayment = (monthModel.node.RoyaltyAmount ?? 0) - (monthModel.node.TotalFee ?? 0);
                        monthModel.node.RefundSupplement = ((monthModel.node.RoyaltyAmount ?? 0) - monthModel.node.ReceivableAmount) + (monthModel.node.PaidFee ?? 0);
                        monthModel.node.Remark = "提前结算";
                        monthModel.node.EarlySettlement = true;
                        projectPeriodNested.node.EarlySettlement = true;
                        // The period counts as successfully applied once no earlier month is still
                        // unapplied.
                        if (!projectPeriodNested.children.Exists(o => !o.node.IsApplySuccess && o.node.EndDate.TryParseToDateTime() < monthModel.node.EndDate.TryParseToDateTime()))
                        {
                            projectPeriodNested.node.IsApplySuccess = true;
                        }
                        earlySettlement = true;
                    }
                }
            }

            // Drops the months marked above, but only those still unsettled (SettlementState 0); a
            // settled month that carries the marker stays.
            projectPeriodNested.children.RemoveAll(o => o.node.SettlementState == 0 && o.node.RevenueConfirmId == -1 && o.node.EndDate.TryParseToDateTime() >= closedDate.TryParseToDateTime());

            // Root totals are rebuilt from all periods, so the summary reflects the recalculated
            // period.
            projectPeriodModel.ProjectPeriodList.node.GuaranteeFee = projectPeriodModel.ProjectPeriodList.children.Sum(o => o.node.GuaranteeFee);
            projectPeriodModel.ProjectPeriodList.node.ReceivableAmount = projectPeriodModel.ProjectPeriodList.children.Sum(o => o.node.ReceivableAmount);
            projectPeriodModel.ProjectPeriodList.node.RentPayment = projectPeriodModel.ProjectPeriodList.children.Sum(o => o.node.RentPayment);
            projectPeriodModel.ProjectPeriodList.node.RefundSupplement = projectPeriodModel.ProjectPeriodList.children.Sum(o => o.node.RefundSupplement);
            // Applying is allowed only when every period that has a royalty contract has been
            // applied successfully; periods without a contract do not block it.
            projectPeriodModel.ProjectPeriodList.node.AllowApply = !projectPeriodModel.ProjectPeriodList.children.Exists(o => o.node.ShopRoyalty_Id > 0 && !o.node.IsApplySuccess);

            return true;
        }

        /// <summary>
        /// Sends a templated SMS carrying the user name and a count; it returns false with the
        /// service's message when the response code is not "OK", and exceptions from the SDK call
        /// propagate to the caller.
        /// </summary>
        public static bool SendSMSMessage(string UserName, string PhoneNumber, int ProcessCount, ref string ErrorMsg)
        {
            String product = "Dysmsapi";//短信API产品名称（短信产品名固定，无需修改）
            String domain = "dysmsapi.aliyuncs.com";//短信API产品域名（接口地址固定，无需修改）
            String accessKeyId = AppSettings.accessKeyId;//你的accessKeyId
            String accessKeySecret = AppSettings.accessKeySecret;//你的accessKeySecret

            // Credentials come from application settings, and the profile and endpoint are set up
            // for the region on every call.
            IClientProfile profile = DefaultProfile.GetProfile("cn-hangzhou", accessKeyId, accessKeySecret);
            DefaultProfile.AddEndpoint("cn-hangzhou", "cn-hangzhou", product, domain);
            IAcsClient acsClient = new DefaultAcsClient(profile);
            SendSmsRequest request = new SendSmsRequest();

            request.PhoneNumbers = PhoneNumber;//必填:待发送手机号
            request.SignName = "示例短信";//必填:短信签名-可在短信控制台中找到
            request.TemplateCode = "SMS_TEMPLATE_CODE";//必填:短信模板-可在短信控制台中找到
            // The template parameters are a JSON object built by string concatenation, with the
            // count sent as a string.
            request.TemplateParam = "{\"name\":\"" + UserName + "\",\"count\":\"" + ProcessCount + "\"}";//可选:模板中的变量替换JSON串
            SendSmsResponse sendSmsResponse = acsClient.GetAcsResponse(request);

            if (!AlibabaCloud.TeaUtil.Common.EqualString(sendSmsResponse.Code, "OK"))
            {
                ErrorMsg = "错误信息: " + sendSmsResponse.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 经发确认提单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="errorMsg"></param>
        /// <param name="businessApprovalID">流程ID</param>
        /// <param name="approveedStaffId">提单员工ID</param>
        /// <param name="approveedStaffName">提单员工姓名</param>
        /// <param name="approveedInfo">提单说明</param>
        /// <param name="SourcePlatform">来源平台</param>
        /// <returns></returns>
        public static bool LadingBill(Transaction transaction, ref string errorMsg, int businessApprovalID, int? approveedStaffId, string approveedStaffName, string approveedInfo, string SourcePlatform)
        {
            // Returns false with a message when the approval record is missing; otherwise a second
            // lading is rejected while BILL_STATE is set.
            var entity = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (entity != null && entity.BUSINESSAPPROVAL_ID != null)
            {
                if (entity.BILL_STATE != null)
                {
                    errorMsg = "当前业务已提单，请勿重复操作！";
                    return false;
                }

                // Type 9010 entries form the lading log; MOBILE_APPROVE is 1 only when the request
                // came from "minProgram".
                APPLYAPPROVEModel approveModel = new APPLYAPPROVEModel
                {
                    TABLE_ID = entity.BUSINESSAPPROVAL_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                    APPLYAPPROVE_TYPE = 9010,
                    APPLYAPPROVE_NAME = "经发部提单",
                    APPLYAPPROVE_INFO = approveedInfo,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = approveedStaffId,
                    STAFF_NAME = approveedStaffName,
                    MOBILE_APPROVE = Convert.ToInt16(SourcePlatform == "minProgram" ? 1 : 0)
                };
                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, approveModel);

                // 标记提单
                entity.BILL_STATE = 1;
                // Setting BILL_STATE to 1 is what blocks a repeat call, and RejectLadingBill later
                // clears it.
                BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, entity);

                // 用于服务站推送
                var project = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, entity.BUSINESSPROCESS_ID ?? 0);
                // The project is looked up by the approval's process id; when none is found, the
                // push is skipped but the lading still succeeds.
                if (project != null && project.BUSINESSPROJECT_ID != null)
                {
                    string ServerpartIds = entity.SERVERPART_IDS;
                    string ProjectName = project.BUSINESSPROJECT_NAME;
                    string ApproveedStaffName = approveedStaffName;

                    // The push runs on a background task, so LadingBill returns before the push
                    // completes and push errors do not affect its result.
                    PushLadingBillResult(entity.BUSINESSAPPROVAL_ID.ToString() ?? "", ServerpartIds, ProjectName, ApproveedStaffName);
                }
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a four-line WeChat notice addressed to the phone number in the BillLadingPhone
        /// setting, with a link to the bill detail page for the process id, and logs the push
        /// result to a log file named by the current day.
        /// </summary>
        public static void PushLadingBillResult(string ProcessId, string ServerpartIds, string ProjectName, string ApproveedStaffName)
        {
            //数据推送：通过微信公众号或小程序推送消息
            Task.Factory.StartNew(() =>
            {
                //推送逻辑
                SuperMap.RealEstate.ServiceModel.Transaction trans = new SuperMap.RealEstate.ServiceModel.Transaction();

                //微信推送信息
                WeChatPushModel pushModel = new WeChatPushModel
                {
                    PushModule = "ProinstApprove",
                    PushPhoneNum = ConfigurationManager.AppSettings["BillLadingPhone"],
                    JumpUrl = "pages/billOfLading/detail?id=" + ProcessId + "&ispush=true",
                    PushParameterObject = new PushParameter()
                    {
                        ProvinceCode = 340000,
                        ServerpartIds = ServerpartIds,
                    },
                    PushContentObject = new PushContent()
                    {
                        FisrtContent = "【" + ProjectName + "】提单已完成",
                        SecondContent = "年度结算审批提单",
                        ThirdContent = ApproveedStaffName,
                        FourthContent = DateTime.Now.ToString(),
                        PushLineLength = 4
                    },
                };
                // Uses its own Transaction, created inside the task, rather than the caller's.
                string ResulMsg = WeChatPush.WeChatPushMessageByPhone(trans, pushModel);

                LogUtil.WriteLog(null, "推送【提单完成通知】返回结果：" + ResulMsg, DateTime.Now.ToString("yyyyMMdd") + "_WeChatPush");

            });

        }

        /// <summary>
        /// 财务撤销对已提单的确认（流程审批成功的情况下）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="errorMsg"></param>
        /// <param name="businessApprovalID">流程ID</param>
        /// <param name="approveedStaffId">提单员工ID</param>
        /// <param name="approveedStaffName">提单员工姓名</param>
        /// <param name="approveedInfo">撤销说明</param>
        /// <param name="SourcePlatform">来源平台</param>
        /// <returns></returns>
        public static bool RejectLadingBill(Transaction transaction, ref string errorMsg, int businessApprovalID, int? approveedStaffId, string approveedStaffName, string approveedInfo, string SourcePlatform)
        {
            // Undoes LadingBill, but only when the approval state is 9000, which the error text
            // describes as a finished process.
            var entity = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            if (entity != null && entity.BUSINESSAPPROVAL_ID != null)
            {
                if (entity.BUSINESSAPPROVAL_STATE != 9000)
                {
                    errorMsg = "流程未办结，无法进行此操作！";
                    return false;
                }
                // A null BILL_STATE means nothing is laded, either because it never was or because
                // it was already rejected.
                if (entity.BILL_STATE == null)
                {
                    errorMsg = "提单已驳回，请勿重复操作！";
                    return false;
                }

                var approveModel = new APPLYAPPROVEModel
                {
                    TABLE_ID = entity.BUSINESSAPPROVAL_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                    APPLYAPPROVE_TYPE = 9099,
                    APPLYAPPROVE_NAME = "系统撤销提单",
                    APPLYAPPROVE_INFO = approveedInfo,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = approveedStaffId,
                    STAFF_NAME = approveedStaffName,
                    MOBILE_APPROVE = Convert.ToInt16(SourcePlatform == "minProgram" ? 1 : 0)
                };
                // Logged as type 9099, next to the lading entries of the same record.
                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, approveModel);

                // 标记提单驳回
                entity.BILL_STATE = null;
                // Clearing BILL_STATE lets LadingBill run again on this approval.
                BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, entity);
            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }

            return true;
        }

    }

}
