/*
 * Records an in-app message for each next approver of a permission application and sends one
 * batched WeChat/APP push for all their phone numbers. The push type comes from the province's
 * public account when one is found. A single push detail is shared by every recipient. Each
 * approver row is saved through MESSAGEHelper and committed, then turned into one push entry per
 * phone number. All entries go out in one POST to the configured push URL, and the transaction is
 * always disposed and released at the end.
 */
using HZQR.Common;
using HZQR.Common.Common;
using HZQR.Common.Models;
using Newtonsoft.Json;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

using AlsaRen.Common.Config;
using AlsaRen.Common.Model;


namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERMISSIONAPPLYHelper
    {
        /// <summary>
        /// 权限申请业务消息推送
        /// </summary>
        public static void MessagePush(Transaction _Transaction, string ProvinceCode, System.Data.DataTable dtNextApproveStaff, AlsaRen.Common.Model.PERMISSIONAPPLYModel PermissionApplyModel, BUSINESSAPPROVALModel businessapprovalModel)
        {
            // Any exception from the lookup, message saving or POST is only logged by its message
            // and swallowed, so the caller gets no failure signal.
            try
            {
                // This default is kept when ProvinceCode is blank or the lookup returns no rows.
                string PushType = "13";  //微信推送类型
                string WeChatPushUrl = AppSettings.WeChatPushUrl;

                if (!string.IsNullOrWhiteSpace(ProvinceCode))
                {
                    var dt = SuperMap.RealEstate.MobileServicePlatform.Business.CommonHelper.GetWeChatPublicByProvinceCode(_Transaction, ProvinceCode);
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first returned row's OWNERUNIT_ID is used.
                        PushType = dt.Rows[0]["OWNERUNIT_ID"].ToString();
                    }
                }

                List<PushParam> pushParamList = new List<PushParam>();

                // Built once before the loop and serialized into every push entry, so all
                // recipients see the same title and content.
                var groupPushDetail = new GroupPushDetail();
                groupPushDetail.PUSH_TITLE = "您有待审批业务，请点击查看详情!";
                groupPushDetail.PUSH_FIRSTCONTENT = businessapprovalModel.BUSINESSPROCESS_NAME;
                // OPERATION_TYPE 9 selects the first label; any other value selects the second.
                groupPushDetail.PUSH_SECONDCONTENT = businessapprovalModel.OPERATION_TYPE == 9 ? "日结账期作废" : "权限变更审批";
                groupPushDetail.PUSH_THIRDCONTENT = businessapprovalModel.STAFF_NAME;
                groupPushDetail.PUSH_FOURTHCONTENT = DateTime.Now.ToString();
                groupPushDetail.PUSH_LASTCONTENT = PermissionApplyModel.PERMISSIONAPPLY_REASON;
                groupPushDetail.PUSHLOG_CONTENT = "业务待审批";
                groupPushDetail.PUSH_DESC = PermissionApplyModel.PERMISSIONAPPLY_REASON;

                // Each row must carry USER_ID, USER_NAME, USER_MOBILEPHONE and USER_PASSPORT
                // columns. An empty table still reaches the POST below with an empty list.
                foreach (System.Data.DataRow dr in dtNextApproveStaff.Rows)
                {
                    //添加消息通知
                    MESSAGEModel messageModel = new MESSAGEModel();
                    messageModel.MESSAGE_TYPE = 2000;
                    messageModel.MESSAGE_TITLE = "业务待审批";
                    messageModel.MESSAGE_CONTENT = businessapprovalModel.STAFF_NAME + "申请的 " + businessapprovalModel.BUSINESSPROCESS_NAME + " 业务待您审批";
                    messageModel.TABLE_ID = businessapprovalModel.BUSINESSPROCESS_ID;
                    messageModel.TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY";
                    messageModel.SENDSTAFF_ID = businessapprovalModel.STAFF_ID;
                    messageModel.SENDSTAFF_NAME = businessapprovalModel.STAFF_NAME;
                    messageModel.SEND_DATE = DateTime.Now.ToString();
                    messageModel.RECSTAFF_ID = dr["USER_ID"].TryParseToInt(0);
                    messageModel.RECSTAFF_NAME = dr["USER_NAME"].ToString();
                    messageModel.MESSAGE_STATE = (short)1;
                    messageModel.OPERATE_DATE = DateTime.Now.ToString();
                    messageModel.ACCEPT_CODE = businessapprovalModel.ACCEPT_CODE;
                    messageModel.BUSINESSPROCESS_STATE = 1000;
                    MESSAGEHelper.SynchroMESSAGE(_Transaction, messageModel);
                    // Commit runs once per approver, right after that approver's message is
                    // synchronized and before any push entry for them is built.
                    _Transaction.Commit();

                    string userPhone = dr["USER_MOBILEPHONE"].ToString();
                    // A passport ending in "system" has its phone replaced by the configured
                    // ExPhoneNum.
                    if (dr["USER_PASSPORT"].ToString().EndsWith("system"))
                    {
                        userPhone = AppSettings.ExPhoneNum;
                    }

                    // Only an exactly empty string is skipped; whitespace-only values still go on
                    // to be split and pushed.
                    if (userPhone != "")
                    {
                        //群推 APP、微信公众账号
                        string[] userPhoneNum = userPhone.Split(',');

                        // For example, "a,b" gives two entries, and "a,,b" gives three, the middle
                        // one with an empty PhoneNum.
                        foreach (string phoneNum in userPhoneNum)
                        {
                            PushParam _PushParam = new PushParam();
                            _PushParam.OwnerID = PushType;
                            _PushParam.PhoneNum = phoneNum;
                            // PERMISSIONAPPLY_TYPE 8000 maps to business type 100014; every other
                            // type maps to 100013.
                            if (PermissionApplyModel.PERMISSIONAPPLY_TYPE == 8000)
                            {
                                _PushParam.BusinessType = "100014";
                            }
                            else
                            {
                                _PushParam.BusinessType = "100013";
                            }
                            _PushParam.GroupPushDetailJsonString = JsonConvert.SerializeObject(groupPushDetail);
                            // For example, BUSINESSPROCESS_ID 42 and OPERATION_TYPE 9 give
                            // "id=42&type=9".
                            _PushParam.BusinessParams = "id=" + businessapprovalModel.BUSINESSPROCESS_ID.ToString() + "&type=" + businessapprovalModel.OPERATION_TYPE.ToString();

                            pushParamList.Add(_PushParam);

                            HZQR.Common.LogUtil.WriteLog(null, "权限申请推送：" + dr["USER_NAME"].ToString() + "【" + _PushParam.PhoneNum + "】", System.DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
                        }
                    }
                }

                var NameValue = new System.Collections.Specialized.NameValueCollection();
                NameValue["PushParams"] = JsonConvert.SerializeObject(pushParamList);
                // One POST carries every entry as JSON under the PushParams key. The response text
                // is only logged, not checked.
                string ret = HZQR.Common.Common.CommonHelper.SendPost(WeChatPushUrl, NameValue);
                HZQR.Common.LogUtil.WriteLog(null, "权限申请推送结果：" + ret, System.DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
            }
            catch (Exception ex)
            {
                HZQR.Common.LogUtil.WriteLog(null, "权限申请推送错误：" + ex.Message, System.DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
            }
            finally
            {
                // Runs on both success and failure, so the caller must not use _Transaction after
                // this method returns.
                _Transaction.Dispose();
                _Transaction.Release();
            }
        }
    }
}
