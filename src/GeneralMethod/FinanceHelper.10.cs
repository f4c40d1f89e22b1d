/*
 * Rejects a settlement approval flow and notifies the people affected. RejectAccountProinst loads
 * the approval record and refuses stale, finished or already-rejected requests. It then moves the
 * record to the target step, picks the new current approver, saves it and writes a reject history
 * entry. Its revenue-confirmation rows are archived and deleted when the flow goes back to the
 * applicant, and flagged invalid otherwise. For a non-applicant target, it hands off to
 * PushMessage. PushMessage runs on a background task with its own Transaction and sends phone
 * pushes and in-app messages to the next approvers and, optionally, the applicant.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 财务类辅助方法
    /// </summary>
    public partial class FinanceHelper
    {
        #region 驳回操作

        /// <summary>
        /// 驳回业务（销售、合同、财务结算模块使用）
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="errorMsg">错误消息</param>
        /// <param name="rejectType">结算审批 一般驳回 驳回到申请人 划拨结算审批 一般驳回、驳回到申请人 划拨特殊结算审批 一般驳回、驳回到申请人、驳回到月度结算发起人、驳回到月度结算业务</param>
        /// <param name="businessApprovalID">业务审批ID</param>
        /// <param name="approveedStaffId">审批人ID</param>
        /// <param name="approveedStaffName">审批人名</param>
        /// <param name="approveedInfo">审批意见</param>
        /// <param name="targetProinstState">目标环节</param>
        /// <param name="endReject">财务主任二级领导驳回修改</param>
        /// <param name="SourcePlatform">审批业务来源</param>
        /// <returns></returns>
        public static bool RejectAccountProinst(Transaction transaction, ref string errorMsg, int rejectType, int businessApprovalID, int? approveedStaffId, string approveedStaffName, string approveedInfo, int targetProinstState, bool endReject, string SourcePlatform)
        {
            // Everything below reads and writes through the caller's transaction; this method
            // never commits it.
            BUSINESSAPPROVALModel businessApprovalModel = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);
            // A missing record, or one without an ID, goes to the final else and returns false
            // with a refresh message.
            if (businessApprovalModel != null && businessApprovalModel.BUSINESSAPPROVAL_ID != null)
            {
                // The checks run in order and the first match wins. For example, state 9000 with
                // target 0 fails the second check because target > 0 is false, so a finished
                // settlement can still be returned to the applicant. Target 1000 with endReject
                // true is also let through.
                if (businessApprovalModel.BUSINESSAPPROVAL_STATE == targetProinstState)
                {
                    errorMsg = "流程环节已变更，请刷新后再操作！";
                    return false;
                }
                else if (businessApprovalModel.BUSINESSAPPROVAL_STATE == 9000 && targetProinstState > 0 && !endReject)
                {
                    errorMsg = "流程已办结，无法进行此操作！";
                    return false;
                }
                else if (businessApprovalModel.BUSINESSAPPROVAL_STATE == 3000 || businessApprovalModel.BUSINESSAPPROVAL_STATE == 0)
                {
                    errorMsg = "流程已驳回，请勿重复操作！";
                    return false;
                }
                // The route name must be read while the record still holds its current state. It
                // keys on operation type 11 and that state, and becomes the step name in the
                // history entry.
                APPROVALROUTEModel sourceProinstConfigModel = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, 11, businessApprovalModel.BUSINESSAPPROVAL_STATE, 1, false);
                // The original state is kept because the next line overwrites it. It is needed for
                // the 9000 check and for REJECT_TYPE in the history entry.
                int rejectState = businessApprovalModel.BUSINESSAPPROVAL_STATE.Value;
                businessApprovalModel.BUSINESSAPPROVAL_STATE = targetProinstState;
                businessApprovalModel.REJECT_TYPE = (short)rejectType;
                // Target 0 means a return to the applicant. The stored state becomes 3000, an end
                // date is stamped and the current approver fields are emptied.
                if (targetProinstState == 0)
                {
                    businessApprovalModel.BUSINESS_ENDDATE = DateTime.Now.ToString();//办结时间
                                                                                     //新结算模块驳回到申请人，结算状态变更为退回状态，且清空当前审批人
                    businessApprovalModel.BUSINESSAPPROVAL_STATE = 3000;
                    businessApprovalModel.APPOVED_IDS = "";
                    businessApprovalModel.APPOVED_NAME = "";
                }
                else if (targetProinstState == 1000)
                {
                    businessApprovalModel.APPOVED_IDS = businessApprovalModel.STAFF_ID.TryParseToString();//驳回到申请人修改当前审批人ID
                    businessApprovalModel.APPOVED_NAME = businessApprovalModel.STAFF_NAME;//驳回到申请人修改当前审批人名称
                }
                else
                {
                    // For any other target, past approval entries of that step are listed newest
                    // first, and the most recent approver becomes the current one again. If none
                    // exist, APPOVED_IDS and APPOVED_NAME keep their earlier values.
                    SearchModel<APPLYAPPROVEModel> appyapproveSearchModel = new SearchModel<APPLYAPPROVEModel>()
                    {
                        SearchParameter = new APPLYAPPROVEModel
                        {
                            TABLE_ID = businessApprovalModel.BUSINESSAPPROVAL_ID,
                            TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                            APPLYAPPROVE_TYPE = targetProinstState
                        },
                        PageIndex = 1,
                        PageSize = 9999,
                        SortStr = "APPLYAPPROVE_DATE desc"
                    };
                    List<APPLYAPPROVEModel> applyList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, appyapproveSearchModel);
                    if (applyList.Count > 0)
                    {
                        businessApprovalModel.APPOVED_IDS = applyList[0].STAFF_ID.ToString();//驳回修改当前审批人ID
                        businessApprovalModel.APPOVED_NAME = applyList[0].STAFF_NAME;//驳回修改当前审批人名称
                    }
                }
                // The rejecting user and their remark are stored on the record for every target
                // step.
                businessApprovalModel.REJECTSTAFF_NAME = approveedStaffName;
                businessApprovalModel.REJECT_INFO = approveedInfo;
                // The later steps run only when the save reports success. Otherwise they are
                // skipped and the method still returns true with errorMsg unchanged.
                if (BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessApprovalModel))
                {
                    // History entries always use type 3000 for a reject, named after the step that
                    // rejected. MOBILE_APPROVE is 1 only when SourcePlatform is exactly
                    // "minProgram".
                    APPLYAPPROVEModel applyApproveModel = new APPLYAPPROVEModel
                    {
                        TABLE_ID = businessApprovalModel.BUSINESSAPPROVAL_ID,
                        TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                        APPLYAPPROVE_TYPE = 3000,
                        APPLYAPPROVE_NAME = sourceProinstConfigModel.APPROVALROUTE_NAME + "驳回",
                        APPLYAPPROVE_INFO = approveedInfo,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        STAFF_ID = approveedStaffId,
                        STAFF_NAME = approveedStaffName,
                        MOBILE_APPROVE = (short)(SourcePlatform == "minProgram" ? 1 : 0)
                    };
                    // Only rejectType 2 also records who rejected and from which state and step,
                    // using the saved original state.
                    if (rejectType == 2)
                    {
                        applyApproveModel.REJECT_ID = approveedStaffId;
                        applyApproveModel.REJECT_STAFF = approveedStaffName;
                        applyApproveModel.REJECT_TYPE = rejectState;
                        applyApproveModel.REJECT_NAME = sourceProinstConfigModel.APPROVALROUTE_NAME;
                    }
                    APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyApproveModel);
                    // Target 0 takes the archive-and-delete path. Every other target keeps the
                    // rows but flags them invalid.
                    if (targetProinstState == 0)//退回说明不是合同结算审批
                    {
                        // Only a flow that was finished (9000) has split records marked as
                        // settled, so only then are they reset.
                        if (rejectState == 9000)//退回到已办结的结算选择所有未结算的划拨记录
                        {
                            var splitList = REVENUECONFIRMHelper.GetREVENUECONFIRMList(transaction, new SearchModel<REVENUECONFIRMModel>()
                            {
                                SearchParameter = new REVENUECONFIRMModel()
                                {
                                    BUSINESSPROJECT_ID = businessApprovalModel.BUSINESSPROCESS_ID,
                                    BUSINESSAPPROVAL_ID = businessApprovalModel.BUSINESSAPPROVAL_ID
                                },
                                PageIndex = 1,
                                PageSize = 9999
                            });
                            if (splitList.Count > 0)
                            {
                                // Royalty IDs are deduplicated and comma-joined; rows with IDs 5,
                                // 5 and 8 give "5,8". Their settlement state is then set back to
                                // 0.
                                string shopRoyaltyIdStr = string.Join(",", splitList.Select(o => o.SHOPROYALTY_ID).Distinct());
                                if (!BUSINESSPROJECTSPLITHelper.UpdateSettlementState(transaction, businessApprovalModel.BUSINESSPROCESS_ID.Value, shopRoyaltyIdStr, 0))
                                {
                                    // The method returns false at this point, but the approval
                                    // record and history entry are already written through the
                                    // caller's transaction.
                                    errorMsg = "更新失败，未生成经营项目应收拆分数据！";
                                    return false;
                                }
                            }
                        }

                        // Copying to the history schema must come before the delete below, or the
                        // rows would be lost. Both statements use the same project and approval
                        // IDs, so exactly the copied rows are removed.
                        string insertSql = string.Format("INSERT INTO CONTRACT_HISTORY.T_REVENUECONFIRM SELECT * FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = {0} AND BUSINESSAPPROVAL_ID = {1}", businessApprovalModel.BUSINESSPROCESS_ID, businessApprovalModel.BUSINESSAPPROVAL_ID);
                        new SuperMap.RealEstate.Contract.Storage.Business.REVENUECONFIRM(transaction).ExecuteNonQuery(insertSql);
                        string deleteSql = string.Format("DELETE FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = {0} AND BUSINESSAPPROVAL_ID = {1}", businessApprovalModel.BUSINESSPROCESS_ID, businessApprovalModel.BUSINESSAPPROVAL_ID);
                        new SuperMap.RealEstate.Contract.Storage.Business.REVENUECONFIRM(transaction).ExecuteNonQuery(deleteSql);
                    }
                    else
                    {
                        // With endReject the earlier state may have been 9000, so splits are reset
                        // here too. This uses the same query and failure message as the
                        // return-to-applicant path.
                        if (endReject)//票据驳回修改
                        {
                            var splitList = REVENUECONFIRMHelper.GetREVENUECONFIRMList(transaction, new SearchModel<REVENUECONFIRMModel>()
                            {
                                SearchParameter = new REVENUECONFIRMModel()
                                {
                                    BUSINESSPROJECT_ID = businessApprovalModel.BUSINESSPROCESS_ID,
                                    BUSINESSAPPROVAL_ID = businessApprovalModel.BUSINESSAPPROVAL_ID
                                },
                                PageIndex = 1,
                                PageSize = 9999
                            });
                            if (splitList.Count > 0)
                            {
                                string shopRoyaltyIdStr = string.Join(",", splitList.Select(o => o.SHOPROYALTY_ID).Distinct());
                                if (!BUSINESSPROJECTSPLITHelper.UpdateSettlementState(transaction, businessApprovalModel.BUSINESSPROCESS_ID.Value, shopRoyaltyIdStr, 0))
                                {
                                    errorMsg = "更新失败，未生成经营项目应收拆分数据！";
                                    return false;
                                }
                            }
                        }
                        // Here the rows stay in storage but are flagged REVENUE_VALID = 0, unlike
                        // the delete used for target 0.
                        string updateSql = string.Format("UPDATE CONTRACT_STORAGE.T_REVENUECONFIRM SET REVENUE_VALID = 0 WHERE BUSINESSPROJECT_ID = {0} AND BUSINESSAPPROVAL_ID = {1}", businessApprovalModel.BUSINESSPROCESS_ID, businessApprovalModel.BUSINESSAPPROVAL_ID);
                        new SuperMap.RealEstate.Contract.Storage.Business.REVENUECONFIRM(transaction).ExecuteNonQuery(updateSql);
                        // BUSINESSAPPROVAL_STATE now holds the target step, which PushMessage uses
                        // as the next state. For 1000 the applicant is the recipient and is not
                        // notified a second time.
                        if (targetProinstState == 1000)
                        {

                            PushMessage(businessApprovalID, businessApprovalModel.BUSINESSPROCESS_NAME, 2, businessApprovalModel.OPERATION_TYPE.Value, false, businessApprovalModel.BUSINESSAPPROVAL_STATE.Value, businessApprovalModel.STAFF_ID.Value, businessApprovalModel.STAFF_NAME, businessApprovalModel.STAFF_ID.ToString(), approveedStaffId, approveedStaffName, businessApprovalModel.ACCEPT_CODE);
                        }
                        else
                        {
                            // For other steps the push goes to the newly chosen APPOVED_IDS, and
                            // PushApplyStaff true also informs the applicant.
                            PushMessage(businessApprovalID, businessApprovalModel.BUSINESSPROCESS_NAME, 2, businessApprovalModel.OPERATION_TYPE.Value, true, businessApprovalModel.BUSINESSAPPROVAL_STATE.Value, businessApprovalModel.STAFF_ID.Value, businessApprovalModel.STAFF_NAME, businessApprovalModel.APPOVED_IDS, approveedStaffId, approveedStaffName, businessApprovalModel.ACCEPT_CODE);
                        }
                    }
                }
            }
            else
            {
                // Reached only when the approval record could not be loaded.
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }
            return true;
        }

        #endregion

        #region 业务消息推送

        //结算审批消息推送
        public static void PushMessage(int BusinessApprovalId, string ProcessName, int PushType, int OperationType, bool PushApplyStaff, int NextState, int StaffId, string StaffName, string NextStaffId, int? ApprovedStaffId, string ApprovedStaffName, string AcceptCode)
        {
            //使用异步，不影响其他代码执行
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The push uses a new Transaction instead of the caller's, because the caller may
                // finish before this task runs.
                Transaction transaction = new Transaction();

                // Any exception is logged by the catch below and never rethrown.
                // RejectAccountProinst has already returned by then and cannot see it.
                try
                {
                    // The route for this operation type and next state supplies USER_PATTERN,
                    // which picks the jump page and applet below.
                    APPROVALROUTEModel approvalRouteModel = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, OperationType, NextState, 1, false);
                    // The two words are stripped from the process name, and the shortened name is
                    // used for both push text and message titles.
                    ProcessName = ProcessName.Replace("服务区", "").Replace("项目", "");
                    // PushType 2 marks a reject with a "[退]" prefix. Operation type 11 is labelled
                    // contract settlement, and any other type monthly settlement.
                    WeChatPushModel configModel = new WeChatPushModel()
                    {
                        PushContentObject = new PushContent()
                        {
                            FisrtContent = PushType == 2 ? "[退]" + ProcessName : ProcessName + "审批",
                            SecondContent = OperationType == 11 ? "合同结算审批" : "月度结算审批",
                            ThirdContent = StaffName,
                            FourthContent = DateTime.Now.ToString(),
                            PushLineLength = 4
                        },
                        PushParameterObject = new PushParameter()
                        {
                            ProvinceCode = 340000
                        },
                        PushModule = "ProinstApprove",
                        PushAppletApp = true
                    };

                    // Messages are built only for states below 9000. At 9000 or above the task
                    // just commits an empty transaction.
                    if (NextState < 9000)
                    {
                        //文本消息推送
                        List<USERModel> userList = USERHelper.GetUSERList(transaction, new SearchModel<USERModel>()
                        {
                            SearchParameter = new USERModel
                            {
                                USER_IDS = NextStaffId
                            },
                            PageIndex = 1,
                            PageSize = 9999
                        });
                        // For a reject, a next state of 1000 means the recipient is the applicant
                        // ("您发起的"); otherwise it is an earlier approver ("您审批的"). Non-rejects get
                        // the pending-approval text.
                        configModel.PushContentObject.TitleContent = PushType == 2 ? (NextState == 1000 ? "您发起的" : "您审批的") + configModel.PushContentObject.SecondContent + "业务已被驳回" : "您有一条待审批业务";

                        //竞价租金合同跳转逻辑修改
                        configModel.JumpUrl = approvalRouteModel.USER_PATTERN == 2000 ? "pages/settlementApproval/detail/main?id=" + BusinessApprovalId.ToString() : "pages/settlementApproval/detail?id=" + BusinessApprovalId.ToString();
                        configModel.AppletAppId = approvalRouteModel.USER_PATTERN == 2000 ? "YOUR_BIDDING_APPLET_APPID" : "YOUR_APPLET_APPID";

                        // The recipients' phone numbers are deduplicated and comma-joined into one
                        // target list.
                        string PhoneNumValue = string.Join(",", userList.Select(o => o.USER_MOBILEPHONE).Distinct());
                        // If any recipient's passport contains "system", the configured extra
                        // numbers are appended. Each number is skipped when it already appears in
                        // the string, so existing "A,B" plus extras "B,C" gives "A,B,C".
                        if (userList.Exists(o => o.USER_PASSPORT.Contains("system")))//选择模块为系统管理员时，添加运维人员手机号
                        {
                            string[] extraPhone = AppSettings.ExPhoneNum.Split(',');
                            foreach (string s in extraPhone)
                            {
                                if (PhoneNumValue == "" || !PhoneNumValue.Contains(s))
                                {
                                    PhoneNumValue += (PhoneNumValue == "" ? "" : ",") + s;
                                }
                            }
                        }
                        else
                        {
                            // Contract numbers are added only for operation types 11 and 12 and
                            // when NextStaffId is not "2785". They go through the same
                            // substring-based skip.
                            if (NextStaffId != "2785")//结算审批选择非系统管理员时，选择模块为合同结算模块时，添加合同运维人员手机号
                            {
                                if (OperationType == 11 || OperationType == 12)
                                {
                                    string[] extraPhone = AppSettings.ContractPhoneNum.Split(',');
                                    foreach (string s in extraPhone)
                                    {
                                        if (PhoneNumValue == "" || !PhoneNumValue.Contains(s))
                                        {
                                            PhoneNumValue += (PhoneNumValue == "" ? "" : ",") + s;
                                        }
                                    }
                                }
                            }
                        }
                        // The number list is logged before the push call, and the push result is
                        // logged after it.
                        configModel.PushPhoneNum = PhoneNumValue;

                        LogUtil.WriteLog(null, "待审批人消息推送手机号码：" + PhoneNumValue, DateTime.Now.ToString("yyyyMMdd") + "_FinanceHelper");

                        LogUtil.WriteLog(null, "待审批人消息推送结果：" + WeChatPush.WeChatPushMessageByPhone(transaction, configModel), DateTime.Now.ToString("yyyyMMdd") + "_FinanceHelper");

                        // Each recipient gets its own in-app message of type 2000. Its business
                        // state is 3000 for a reject and 2000 otherwise.
                        foreach (USERModel item in userList)
                        {
                            MESSAGEModel messageModel = new MESSAGEModel();
                            messageModel.MESSAGE_TYPE = 2000;
                            messageModel.MESSAGE_TITLE = ProcessName;
                            messageModel.MESSAGE_CONTENT = configModel.PushContentObject.TitleContent;
                            messageModel.TABLE_ID = BusinessApprovalId;
                            messageModel.TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL";
                            messageModel.SENDSTAFF_ID = ApprovedStaffId;
                            messageModel.SENDSTAFF_NAME = ApprovedStaffName;
                            messageModel.SEND_DATE = DateTime.Now.ToString();
                            messageModel.RECSTAFF_ID = item.USER_ID;
                            messageModel.RECSTAFF_NAME = item.USER_NAME;
                            messageModel.MESSAGE_STATE = 1;
                            messageModel.OPERATE_DATE = DateTime.Now.ToString();
                            messageModel.ACCEPT_CODE = AcceptCode;
                            messageModel.BUSINESSPROCESS_STATE = (PushType == 2) ? 3000 : 2000;
                            MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);
                        }

                        // This block sits inside the NextState < 9000 branch, so the applicant is
                        // notified only for states below 9000.
                        if (PushApplyStaff)
                        {
                            // The applicant always gets the standard settlement page and applet,
                            // whatever the route's USER_PATTERN.
                            configModel.PushContentObject.TitleContent = "您发起的" + configModel.PushContentObject.SecondContent + "业务" + (PushType == 2 ? "已回退" : NextState == 9000 ? "已审结" : "已审批");
                            configModel.JumpUrl = "pages/settlementApproval/detail?id=" + BusinessApprovalId.ToString();
                            configModel.AppletAppId = "YOUR_APPLET_APPID";

                            //申请人应为单人员，额外加上系统管理员手机号，主要是为了方便测试人员查看消息
                            USERModel user = USERHelper.GetUSERDetail(transaction, StaffId, false);
                            // The applicant's own number is used. If their passport contains
                            // "system", the whole extra list is appended without the duplicate
                            // check used above.
                            PhoneNumValue = user.USER_MOBILEPHONE;
                            if (user.USER_PASSPORT.Contains("system"))
                            {
                                PhoneNumValue += "," + AppSettings.ExPhoneNum;
                            }
                            configModel.PushPhoneNum = PhoneNumValue;

                            LogUtil.WriteLog(null, "申请人消息推送手机号码：" + PhoneNumValue, DateTime.Now.ToString("yyyyMMdd") + "_FinanceHelper");

                            LogUtil.WriteLog(null, "申请人消息推送结果：" + WeChatPush.WeChatPushMessageByPhone(transaction, configModel), DateTime.Now.ToString("yyyyMMdd") + "_FinanceHelper");

                            // The applicant message uses type 1000, which separates it from the
                            // type 2000 messages sent to approvers.
                            MESSAGEModel messageModel = new MESSAGEModel();
                            messageModel.MESSAGE_TYPE = 1000;
                            messageModel.MESSAGE_TITLE = ProcessName;
                            messageModel.MESSAGE_CONTENT = configModel.PushContentObject.TitleContent;
                            messageModel.TABLE_ID = BusinessApprovalId;
                            messageModel.TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL";
                            messageModel.SENDSTAFF_ID = ApprovedStaffId;
                            messageModel.SENDSTAFF_NAME = ApprovedStaffName;
                            messageModel.SEND_DATE = DateTime.Now.ToString();
                            messageModel.RECSTAFF_ID = StaffId;
                            messageModel.RECSTAFF_NAME = StaffName;
                            messageModel.MESSAGE_STATE = 1;
                            messageModel.OPERATE_DATE = DateTime.Now.ToString();
                            messageModel.ACCEPT_CODE = AcceptCode;
                            messageModel.BUSINESSPROCESS_STATE = (PushType == 2) ? 3000 : ((NextState == 9000) ? 9000 : 2000);
                            MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);
                        }
                    }
                    // Commit runs only after every message is saved. An exception anywhere before
                    // it leaves the commit out.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged; the stack trace is not kept.
                    LogUtil.WriteLog(null, "推送出现异常：" + ex.Message, DateTime.Now.ToString("yyyyMMdd") + "_FinanceHelper");
                }
                finally
                {
                    // Release and Dispose run on both success and failure, so the task's
                    // transaction is always closed.
                    transaction.Release();
                    transaction.Dispose();
                }
            });
        }

        #endregion
    }
}
