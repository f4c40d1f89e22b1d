/*
 * Rejects a permission application, and separately loads an application's details for display, all
 * through the caller's Transaction. RejectPermissionApply reads the stored application by the id
 * in the incoming model and fills in the approver fields, elapsed time and detail rows. It then
 * marks the application rejected and writes an approval record. It also updates the matching
 * business-approval row, stores an unread message for the applicant, and starts a background SMS
 * and HTTP push. GetPermissionApplyDetailList reads the original and new detail rows, shapes them
 * according to the application type, and always appends any attached images.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using HZQR.Common.Models;
using AlsaRen.Common.Model;
using AlsaRen.Common.Config;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 审批相关的Helper类
    /// </summary>
    public partial class PERMISSIONAPPLYHelper
    {
        #region 将股份驳回申请
        /// <summary>
        /// 将审批中改为待提交，生成一条申请审批记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FailureString"></param>
        /// <param name="PPModel"></param>
        /// <returns></returns>
        public static bool RejectPermissionApply(Transaction transaction, ref String FailureString, PermissionProinstModel PPModel)
        {
            //返回值
            bool Ret = false;
            //定义股份权限申请记录对象
            PERMISSIONAPPLY oPERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            // Only the id is taken from the incoming model to find the stored row; the other
            // fields written below start from what the database already holds.
            oPERMISSIONAPPLY.PERMISSIONAPPLY_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
            if (oPERMISSIONAPPLY.Select())
            {
                // The approver id comes from the caller, but the name is looked up in USER; if no
                // user matches, APPOVED_NAME keeps whatever the stored row already had.
                oPERMISSIONAPPLY.APPOVED_ID = PPModel.PermissionApplyModel.APPOVED_ID;
                USER oUser = new USER(transaction);
                oUser.USER_ID = oPERMISSIONAPPLY.APPOVED_ID;
                if (oUser.Select())
                {
                    oPERMISSIONAPPLY.APPOVED_NAME = oUser.USER_NAME;
                }
                oPERMISSIONAPPLY.APPOVED_INFO = PPModel.PermissionApplyModel.APPOVED_INFO;
                // The current local time is stored as a 14-digit number, so 14:05:09 on a given
                // day ends in ...140509; the business approval's end date below reuses this value.
                oPERMISSIONAPPLY.APPOVED_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                // Hours elapsed since the application was filed, rounded to six decimals; an
                // application filed 90 minutes ago gives 1.5.
                oPERMISSIONAPPLY.TIME_EFFICIENCY = (DateTime.Now - DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(oPERMISSIONAPPLY.PERMISSIONAPPLY_DATE.ToString()))).TotalHours.Round(6);
                // Each detail is stamped with this application's id before it is synchronized, so
                // every detail sent in is attached to this application. A null list skips the
                // step.
                if (PPModel.PermissionApplyDetailList != null)
                {
                    foreach (PERMISSIONAPPLYDETAILModel model in PPModel.PermissionApplyDetailList)
                    {
                        model.PERMISSIONAPPLY_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
                        PERMISSIONAPPLYDETAILHelper.SynchroPERMISSIONAPPLYDETAIL(transaction, model);
                    }
                }
                // The state is set after the details are synced; the single Update writes the
                // approver fields, timing and rejected state together, and its result does not
                // feed Ret.
                oPERMISSIONAPPLY.PERMISSIONAPPLY_STATE = (short)EnumBusinessState.RejectBusiness;
                oPERMISSIONAPPLY.Update();
                //生成一条审批信息
                APPLYAPPROVEModel oAPPLYAPPROVEModel = new APPLYAPPROVEModel
                {
                    TABLE_ID = oPERMISSIONAPPLY.PERMISSIONAPPLY_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY",
                    APPLYAPPROVE_TYPE = 9999,
                    APPLYAPPROVE_NAME = "否决申请",
                    APPLYAPPROVE_INFO = oPERMISSIONAPPLY.APPOVED_INFO,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = oPERMISSIONAPPLY.APPOVED_ID,
                    STAFF_NAME = oPERMISSIONAPPLY.APPOVED_NAME
                };
                // Ret first holds the result of writing the approval record; it is overwritten
                // below only when a matching business approval is found.
                Ret = APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, oAPPLYAPPROVEModel);
                //更新业务审批
                BUSINESSAPPROVAL oBUSINESSAPPROVAL = new BUSINESSAPPROVAL(transaction);
                // The business approval is matched on the first character of the application
                // type's decimal text plus the application id, so a type of 31 searches
                // OPERATION_TYPE "3".
                oBUSINESSAPPROVAL.AddSearchParameter("OPERATION_TYPE", oPERMISSIONAPPLY.PERMISSIONAPPLY_TYPE.ToString().Substring(0, 1));
                oBUSINESSAPPROVAL.AddSearchParameter("BUSINESSPROCESS_ID", oPERMISSIONAPPLY.PERMISSIONAPPLY_ID);
                if (oBUSINESSAPPROVAL.Search())
                {
                    oBUSINESSAPPROVAL.REJECT_INFO = oPERMISSIONAPPLY.APPOVED_INFO;
                    oBUSINESSAPPROVAL.REJECTSTAFF_NAME = oPERMISSIONAPPLY.APPOVED_NAME;
                    oBUSINESSAPPROVAL.BUSINESS_ENDDATE = oPERMISSIONAPPLY.APPOVED_DATE;
                    // The business approval's state mirrors the application's, now the rejected
                    // value, and its Update result becomes the method's return value.
                    oBUSINESSAPPROVAL.BUSINESSAPPROVAL_STATE = (int?)oPERMISSIONAPPLY.PERMISSIONAPPLY_STATE;
                    Ret = oBUSINESSAPPROVAL.Update();

                    //审批推送业务方
                    #region 生产消息
                    MESSAGEModel messageModel = new MESSAGEModel();
                    // The title and content are chosen by operation type; any type not listed
                    // falls to default and leaves both unset, which also leaves the push title and
                    // SMS business text empty.
                    messageModel.MESSAGE_TYPE = (int?)EnumMESSAGE_TYPE.WORKINFO;
                    switch(oBUSINESSAPPROVAL.Operation_Type)
                    {
                        case (int)EnumOPERATION_TYPE.ADDACCOUNT:
                            messageModel.MESSAGE_TITLE = "新增账户申请";
                            messageModel.MESSAGE_CONTENT = "您申请的【新增账户】业务审批不通过";
                            break;
                        case (int)EnumOPERATION_TYPE.MODULECHANGE:
                            messageModel.MESSAGE_TITLE = "模块权限变更";
                            messageModel.MESSAGE_CONTENT = "您申请的【模块权限变更】业务审批不通过";
                            break;
                        case (int)EnumOPERATION_TYPE.PROCESSCHANGE:
                            messageModel.MESSAGE_TITLE = "流程权限变更";
                            messageModel.MESSAGE_CONTENT = "您申请的【流程权限变更】业务审批不通过";
                            break;
                        case (int)EnumOPERATION_TYPE.ADDSHOP:
                            messageModel.MESSAGE_TITLE = "新增门店申请";
                            messageModel.MESSAGE_CONTENT = "您申请的【新增门店申请】业务审批不通过";
                            break;
                        case (int)EnumOPERATION_TYPE.SERVICECHANGE:
                            messageModel.MESSAGE_TITLE = "服务区权限变更";
                            messageModel.MESSAGE_CONTENT = "您申请的【服务区权限变更】业务审批不通过";
                            break;
                        case (int)EnumOPERATION_TYPE.SHOPCHANGE:
                            messageModel.MESSAGE_TITLE = "门店状态变更";
                            messageModel.MESSAGE_CONTENT = "您申请的【门店状态变更】业务审批不通过";
                            break;
                        case (int)EnumOPERATION_TYPE.PERFECTACCOUNTADD:
                            messageModel.MESSAGE_TITLE = "商家信息完善";
                            messageModel.MESSAGE_CONTENT = "您申请的【商家信息完善】业务审批不通过";
                            break;
                        default:
                        break;
                    }
                    // The message points back to the application through BUSINESSPROCESS_ID, which
                    // equals the application id because the search above matched on it.
                    messageModel.TABLE_ID = oBUSINESSAPPROVAL.BUSINESSPROCESS_ID;
                    messageModel.TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY";
                    messageModel.SENDSTAFF_ID = oPERMISSIONAPPLY.APPOVED_ID;
                    messageModel.SENDSTAFF_NAME = oPERMISSIONAPPLY.APPOVED_NAME;
                    messageModel.SEND_DATE = DateTime.Now.ToString();
                    // The recipient is the staff recorded on the business approval, while the
                    // sender is the approver resolved above.
                    messageModel.RECSTAFF_ID = oBUSINESSAPPROVAL.STAFF_ID;
                    messageModel.RECSTAFF_NAME = oBUSINESSAPPROVAL.STAFF_NAME;
                    messageModel.MESSAGE_STATE = (short)EnumMESSAGE_STATE.READNO;
                    messageModel.OPERATE_DATE = DateTime.Now.ToString();
                    messageModel.ACCEPT_CODE = oBUSINESSAPPROVAL.ACCEPT_CODE;
                    // The message carries the same rejected state as the application and business
                    // approval, and is stored unread.
                    messageModel.BUSINESSPROCESS_STATE = (int)EnumBusinessState.RejectBusiness;
                    // The message is written inside the caller's transaction, unlike the
                    // notifications started further below.
                    MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);
                    string _OwnerID = "27";
                    string _WeChatPushUrl = AppSettings.WeChatPushUrl;
                    List<PushParam> PushParamList = new List<PushParam>();
                    GroupPushDetail _GroupPushDetail = new GroupPushDetail();
                    // The push payload reuses the message content as its title and the application
                    // reason as its last line. The description comes from the incoming model's
                    // reason rather than the stored row.
                    _GroupPushDetail.PUSH_TITLE = messageModel.MESSAGE_CONTENT;//模板标题;
                    _GroupPushDetail.PUSH_FIRSTCONTENT = oBUSINESSAPPROVAL.BUSINESSPROCESS_NAME;//被推送方
                    _GroupPushDetail.PUSH_SECONDCONTENT = messageModel.MESSAGE_TITLE;//推送信息
                    _GroupPushDetail.PUSH_THIRDCONTENT = oPERMISSIONAPPLY.APPOVED_NAME;//推送人
                    _GroupPushDetail.PUSH_FOURTHCONTENT = DateTime.Now.ToString();//推送日期
                    _GroupPushDetail.PUSH_LASTCONTENT = oPERMISSIONAPPLY.PERMISSIONAPPLY_REASON;//推送备注
                    _GroupPushDetail.PUSHLOG_CONTENT = messageModel.MESSAGE_CONTENT;
                    _GroupPushDetail.PUSH_DESC = PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON;//描述
                    PushParam _PushParam = new PushParam();
                    _PushParam.OwnerID = _OwnerID;
                    // The phone number comes from the incoming model, not from the stored
                    // application or the recipient found above.
                    _PushParam.PhoneNum = PPModel.PermissionApplyModel.USER_MOBILEPHONE;
                    _PushParam.BusinessType = "100014";//权限申请推送
                    // The detail object is serialized to JSON into the parameter, and the whole
                    // list is serialized again when posted.
                    _PushParam.GroupPushDetailJsonString = Newtonsoft.Json.JsonConvert.SerializeObject(_GroupPushDetail);
                    PushParamList.Add(_PushParam);
                    // Logs go to a per-day name built from the date plus a fixed suffix; the entry
                    // is written before the push is attempted.
                    LogUtil.WriteLog(null, "权限申请推送：" + oPERMISSIONAPPLY.STAFF_NAME + "【" + _PushParam.PhoneNum + "】", DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
                    // The notifications run on a separate task that the method does not wait for,
                    // so Ret never reflects whether the SMS or push succeeded.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // Any exception in the SMS or the post is caught and only logged, so a
                        // failure here never reaches the caller.
                        try
                        {
                            Newtonsoft.Json.Linq.JObject content = new Newtonsoft.Json.Linq.JObject()
                        {
                            ["name"] = messageModel.RECSTAFF_NAME,
                            ["business"] = messageModel.MESSAGE_TITLE
                        };
                            // The SMS template variables are a JSON object with the recipient name
                            // and the message title.
                            FrameWorkHelper.SendTxtMessage(AppSettings.accessKeyId, AppSettings.accessKeySecret, _PushParam.PhoneNum, "示例科技", "SMS_TEMPLATE_CODE", content.ToString());
                            System.Collections.Specialized.NameValueCollection PushParam = new System.Collections.Specialized.NameValueCollection();
                            PushParam["PushParams"] = Newtonsoft.Json.JsonConvert.SerializeObject(PushParamList);
                            // The serialized list is sent as a form field named PushParams to the
                            // URL from AppSettings.WeChatPushUrl, and the raw response text is
                            // logged.
                            string result = HZQR.Common.Common.CommonHelper.SendPost(_WeChatPushUrl, PushParam);
                            LogUtil.WriteLog(null, "权限申请推送结果：" + result, DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
                        }
                        catch (Exception ex)
                        {
                            LogUtil.WriteLog(null, "权限申请推送错误：" + ex.Message, DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
                        }
                    });
                    #endregion

                }
            }
            else
            {
                // Only a missing application sets FailureString; in that case Ret stays false and
                // nothing else is written.
                FailureString = "流程信息不存在！";
            }
            // When the application exists but no business approval matches, the result is that of
            // the approval-record write alone.
            return Ret;
        }
        #endregion

        #region 获取权限申请数据
        /// <summary>
        /// 获取权限申请数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PermissionApplyId"></param>
        /// <param name="PermissionApplyType"></param>
        /// <returns></returns>
        public static BPPADModel GetPermissionApplyDetailList(Transaction transaction, int PermissionApplyId, int PermissionApplyType)
        {
            // Lists on the result are created only when there is data to put in them, so empty
            // cases leave them null rather than empty.
            BPPADModel result = new BPPADModel();
            //获取原来的权限申请明细信息
            DataTable oOrigintable = new PERMISSIONAPPLYDETAIL(transaction).FillDataTable("WHERE PERMISSIONAPPLYDETAIL_TYPE = " + (int)EnumPERMISSIONAPPLYDETAIL_TYPE.ORIGIN + " AND PERMISSIONAPPLY_ID = " + PermissionApplyId);
            //获取现在的权限申请明细信息
            DataTable oNewtable = new PERMISSIONAPPLYDETAIL(transaction).FillDataTable("WHERE PERMISSIONAPPLYDETAIL_TYPE = " + (int)EnumPERMISSIONAPPLYDETAIL_TYPE.NEW + " AND PERMISSIONAPPLY_ID = " + PermissionApplyId);

            // The shop ids from the new detail rows are joined with the "," separator and placed
            // inside the IN (...) clauses below; an empty result skips those queries.
            string shopstr = CommonHelper.JoinStrFromDataTable(oNewtable, "SERVERPARTSHOP_ID", ",");
            switch (PermissionApplyType)
            {
                // Module changes bind the original and new detail rows against the full SYSTEMROLE
                // table, starting from parent id -1, into nested role lists.
                case (int)EnumPERMISSIONAPPLY_TYPE.MODULECHANGE://模块权限申请
                    DataTable oMODULETABLE = new SYSTEMROLE(transaction).FillDataTable("");
                    if (oOrigintable.Rows.Count > 0)
                    {
                        result.OriginList = new List<NestingModel<CommonPidModel>>();
                        SYSTEMROLEHelper.BindUserRole(-1, result.OriginList, oMODULETABLE, oOrigintable);
                    }
                    if (oNewtable.Rows.Count > 0)
                    {
                        result.NewList = new List<NestingModel<CommonPidModel>>();
                        SYSTEMROLEHelper.BindUserRole(-1, result.NewList, oMODULETABLE, oNewtable);
                    }
                    break;
                // Shop permission changes list each detail row with the service area name followed
                // directly by the shop name, with no separator, and the shop id as the value.
                case (int)EnumPERMISSIONAPPLY_TYPE.SHOPPERMISSIONCHANGE://门店申请
                    if (oOrigintable.Rows.Count > 0)
                    {
                        result.OriginList = new List<NestingModel<CommonPidModel>>();
                        foreach (DataRow row in oOrigintable.Rows)
                        {
                            NestingModel<CommonPidModel> _tempModel = new NestingModel<CommonPidModel>();
                            _tempModel.node = new CommonPidModel();
                            _tempModel.node.label = row["SERVERPART_NAME"].ToString() + row["SERVERPARTSHOP_NAME"];
                            _tempModel.node.value = row["SERVERPARTSHOP_ID"].TryParseToInt();
                            result.OriginList.Add(_tempModel);
                        }
                    }
                    if (oNewtable.Rows.Count > 0)
                    {
                        result.NewList = new List<NestingModel<CommonPidModel>>();
                        foreach (DataRow row in oNewtable.Rows)
                        {
                            NestingModel<CommonPidModel> _tempModel = new NestingModel<CommonPidModel>();
                            _tempModel.node = new CommonPidModel();
                            _tempModel.node.label = row["SERVERPART_NAME"].ToString() + row["SERVERPARTSHOP_NAME"];
                            _tempModel.node.value = row["SERVERPARTSHOP_ID"].TryParseToInt();
                            result.NewList.Add(_tempModel);
                        }
                    }
                    // Base info is loaded only for shops in the new rows, sorted by region, trade
                    // and name. The two added columns are created empty for the row binder to
                    // read.
                    if (shopstr != "")
                    {
                        DataTable oShopBaseInfoTable = new SERVERPARTSHOP(transaction).FillDataTable("WHERE SERVERPARTSHOP_ID IN (" + shopstr + ")");
                        oShopBaseInfoTable.Columns.Add("BUSINESS_ORISTATE");//门店营业状态
                        oShopBaseInfoTable.Columns.Add("PERMISSIONAPPLY_ID");//申请ID
                        result.ShopModifyList = new List<ShopModifyModel>();
                        foreach (DataRow _Row in oShopBaseInfoTable.Select("", "SHOPREGION,SHOPTRADE,SHOPNAME"))
                        {
                            ShopModifyModel _Model = new ShopModifyModel();
                            ServerpartShopHelper.BindDataRowToModel(_Row, _Model);
                            result.ShopModifyList.Add(_Model);
                        }
                    }
                    break;
                case (int)EnumPERMISSIONAPPLY_TYPE.SERVICECHANGE://服务区申请
                    // Service area changes read shops from the Running schema by
                    // PERMISSIONAPPLY_ID, ignoring the detail rows and the joined shop ids.
                    DataTable oServicePartShop = new SuperMap.RealEstate.HighWay.Running.Business.SERVERPARTSHOP(transaction).FillDataTable("WHERE PERMISSIONAPPLY_ID = " + PermissionApplyId);
                    if (oServicePartShop.Rows.Count > 0)
                    {
                        result.ShopModifyList = new List<ShopModifyModel>();
                        foreach (DataRow _Row in oServicePartShop.Rows)
                        {
                            ShopModifyModel _Model = new ShopModifyModel();
                            ServerpartShopHelper.BindDataRowToModel(_Row, _Model);
                            result.ShopModifyList.Add(_Model);
                        }
                    }
                    break;
                // New-shop applications join service areas to the requested shops. The distinct
                // service-area rows then feed a tree rooted at the province code of the first row.
                case (int)EnumPERMISSIONAPPLY_TYPE.ADDSHOP://新增门店
                    if (shopstr != "")
                    {
                        string orgsql = "SELECT A.PROVINCE_CODE,A.SERVERPART_ID," +
                                "A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX," +
                                "B.SERVERPARTSHOP_ID,B.SHOPTRADE,B.SHOPNAME,B.SHOPSHORTNAME," +
                                "B.SHOPREGION,B.SHOPCODE,B.BUSINESS_STATE,B.BUSINESS_TYPE " +
                            "FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B " +
                            "WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.SERVERPARTSHOP_ID IN (" + shopstr + ")";
                        DataTable oDepartTable = new SERVERPARTSHOP(transaction).ExecuteDataTable(orgsql);
                        DataTable oServerpartTable = oDepartTable.DefaultView.ToTable(true, "PROVINCE_CODE", "SERVERPART_ID",
                                                                                       "SERVERPART_CODE",
                                                                                       "SERVERPART_NAME",
                                                                                       "SERVERPART_INDEX");
                        //存储点树结构
                        result.ServerpartShopTree = ServerpartShopHelper.BingServerpartShopTree(oServerpartTable.Rows[0]["PROVINCE_CODE"].ToString(), oServerpartTable, oDepartTable, true, false, false, null, "");
                    }
                    break;
                // The share, process and new-account types, and any type not listed, add nothing
                // here, so their result carries only the picture list.
                case (int)EnumPERMISSIONAPPLY_TYPE.STATE_AUTH://股份申请
                    break;
                case (int)EnumPERMISSIONAPPLY_TYPE.PROCESSCHANGE://流程申请
                    break;
                case (int)EnumPERMISSIONAPPLY_TYPE.ADDACCOUNT:
                    break;
            }
            // Images are matched by the table name without a schema prefix plus the application
            // id, and each becomes a PictureModel in database order.
            List<IMAGE> listImage = new IMAGE(transaction).FillCollection("WHERE TABLE_NAME = 'T_PERMISSIONAPPLY' AND TABLE_ID = " + PermissionApplyId + "");
            //图片列表
            if (listImage.Count > 0)
            {
                result.PictureList = new List<PictureModel>();
                foreach (var ImageModel in listImage)
                {
                    PictureModel oPictureModel = new PictureModel
                    {
                        ImageId = ImageModel.Image_ID.Value,
                        ImageType = ImageModel.IMAGE_TYPE,
                        ImageName = ImageModel.IMAGE_TITLE,
                        ImageUrl = ImageModel.IMAGE_URL,
                        ImagePath = ImageModel.IMAGE_PATH
                    };
                    result.PictureList.Add(oPictureModel);
                }
            }
            // The same model is returned for every type, with only the parts that type fills set.
            return result;
        }
        #endregion
    }
}
