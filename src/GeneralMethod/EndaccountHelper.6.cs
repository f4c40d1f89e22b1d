/*
 * Cancels (invalidates) daily settlement bills inside a caller-supplied transaction. The first
 * CancelEndaccount overload acts on an approved permission request: it stamps the approver on the
 * request, writes an approval-trail row and calls the second overload to invalidate the bill. It
 * then updates the matching business-approval row and sends a push notification in the background.
 * The second overload sets VALID = 0 on the temp copy of the bill and mirrors it to the main
 * record, or sets it on the main record alone, then logs the state change. CopyFromHostToTemp
 * keeps the temp copy in step with a main record, creating it only for recent bills.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class EndaccountHelper
    {
        /// <summary>
        /// 日结账单取消无效
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PPModel"></param>
        /// <returns></returns>
        public static bool CancelEndaccount(Transaction transaction, PermissionProinstModel PPModel)
        {
            // Flag becomes true only when the request is found, a business-approval row matches
            // and its Update succeeds; every other path returns false.
            bool Flag = false;

            PERMISSIONAPPLY _PERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            _PERMISSIONAPPLY.PERMISSIONAPPLY_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
            // When the permission request is not found, nothing is written and the method returns
            // false.
            if (_PERMISSIONAPPLY.Select())
            {
                USER _USER = new USER(transaction);
                _USER.USER_ID = PPModel.PermissionApplyModel.APPOVED_ID;
                // If the approver lookup fails, APPOVED_NAME keeps whatever name the incoming
                // model already held, and that name is stored below.
                if(_USER.Select())
                {
                    PPModel.PermissionApplyModel.APPOVED_NAME = _USER.USER_NAME;
                }
                _PERMISSIONAPPLY.APPOVED_ID = PPModel.PermissionApplyModel.APPOVED_ID;
                _PERMISSIONAPPLY.APPOVED_NAME = PPModel.PermissionApplyModel.APPOVED_NAME;
                // The approval time is stored as a 14-digit number in yyyyMMddHHmmss form and is
                // reused below as the business-approval end date.
                _PERMISSIONAPPLY.APPOVED_DATE = Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmss"));
                _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE = 9000;
                _PERMISSIONAPPLY.Update();

                APPLYAPPROVEModel applyapprove = new APPLYAPPROVEModel
                {
                    TABLE_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY",
                    APPLYAPPROVE_TYPE = 2000,
                    APPLYAPPROVE_NAME = "经营部审批",
                    APPLYAPPROVE_INFO = PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = PPModel.PermissionApplyModel.APPOVED_ID,
                    STAFF_NAME = PPModel.PermissionApplyModel.APPOVED_NAME
                };
                // Adds an approval-trail entry that points back to this permission request through
                // TABLE_NAME and TABLE_ID.
                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyapprove);

                // APPLYSHOP_NAME is parsed to an int and used as the settlement bill id. On
                // failure the request update and trail entry have already been written in this
                // transaction, so the caller decides whether to roll them back.
                if (!CancelEndaccount(transaction, PPModel.PermissionApplyModel.APPLYSHOP_NAME.TryParseToInt(), PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON, PPModel.PermissionApplyModel.APPOVED_ID, PPModel.PermissionApplyModel.APPOVED_NAME, ""))
                {
                    return false;
                }

                BUSINESSAPPROVAL _BUSINESSAPPROVAL = new BUSINESSAPPROVAL(transaction);
                // The operation type filter is the first character of the request type's text, so
                // a type of 3000 gives "3".
                _BUSINESSAPPROVAL.AddSearchParameter("OPERATION_TYPE", _PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE.ToString().Substring(0, 1));
                _BUSINESSAPPROVAL.AddSearchParameter("BUSINESSPROCESS_ID", _PERMISSIONAPPLY.PERMISSIONAPPLY_ID);
                // When no business-approval row matches, the bill is still invalidated but the
                // method returns false and no push is sent.
                if(_BUSINESSAPPROVAL.Search())
                {
                    _BUSINESSAPPROVAL.BUSINESS_ENDDATE = _PERMISSIONAPPLY.APPOVED_DATE;
                    _BUSINESSAPPROVAL.APPOVED_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                    _BUSINESSAPPROVAL.BUSINESSAPPROVAL_STATE = _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE;
                    Flag = _BUSINESSAPPROVAL.Update();

                    //日结账单无效审批通过微信推送
                    var _WeChatPushUrl = AlsaRen.Common.Config.AppSettings.WeChatPushUrl;
                    System.Collections.Generic.List<HZQR.Common.Models.PushParam> PushParamList = new System.Collections.Generic.List<HZQR.Common.Models.PushParam>();
                    var pushDetail = new HZQR.Common.Models.GroupPushDetail()
                    {
                        PUSH_TITLE = "您申请的日结账期无效已通过",
                        PUSH_FIRSTCONTENT = string.IsNullOrWhiteSpace(_PERMISSIONAPPLY.PERMISSIONAPPLY_DESC) ? _PERMISSIONAPPLY.SERVERPART_NAME : _PERMISSIONAPPLY.PERMISSIONAPPLY_DESC.Split('】')[0] + "】",
                        PUSH_SECONDCONTENT = _BUSINESSAPPROVAL.BUSINESSPROCESS_NAME,
                        PUSH_THIRDCONTENT = _PERMISSIONAPPLY.APPOVED_NAME,
                        PUSH_FOURTHCONTENT = DateTime.Now.ToString(),
                        PUSHLOG_CONTENT = _PERMISSIONAPPLY.PERMISSIONAPPLY_DESC,
                        PUSH_DESC = PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON
                    };

                    // The push goes to the applicant's mobile phone number held in the incoming
                    // model.
                    HZQR.Common.Models.PushParam pushParam = new HZQR.Common.Models.PushParam()
                    {
                        OwnerID = "27",
                        PhoneNum = PPModel.PermissionApplyModel.USER_MOBILEPHONE,
                        BusinessType = "100012",
                        GroupPushDetailJsonString = Newtonsoft.Json.JsonConvert.SerializeObject(pushDetail)
                    };
                    PushParamList.Add(pushParam);

                    var _lastwritestr = "日结账单无效审批推送：" + _PERMISSIONAPPLY.STAFF_NAME + "【" + pushParam.PhoneNum + "】";
                    // Writes to a daily log named with the date plus a _CancelEndaccount suffix.
                    LogUtil.WriteLog(null, _lastwritestr, DateTime.Now.ToString("yyyyMMdd") + "_CancelEndaccount");

                    //根据微信推送接口发推送
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // This runs on a task that is never awaited, so the method returns before
                        // the post finishes. Errors are caught and logged here and never reach the
                        // caller.
                        try
                        {
                            System.Collections.Specialized.NameValueCollection postnv = new System.Collections.Specialized.NameValueCollection();
                            postnv["PushParams"] = Newtonsoft.Json.JsonConvert.SerializeObject(PushParamList);
                            // The whole list is sent as a JSON array in the PushParams form field.
                            var r = HZQR.Common.Common.CommonHelper.SendPost(_WeChatPushUrl, postnv);
                            LogUtil.WriteLog(null, "日结账单无效审批推送结果：" + r, DateTime.Now.ToString("yyyyMMdd") + "_CancelEndaccount");
                        }
                        catch (Exception ex)
                        {
                            LogUtil.WriteLog(null, "日结账单无效审批推送错误：" + ex.Message, DateTime.Now.ToString("yyyyMMdd") + "_CancelEndaccount");
                        }
                    });
                }
            }

            return Flag;
        }

        /// <summary>
        /// 作废日结账单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EndaccountId"></param>
        /// <param name="CancelReason"></param>
        /// <param name="StaffId"></param>
        /// <param name="StaffName"></param>
        /// <returns></returns>
        public static bool CancelEndaccount(Transaction transaction, int EndaccountId, string CancelReason, int? StaffId, string StaffName, string PassportName)
        {
            //取消主单、插入日志
            ENDACCOUNT _ENDACCOUNT = new ENDACCOUNT(transaction);
            // The temp copy is checked first; the main record is used directly only when no temp
            // copy exists.
            ENDACCOUNT_TEMP _ENDACCOUNT_TEMP = new ENDACCOUNT_TEMP(transaction);

            _ENDACCOUNT_TEMP.ENDACCOUNT_ID = EndaccountId;
            if (_ENDACCOUNT_TEMP.Select())
            {
                // VALID = 0 marks the bill as invalid.
                _ENDACCOUNT_TEMP.VALID = 0;
                _ENDACCOUNT_TEMP.Update();

                // The main record is filled from the updated temp copy, so both rows carry VALID =
                // 0.
                _ENDACCOUNT.CopyFrom(_ENDACCOUNT_TEMP, true);
                _ENDACCOUNT.Update();
            }
            else
            {
                _ENDACCOUNT.ENDACCOUNT_ID = EndaccountId;
                // If the bill exists in neither table, the method returns false and writes no log.
                if (!_ENDACCOUNT.Select())
                {
                    return false;
                }
                _ENDACCOUNT.VALID = 0;
                _ENDACCOUNT.Update();
            }
            // STATISTICS_DATE must have a value here, otherwise .Value throws
            // InvalidOperationException.
            ENDACCOUNT.SaveStateChangeLog(transaction, _ENDACCOUNT.KeyID, _ENDACCOUNT.STATISTICS_DATE.Value.ToString("yyyyMMddHHmmss"),
                           _ENDACCOUNT.SERVERPART_ID, _ENDACCOUNT.SHOPCODE, 3000, CancelReason, StaffId, StaffName, "", "4146");
          
            return true;
        }
        /// <summary>
        /// Mirrors a main settlement record into its temp copy, updating an existing copy or
        /// inserting a new one.
        /// </summary>
        public static void CopyFromHostToTemp(ENDACCOUNT _ENDACCOUNT)
        {
            ENDACCOUNT_TEMP _ENDACCOUNT_TEMP = new ENDACCOUNT_TEMP(_ENDACCOUNT);
            _ENDACCOUNT_TEMP.ENDACCOUNT_ID = _ENDACCOUNT.ENDACCOUNT_ID;
            // An existing temp copy is always overwritten, whatever the bill's age.
            if (_ENDACCOUNT_TEMP.Select())
            {
                _ENDACCOUNT_TEMP.CopyFrom(_ENDACCOUNT, true);
                _ENDACCOUNT_TEMP.Update();
            }
            else
            {
                // A new copy is inserted only if either date is later than today minus 10 days.
                // With today as day 20, day 11 qualifies but day 10 does not. A null date compares
                // as false.
                if (_ENDACCOUNT.STATISTICS_DATE > DateTime.Today.AddDays(-10) || _ENDACCOUNT.ENDACCOUNT_DATE > DateTime.Today.AddDays(-10))
                {
                    _ENDACCOUNT_TEMP.ResetProperty();
                    _ENDACCOUNT_TEMP.CopyFrom(_ENDACCOUNT, true);
                    _ENDACCOUNT_TEMP.Insert();
                }
            }
        }

    }
}
