/*
 * Handles one mobile approval request and returns the outcome as a JSON string that holds a
 * ResultCode and a ResultDesc. For highway business types the request's PROINST_NEXTID picks the
 * action. Codes 1000 and 2000 record the approval and move the workflow to the next step, handling
 * co-signing along the way; 3000 records a rollback opinion; 4000 records a handover. Finance
 * business types are passed to FinanceApproval. Every database step runs on the caller's
 * transaction: each branch commits when it is done, and the outer catch rolls back, logs the error
 * and reports code 999.
 */
using SuperMap.RealEstate.Coop.Merchant.Business;
using AlsaRen.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using HZQR.Common;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.FrameWork;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.FrameWork.Permission.Interface;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Running.Interface;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow.Instance;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using SuperMap.RealEstate.WorkFlow.Support.Business;
using SuperMap.RealEstate.WorkFlow.Support.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace AlsaRen.Common
{
   public partial class BusinessHelper
    {

        /// <summary>
        /// Reads all of its input from the current HTTP request through Pub.Request. Many paths
        /// commit the given transaction inside the method, and some return early, so callers should
        /// not expect the transaction to still be open afterwards. The result is always a JSON
        /// string; it is an empty object "{}" when no branch sets a result, for example for an
        /// unknown business type or when the instance is not found.
        /// </summary>
        public static string ProcessApproval(Transaction transaction)
        {
            // Stays empty if an exception is thrown before the request parameters are captured, so
            // the error log then has no parameter text.
            string strParams = "";
            // Each branch fills ResultCode and ResultDesc in this object. 100 means success, 110
            // means co-signing is finished but the next step or staff is missing, 201 means a rule
            // stopped the action, and 999 means an exception.
            JObject json = new JObject();
            try
            {
                string strProvinceCode = Pub.Request("provinceCode");
                string strMemberShipId = Pub.Request("MemberShipId");

                // Chooses the outer branch: 1000, 2000, 4000, 5000 and 6000 go through the highway
                // workflow, while 3000 and 7000 go through FinanceApproval.
                int nBusinessType = Pub.Request("businessType").TryParseToInt();

              
                // 业务单编码ID
                string strProInstId = Pub.Request("PROINST_ID");
                // 流程到下一审批环节ID
                string strNextProinstId = Pub.Request("PROINST_NEXTID");
                // 当前审批环节ID
                string strNowActInstId = Pub.Request("NOWACTINST_IDS");
                // 下一审批环节ID
                string strNextActDefId = Pub.Request("NextACTDEF_IDS");
                // 下一审批环节员工ID
                string strNextStaffId = Pub.Request("NextSTAFF_ID");
                // 当前审批环节操作名称
                string strApprovedName = HttpUtility.UrlDecode(Pub.Request("APPROVED_NAME"));
                // 当前审批环节操作意见
                string strApprovedInfo = HttpUtility.UrlDecode(Pub.Request("APPROVED_INFO"));



                // 会签员工ID
                string signUserIds = Pub.Request("SignUserIds");
                // 会签员工Name
                string signUserNames = Pub.Request("SignUserNames");
                // 会签描述
                string signDesc = Pub.Request("SignDesc");

                // 业务单编码ID
                string strProInstId2 = Pub.Request("PROINST_ID");
                // 流程接收类型
                string accpetType = Pub.Request("ACCEPT_TYPE");
                // 流程到下一审批环节ID
                string strNextProinstId2 = Pub.Request("PROINST_NEXTID");
                // 移交给员工ID
                string strYJNextStaffId = Pub.Request("Handover_UserID");
                // appguid
                string appguid = Pub.Request("APPGuid");
                // These device fields are read from the request and are not used anywhere else in
                // this method.
                string mac = Pub.Request("mac");
                string time = Pub.Request("time");
                string version = Pub.Request("version");
                string productId = Pub.Request("productId");
                string brand = Pub.Request("brand"); ;
                string model = Pub.Request("model");
                string os_version = Pub.Request("os_version");

                // This text is appended in brackets to the staff name on every opinion record, and
                // it is stored as APPROVED_DESC on the approval record.
                string sourcePlatform = Pub.Request("SourcePlatform");

               

                // Captures the raw request parameters for the error log in the outer catch. It
                // keeps only the text before "ALL_HTTP" and trims the '&' separators from both
                // ends, so the server variables that follow are left out.
                strParams = HttpContext.Current.Request.Params.ToString().Split("ALL_HTTP")[0].Trim('&');

                // Workflow extension hooks, filled in lazily later. proinstaceExt may be set
                // during the storage step and then reused by the end-of-process cleanup, so it is
                // not fetched twice.
                IWorkFlowProInstDataAction proinstaceExt = null;
                IWorkFlowActInstDataAction actinstExt = null;

                // Looks up the acting employee by membership ID and province code. The row's
                // USER_ID and USER_NAME become the staff on every opinion and approval record
                // written below.
                RTPASSPORTINFO Employeeinfo = new RTPASSPORTINFO(transaction);
                Employeeinfo.AddSearchParameter(TableSchema_RTPASSPORTINFO.MEMBERSHIP_ID, strMemberShipId);
                Employeeinfo.AddSearchParameter(TableSchema_RTPASSPORTINFO.PROVINCE_CODE, strProvinceCode);

                // Shared by the branches below. actDef is loaded from NextACTDEF_IDS, and its type
                // later decides between fork transfer, normal transfer and process end. user is
                // reset before each reuse.
                ActDef actDef = new ActDef(transaction);
                User user = new User(transaction);
                // Any other business type matches no case, so the method returns an empty JSON
                // object.
                switch (nBusinessType)
                {
                    case 1000:
                    case 2000:
                    case 4000:
                    case 5000:
                    case 6000:
                        {
                            HIGHWAYPROINST highwayprios = new HIGHWAYPROINST(transaction);
                            // Loads the highway process instance from the encrypted form of
                            // PROINST_ID. Its __ProInst gives the workflow instance and the
                            // current activity used throughout.
                            highwayprios.HIGHWAYPROINST_ID_Encrypt = strProInstId.ToEncrypt();
                            // Both the instance and the employee must be found; otherwise nothing
                            // is written and the result stays empty.
                            if (highwayprios.Select() && Employeeinfo.Search())
                            {
                                ProInst proInst = new ProInst(transaction);
                                int? proInstId = highwayprios.Proinst_ID;
                                var approved = new APPROVED(transaction);
                                var isSign = false;
                                ActEntDef actEntDef = new ActEntDef(transaction);
                                // isSign becomes true only when the current step's entity
                                // definition has a component of type 1 or 5 whose URL points to
                                // the approval form. Only then are the opinion and approval
                                // records written in the approve/transfer path.
                                actEntDef.AddSearchParameter(TableSchema_ActEntDef.ACTDEF_ID, highwayprios.__ProInst.NowActInst.ActDef_ID);
                                if (actEntDef.Search())
                                {
                                    string sql = string.Format(@"SELECT COMPONENT_NAME FROM WORKFLOW_SUPPORT.T_COMPONENT A 
                                    WHERE COMPONENT_URL LIKE '%Compents/ApprovalForms/Approved%' AND 
                                        EXISTS (SELECT 1 FROM WORKFLOW_SUPPORT.T_ACTCOMDEF B WHERE A.COMPONENT_ID = B.COMPONENT_ID AND 
                                            B.COMPONENT_TYPE IN (1,5) AND B.ACTENTDEF_ID = {0})", actEntDef.ActEntDef_ID);
                                    if (new Component(transaction).ExecuteDataTable(sql, null, 0, 0).Rows.Count > 0)
                                    {
                                        isSign = true;
                                    }
                                }
                                // PROINST_NEXTID picks the action: 1000 and 2000 approve and
                                // transfer, 3000 rolls back, 4000 hands over, and any other value
                                // does nothing.
                                switch (strNextProinstId)
                                {
                                    //审核、转出
                                    case "1000":
                                    // The break statements inside this block leave the action
                                    // switch, and then the outer break ends the business-type
                                    // switch, so control goes straight to the return.
                                    case "2000":
                                        {
                                            if (!string.IsNullOrEmpty(strNextActDefId))
                                            {
                                                actDef.ActDef_ID_Encrypt = strNextActDefId.ToEncrypt();
                                                // Stale-page guard. When the next step exists and
                                                // the client's NOWACTINST_IDS no longer matches the
                                                // instance's current activity, the request is
                                                // refused with 201 and nothing is written. The guard
                                                // is only reached when a next step ID was sent.
                                                if (actDef.Select() && highwayprios.__ProInst.NowActInst.NowActInst_ID_Encrypt != strNowActInstId.ToEncrypt())
                                                {
                                                    json["ResultCode"] = "201";
                                                    json["ResultDesc"] = "当前环节已变更，请刷新重试！";
                                                    break;
                                                }
                                            }
                                            // An approval text is written only when an opinion was
                                            // entered and the current step carries the approval
                                            // form.
                                            if (!string.IsNullOrEmpty(strApprovedInfo) && isSign)
                                            {
                                                // A configured APPROVED_TYPE for the current step in
                                                // V_ACTDEF takes precedence over the requested
                                                // action code when the record type is set below.
                                                DataTable dropActFromActDef = new ActDef(transaction).ExecuteDataTable("SELECT * FROM V_ACTDEF WHERE ACTDEF_ID = " + highwayprios.__ProInst.NowActInst.ActDef_ID + " AND COMPONENT_TYPE = 1 AND APPROVED_TYPE IS NOT NULL");
                                                approved.AddSearchParameter(TableSchema_APPROVED.HIGHWAYPROINST_ID, highwayprios.HIGHWAYPROINST_ID);
                                                approved.AddSearchParameter(TableSchema_APPROVED.ACTDEF_ID, highwayprios.__ProInst.NowActInst.ActDef_ID);

                                                JOINTLYSIGN joint = new JOINTLYSIGN(transaction);
                                                // When the current step's co-sign row lists more
                                                // than one user, for example USER_IDS "12,15", the
                                                // search also matches on the staff name. Each
                                                // co-signer then keeps their own APPROVED row
                                                // instead of overwriting one shared row for the
                                                // instance and step.
                                                List<JOINTLYSIGN> jointlysigns = joint.FillCollection("WHERE HIGHWAYPROINST_ID = " + highwayprios.HIGHWAYPROINST_ID + " AND ACTDEF_ID = " + highwayprios.__ProInst.NowActInst.ActDef_ID, null);
                                                if (jointlysigns.Count > 0 && !string.IsNullOrEmpty(jointlysigns[0].USER_IDS) && jointlysigns[0].USER_IDS.Split(',').Length > 1)
                                                {
                                                    approved.AddSearchParameter(TableSchema_APPROVED.APPROVED_STAFF, Employeeinfo.USER_NAME);
                                                }

                                                ACTINSTOPINION actinstopinion = new ACTINSTOPINION(transaction);
                                                actinstopinion.HIGHWAYPROINST_ID = highwayprios.HIGHWAYPROINST_ID;
                                                actinstopinion.ACTINST_ID = (int?)highwayprios.__ProInst.NowActInst.ActInst_ID;
                                                actinstopinion.DEPARTMENT_NAME = highwayprios.__ProInst.NowActInst.ActInst_Name;
                                                // For example, a V_ACTDEF row with APPROVED_TYPE "1"
                                                // gives type 1. With no row, or an empty value, the
                                                // action code "2000" is parsed and gives type 2000.
                                                actinstopinion.APPROVED_TYPE = Convert.ToInt16(dropActFromActDef.Rows.Count > 0 && dropActFromActDef.Rows[0]["APPROVED_TYPE"].ToString() != "" ? dropActFromActDef.Rows[0]["APPROVED_TYPE"].ToString() : strNextProinstId);
                                                if (Employeeinfo.USER_ID != null)
                                                {
                                                    actinstopinion.STAFF_ID = (int)Employeeinfo.USER_ID;
                                                    actinstopinion.STAFF_NAME = Employeeinfo.USER_NAME;
                                                    actinstopinion.APPROVED_STAFF = Employeeinfo.USER_NAME;
                                                }
                                                // Runs even when the employee has no USER_ID. In
                                                // that case the name is only the bracketed platform
                                                // text, because null concatenates as empty.
                                                actinstopinion.STAFF_NAME = actinstopinion.STAFF_NAME + "【" + sourcePlatform + "】";
                                                actinstopinion.APPROVED_INFO = strApprovedInfo;
                                                actinstopinion.APPROVED_DATE = DateTime.Now;
                                                actinstopinion.APPROVED_MARK = (int?)Yes.Y;
                                                actinstopinion.APPROVED_NAME = string.IsNullOrEmpty(strApprovedName) ? "审核" : strApprovedName;
                                                actinstopinion.APPROVED_DESC = "审批业务【" + highwayprios.__ProInst.ProInst_Name + "】";
                                                // One opinion row is inserted on every submission.
                                                // The APPROVED row below is instead updated in place
                                                // if one matches.
                                                actinstopinion.Insert();

                                                // 更新APPROVED表  
                                                if (approved.Search())
                                                {
                                                    approved.Approved_Type = Convert.ToInt16(dropActFromActDef.Rows.Count > 0 && dropActFromActDef.Rows[0]["APPROVED_TYPE"].ToString() != "" ? dropActFromActDef.Rows[0]["APPROVED_TYPE"].ToString() : strNextProinstId);
                                                    approved.Approved_Info = strApprovedInfo;
                                                    approved.APPROVED_STAFFID = Employeeinfo.USER_ID;
                                                    approved.Approved_Staff = Employeeinfo.USER_NAME;
                                                    approved.Approved_Date = DateTime.Now;
                                                    approved.Approved_Mark = (short?)Yes.Y;
                                                    approved.Approved_Name = string.IsNullOrEmpty(strApprovedName) ? "审核" : strApprovedName;
                                                    approved.ACTINST_ID = (int?)highwayprios.__ProInst.NowActInst.ActInst_ID;
                                                    // Hours between the current activity's start and
                                                    // now, passed through the Round helper. The ?.
                                                    // leaves it null when the start date is null. For
                                                    // example, a step started two and a half hours ago
                                                    // gives 2.5 before rounding.
                                                    approved.TIME_EFFICIENCY = (DateTime.Now - highwayprios.__ProInst.NowActInst.ActInst_StartDate)?.TotalHours.Round();

                                                    approved.APPROVED_DESC = sourcePlatform;
                                                    approved.Update();
                                                }
                                                else
                                                {
                                                    // Clears the search parameters and any loaded values
                                                    // so the insert starts from an empty record. Unlike
                                                    // the update path, this path also sets ACTDEF_ID.
                                                    approved.ResetProperty();
                                                    approved.HIGHWAYPROINST_ID = highwayprios.HIGHWAYPROINST_ID;
                                                    approved.Approved_Type = Convert.ToInt16(dropActFromActDef.Rows.Count > 0 && dropActFromActDef.Rows[0]["APPROVED_TYPE"].ToString() != "" ? dropActFromActDef.Rows[0]["APPROVED_TYPE"].ToString() : strNextProinstId);
                                                    approved.Approved_Info = strApprovedInfo;
                                                    approved.APPROVED_STAFFID = Employeeinfo.USER_ID;
                                                    approved.Approved_Staff = Employeeinfo.USER_NAME;
                                                    approved.Approved_Date = DateTime.Now;
                                                    approved.Approved_Mark = (short?)Yes.Y;
                                                    approved.Approved_Name = string.IsNullOrEmpty(strApprovedName) ? "审核" : strApprovedName;
                                                    approved.ACTDEF_ID = highwayprios.__ProInst.NowActInst.ActDef_ID;
                                                    approved.ACTINST_ID = (int?)highwayprios.__ProInst.NowActInst.ActInst_ID;
                                                    approved.TIME_EFFICIENCY = (DateTime.Now - highwayprios.__ProInst.NowActInst.ActInst_StartDate)?.TotalHours.Round();

                                                    approved.APPROVED_DESC = sourcePlatform;
                                                    approved.Insert();
                                                }
                                            }
                                            // With no next step, the request only saves the
                                            // opinion: it commits and reports 100 without moving
                                            // the workflow.
                                            if (string.IsNullOrEmpty(strNextActDefId))
                                            {
                                                transaction.Commit();
                                                json["ResultCode"] = "100";
                                                json["ResultDesc"] = "保存成功！";
                                                break;
                                            }
                                            //当前环节为会签环节的处理

                                            if (IsSignCom(transaction, Convert.ToInt32(strNextActDefId)))
                                            {
                                                // A co-signing next step needs its signers chosen
                                                // first. The method returns 201 at once, without
                                                // transferring.
                                                if (string.IsNullOrEmpty(signUserIds))
                                                {
                                                    json["ResultCode"] = "201";
                                                    json["ResultDesc"] = "请先选择会签人！";
                                                    return json.ToString();
                                                }
                                                // Co-signers are stored for the next step only when
                                                // a tender exists for this instance. Without a
                                                // tender nothing is saved and NextSTAFF_ID stays as
                                                // sent.
                                                var tender = new TENDER(transaction);
                                                tender.AddSearchParameter(TableSchema_TENDER.HIGHWAYPROINST_ID, strProInstId);
                                                if (tender.Search())
                                                {
                                                    var jointlysign = new JOINTLYSIGN(transaction);
                                                    jointlysign.AddSearchParameter(TableSchema_JOINTLYSIGN.HIGHWAYPROINST_ID, strProInstId);
                                                    jointlysign.AddSearchParameter(TableSchema_JOINTLYSIGN.TENDER_ID, tender.TENDER_ID);
                                                    // At most one co-sign row exists per instance,
                                                    // tender and next step. A repeat submission
                                                    // overwrites its signers rather than adding a second
                                                    // row.
                                                    jointlysign.AddSearchParameter(TableSchema_JOINTLYSIGN.ACTDEF_ID, strNextActDefId);
                                                    if (jointlysign.Search())
                                                    {
                                                        jointlysign.USER_IDS = signUserIds;
                                                        jointlysign.USER_NAMES = signUserNames;
                                                        jointlysign.JOINTLYSIGN_DESC = signDesc;
                                                        jointlysign.Update();
                                                    }
                                                    else
                                                    {
                                                        jointlysign.ResetProperty();
                                                        jointlysign.HIGHWAYPROINST_ID = strProInstId.TryParseToInt();
                                                        jointlysign.TENDER_ID = tender.TENDER_ID;
                                                        jointlysign.ACTDEF_ID = strNextActDefId.TryParseToInt();
                                                        jointlysign.USER_IDS = signUserIds;
                                                        jointlysign.USER_NAMES = signUserNames;
                                                        jointlysign.JOINTLYSIGN_DESC = signDesc;
                                                        jointlysign.Insert();
                                                    }
                                                    // Writes "nextStepId,userIds" into the instance
                                                    // description; for example step 57 with signers
                                                    // "12,15" gives "57,12,15".
                                                    highwayprios.HIGHWAYPROINST_DESC = jointlysign.ACTDEF_ID + "," + jointlysign.USER_IDS;
                                                    highwayprios.Update();
                                                    // The transfer below is then addressed to every
                                                    // co-signer instead of the single staff ID from the
                                                    // request.
                                                    strNextStaffId = signUserIds;

                                                }
                                            }
                                            else
                                            {
                                                // This branch handles a current step that is itself
                                                // being co-signed, shown by an existing co-sign row
                                                // for the instance and current step.
                                                JOINTLYSIGN jointlySignTemp = new JOINTLYSIGN(transaction);
                                                if (jointlySignTemp.GetCount("WHERE HIGHWAYPROINST_ID = " + highwayprios.HIGHWAYPROINST_ID + " AND ACTDEF_ID = " + highwayprios.__ProInst.NowActInst.ActDef_ID, null) > 0)
                                                {
                                                    JOINTLYSIGN jointlysign = new JOINTLYSIGN(transaction);
                                                    jointlysign.AddSearchParameter(TableSchema_JOINTLYSIGN.HIGHWAYPROINST_ID, highwayprios.HIGHWAYPROINST_ID);
                                                    jointlysign.AddSearchParameter(TableSchema_JOINTLYSIGN.ActDef_ID, highwayprios.__ProInst.NowActInst.ActDef_ID);
                                                    if (jointlysign.Search())
                                                    {
                                                        try
                                                        {
                                                            // APPROVED_IDS collects the APPROVED_ID of each
                                                            // co-signer's approval record. The ID is appended
                                                            // only when it is not already in the list, so a
                                                            // co-signer who resubmits is not counted twice.
                                                            // Errors here are only logged, and the counting
                                                            // still goes on.
                                                            string approvedIds = jointlysign.APPROVED_IDS;
                                                            //会签反复提交修改正常
                                                            if (!(!string.IsNullOrEmpty(approvedIds) && approvedIds.Contains(approved.APPROVED_ID.ToString())))
                                                            {
                                                                jointlysign.APPROVED_IDS = (string.IsNullOrEmpty(approvedIds) ? "" : approvedIds + ",") + approved.APPROVED_ID;
                                                                jointlysign.Update();
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            ex = ex ?? ex.InnerException;
                                                            LogUtil.WriteLog("ex=" + ex.ToString());
                                                        }
                                                        //会签动作未完全完成 前端已限制
                                                        if (string.IsNullOrEmpty(jointlysign.APPROVED_IDS) || jointlysign.USER_IDS.Split(',').Length != jointlysign.APPROVED_IDS.Split(',').Length)
                                                        {
                                                            json["ResultCode"] = "100";
                                                            json["ResultDesc"] = "待完成所有会签人员的审核后，将会转出业务。";
                                                            transaction.Commit();
                                                            break;
                                                        }
                                                        //转出人或转出环节缺失
                                                        if (string.IsNullOrEmpty(strNextStaffId) || string.IsNullOrEmpty(strNextActDefId))
                                                        {
                                                            json["ResultCode"] = "110";
                                                            json["ResultDesc"] = "当前所有人员已完成会签,请输入正确转出人员、转出环节！";
                                                            transaction.Commit();
                                                            break;
                                                        }

                                                    }
                                                }
                                            }

                                            // Reloads the workflow instance by its numeric ID into
                                            // a fresh object, which the transfer, storage and end
                                            // handling below all act on.
                                            proInst.ResetProperty();
                                            proInst.ProInst_ID = proInstId;
                                            if (proInst.Select())
                                            {
                                                // Removes the 【退】 marker from the in-memory instance
                                                // name; the marker is left unchanged when the name
                                                // is null or empty.
                                                proInst.ProInst_Name = string.IsNullOrEmpty(proInst.ProInst_Name) ? proInst.ProInst_Name : proInst.ProInst_Name.Replace("【退】", "");

                                                // The step's extension may veto the transfer. A
                                                // false result throws, and the outer catch rolls
                                                // back everything written so far, including the
                                                // opinion records.
                                                actinstExt = InstanceHelper.GetActInstDataAction(proInst.NowActInst);
                                                if (actinstExt != null && !actinstExt.Transferring(proInst))
                                                {
                                                    throw new Exception(!string.IsNullOrEmpty(actinstExt.ErrorString) ? actinstExt.ErrorString : "转出失败，转出前检查发生了未知错误！");
                                                }
                                                // Steps set to put data into storage do so before
                                                // the transfer. The instance is then flagged with
                                                // Data_PutInStorage = 1, so the end-of-process check
                                                // below does not store the data again.
                                                if (proInst.NowActInst.ActDef.Data_PutInStorage == 1)
                                                {
                                                    LogUtil.WriteLog("Data_PutInStorage:" + proInst.NowActInst.ActDef.Data_PutInStorage);
                                                    proinstaceExt = InstanceHelper.GetProInstDataAction(proInst.NowActInst);
                                                    if (!proinstaceExt.PutInStorage(proInst))
                                                    {
                                                        throw new Exception("流程的扩展对象执行数据入库失败！");
                                                    }
                                                    proInst.Data_PutInStorage = 1;
                                                    proInst.Update();
                                                }

                                                // On a fork, each comma-separated next step is
                                                // transferred separately with no staff. For example,
                                                // "57,58" creates two transfers.
                                                if (actDef.ActDef_Type == ActDefType.Fork)
                                                {
                                                    foreach (string nextActDefId in strNextActDefId.Split(','))
                                                    {
                                                        proInst.NowActInst.Transfer(nextActDefId.ToEncrypt(), string.Empty, string.Empty, actDef.ActDef_Type.Value);
                                                    }
                                                }
                                                else
                                                {
                                                    string strUserTypeId = "";
                                                    string strNextStaffName = "";
                                                    if (!string.IsNullOrEmpty(strNextStaffId))
                                                    {
                                                        // Builds the display text for the receivers as
                                                        // comma-joined "name【user type】" entries, for
                                                        // example "name1【type1】,name2【type2】" for two staff
                                                        // IDs.
                                                        foreach (string nextstaffid in strNextStaffId.Split(","))
                                                        {
                                                            user.ResetProperty();
                                                            user.User_ID_Encrypt = nextstaffid.ToEncrypt();
                                                            if (user.Select())
                                                            {
                                                                strNextStaffName = user.User_Name;
                                                                UserType userType = new UserType(transaction);
                                                                userType.UserType_ID = user.UserType_ID;
                                                                if (userType.Select())
                                                                {
                                                                    strNextStaffName += "【" + userType.UserType_Name + "】";
                                                                }
                                                            }
                                                            strUserTypeId = strUserTypeId + (string.IsNullOrEmpty(strUserTypeId) ? "" : ",") + strNextStaffName;
                                                        }
                                                    }
                                                    // The staff IDs are passed in their original
                                                    // comma-separated form, together with the display
                                                    // text built above.
                                                    proInst.NowActInst.Transfer(strNextActDefId.ToEncrypt(), strNextStaffId.ToEncrypt(), strUserTypeId, actDef.ActDef_Type.Value);
                                                }

                                                // The after-transfer hook may also fail the request.
                                                // It throws in the same way and triggers the outer
                                                // rollback.
                                                if (actinstExt != null && !actinstExt.Transfered(proInst))
                                                {
                                                    throw new Exception(!string.IsNullOrEmpty(actinstExt.ErrorString) ? actinstExt.ErrorString : "转出失败，转出后数据处理逻辑发生了未知错误！");
                                                }
                                                //办结清理
                                                if (proInst.ProInst_State == ProInstState.End)
                                                {
                                                    if (proInst.Data_PutInStorage == null || proInst.Data_PutInStorage != 1)
                                                    {
                                                        proinstaceExt = InstanceHelper.GetProInstDataAction(proInst.NowActInst);
                                                        if (!proinstaceExt.PutInStorage(proInst))
                                                        {
                                                            throw new Exception("流程的扩展对象执行数据入库失败！");
                                                        }
                                                    }
                                                    if (proinstaceExt == null)
                                                    {
                                                        proinstaceExt = InstanceHelper.GetProInstDataAction(proInst.NowActInst);
                                                    }

                                                    bool flag = proinstaceExt.EndProcess(proInst);
                                                    LogUtil.WriteLog("EndProcess:" + flag.ToString());
                                                    if (!flag)
                                                    {
                                                        throw new Exception("流程的扩展对象执行办结清理失败！");
                                                    }
                                                }
                                                // Runs after the transfer and any end handling have
                                                // finished.
                                                proInst.NowActInst.Delete();
                                            }

                                            // A next step of type 5010 closes the business. The
                                            // highway instance is marked 9000 with an end date,
                                            // and the closing routine matching its operation type
                                            // is then run.
                                            if (actDef.ActDef_Type.ToInt32() == 5010)
                                            {
                                                highwayprios.HIGHWAYPROINST_NEXTID = 9000;
                                                highwayprios.HIGHWAYPROINST_ENDDATE = DateTime.Now;
                                                highwayprios.Update();

                                                // Falls back to WholeServerpart_ID when the instance
                                                // has no department.
                                                string deptId = highwayprios.Dept_ID == null ? WholeServerpart_ID : highwayprios.Dept_ID.ToString();
                                                int? operationType = highwayprios.__ProInst.Operation_Type_BaseValue;
                                                // For operation types 100100, 100200 and 100201,
                                                // EndProinst runs only when the instance is not yet
                                                // in HIGHWAY_STORAGE.T_HIGHWAYPROINST and its data
                                                // has not been stored; otherwise EndApproveProcess
                                                // runs. Every other type always runs EndProinst.
                                                if (operationType == 100100 || operationType == 100200 || operationType == 100201)
                                                {
                                                    if (highwayprios.ExecuteDataTable("SELECT 1 FROM HIGHWAY_STORAGE.T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = " + highwayprios.HIGHWAYPROINST_ID, null, 0, 0).Rows.Count == 0 &&
                                                        proInst.Data_PutInStorage != 1)
                                                    {
                                                        bool endFlag = EndProinst(highwayprios.HIGHWAYPROINST_ID.Value, highwayprios.__ProInst.Operation_Type_BaseValue.ToString(), deptId, transaction);
                                                        LogUtil.WriteLog("Flag:" + endFlag.ToString());
                                                    }
                                                    else if (!EndApproveProcess(highwayprios.HIGHWAYPROINST_ID.Value, transaction))
                                                    {
                                                        transaction.Rollback();
                                                    }
                                                }
                                                else
                                                {
                                                    EndProinst(highwayprios.HIGHWAYPROINST_ID.Value, highwayprios.__ProInst.Operation_Type_BaseValue.ToString(), deptId, transaction);
                                                }
                                                transaction.Commit();

                                                // Reads, for the commodities recorded as modified by
                                                // this process, the latest operate date per
                                                // province, business type and service area code. It
                                                // runs after the commit, and its result is not kept.
                                                highwayprios.ExecuteDataTable(string.Format(@"SELECT 
                                                A.PROVINCE_CODE,A.BUSINESSTYPE,C.SERVERPART_CODE,MAX(A.OPERATE_DATE) AS OPERATE_DATE 
                                            FROM 
                                                HIGHWAY_STORAGE.T_COMMODITY A,
                                                HIGHWAY_STORAGE.T_MODIFYFROMSTORAGE B,
                                                HIGHWAY_STORAGE.T_SERVERPART C,
                                                HIGHWAY_STORAGE.T_HIGHWAYPROINST D 
                                            WHERE 
                                                A.SERVERPART_ID = C.SERVERPART_ID AND TO_CHAR(A.COMMODITY_ID) = B.FIELD_VALUE AND 
                                                B.TABLE_NAME = 'T_COMMODITY' AND B.FIELD_NAME = 'COMMODITY_ID' AND 
                                                B.HIGHWAYPROINST_ID = D.HIGHWAYPROINST_ID AND D.PROINST_ID = {0} 
                                            GROUP BY 
                                                A.PROVINCE_CODE,A.BUSINESSTYPE,C.SERVERPART_CODE", proInstId), null, 0, 0);
                                                json["ResultCode"] = "100";
                                                json["ResultDesc"] = "办结成功！";
                                            }
                                            else
                                            {
                                                // The 5010 case is handled above, so here this
                                                // always sets 2000.
                                                highwayprios.HIGHWAYPROINST_NEXTID = actDef.ActDef_Type.ToInt32() == 5010 ? 9000 : 2000;
                                                highwayprios.Update();
                                                transaction.Commit();
                                                try
                                                {
                                                    // The finance message, with action code 0, is pushed
                                                    // only after the commit. A push failure is only
                                                    // logged, so the transfer still stands.
                                                    highwayprios.PushFinanceMessage(Convert.ToInt32(strProInstId), strProvinceCode, 0, 1);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ex = ex ?? ex.InnerException;
                                                    LogUtil.WriteLog(ex.Message);
                                                }
                                                json["ResultCode"] = "100";
                                                json["ResultDesc"] = "转出成功！";
                                            }
                                            transaction.Commit();
                                        }
                                        break;
                                    //回退
                                    case "3000":
                                        {
                                            // Rollback branch. The activity instance is looked up
                                            // from the ID sent in NextACTDEF_IDS; if none exists
                                            // the case ends with an empty result.
                                            string proInstName = "";
                                            ActInst actInst = new ActInst(transaction);
                                            actInst.ActInst_ID_Encrypt = strNextActDefId.ToEncrypt();
                                            if (!actInst.Select())
                                            {
                                                break;
                                            }
                                            // The same stale-page guard as for transfers. Here it
                                            // commits before answering 201.
                                            if (highwayprios.__ProInst.NowActInst.NowActInst_ID_Encrypt != strNowActInstId.ToEncrypt())
                                            {
                                                transaction.Commit();
                                                json["ResultCode"] = "201";
                                                json["ResultDesc"] = "当前环节已变更，请刷新重试！";
                                                break;
                                            }
                                            // The receiving step is the first step of the process,
                                            // so it cannot be rolled back.
                                            if (highwayprios.__ProInst.NowActInst.ActDef.ActDef_Type == ActDefType.ReceiveInstance)
                                            {
                                                transaction.Commit();
                                                json["ResultCode"] = "201";
                                                json["ResultDesc"] = "当前环节为受理环节，无法进行驳回！";
                                                return json.ToString();
                                            }
                                            // Records the rollback as an opinion with type 9999,
                                            // and names the receiving user in the description when
                                            // NextSTAFF_ID resolves to one. Exceptions in this
                                            // block are swallowed, so the finance message and the
                                            // success result below still follow.
                                            try
                                            {
                                                ACTINSTOPINION actinstopinion = new ACTINSTOPINION(transaction);
                                                actinstopinion.HIGHWAYPROINST_ID = highwayprios.HIGHWAYPROINST_ID;
                                                actinstopinion.ACTINST_ID = (int?)highwayprios.__ProInst.NowActInst.ActInst_ID;
                                                actinstopinion.DEPARTMENT_NAME = highwayprios.__ProInst.NowActInst.ActInst_Name;
                                                actinstopinion.APPROVED_TYPE = 9999;
                                                if (Employeeinfo.USER_ID != null)
                                                {
                                                    actinstopinion.STAFF_ID = (int)Employeeinfo.USER_ID;
                                                    actinstopinion.STAFF_NAME = Employeeinfo.USER_NAME;
                                                    actinstopinion.APPROVED_STAFF = Employeeinfo.USER_NAME;
                                                }
                                                actinstopinion.STAFF_NAME = actinstopinion.STAFF_NAME + "【" + sourcePlatform + "】";
                                                actinstopinion.APPROVED_INFO = strApprovedInfo;
                                                actinstopinion.APPROVED_DATE = DateTime.Now;
                                                actinstopinion.APPROVED_MARK = (int?)Yes.Y;
                                                actinstopinion.APPROVED_NAME = string.IsNullOrEmpty(strApprovedName) ? "回退" : strApprovedName;
                                                if (!string.IsNullOrWhiteSpace(strNextStaffId))
                                                {
                                                    user.ResetProperty();
                                                    user.User_ID_Encrypt = strNextStaffId.ToEncrypt();
                                                    if (user.Select())
                                                    {
                                                        actinstopinion.APPROVED_DESC = "回退业务【" + highwayprios.__ProInst.ProInst_Name + "】给" + user.User_Name;
                                                    }
                                                }
                                                actinstopinion.Insert();
                                                transaction.Commit();

                                            }
                                            catch (Exception orgex) {
                                                orgex = orgex ?? orgex.InnerException;
                                            }

                                            try
                                            {
                                                // Pushes the finance message with action code 3000
                                                // for the rollback. Failures are only logged.
                                                highwayprios.PushFinanceMessage(Convert.ToInt32(strProInstId), strProvinceCode, 3000, 1);
                                            }
                                            catch (Exception ex)
                                            {
                                                ex = ex ?? ex.InnerException;
                                                LogUtil.WriteLog(ex.Message);
                                            }
                                            json["ResultCode"] = "100";
                                            // proInstName is never assigned here, so the message
                                            // is always the fixed rollback success text.
                                            json["ResultDesc"] = string.IsNullOrEmpty(proInstName) ? "回退成功！" : proInstName;
                                        }
                                        break;
                                    //移交
                                    case "4000":
                                        // Handover branch. It first applies the same stale-page
                                        // guard as the other actions.
                                        if (highwayprios.__ProInst.NowActInst.NowActInst_ID_Encrypt != strNowActInstId.ToEncrypt())
                                        {
                                            json["ResultCode"] = "201";
                                            json["ResultDesc"] = "当前环节已变更，请刷新重试！";
                                            break;
                                        }
                                        JOINTLYSIGN jointlySignT = new JOINTLYSIGN(transaction);
                                        // A step that has a co-sign row cannot be handed over,
                                        // because the signer list is tied to the current staff.
                                        if (jointlySignT.GetCount("WHERE HIGHWAYPROINST_ID = " + highwayprios.HIGHWAYPROINST_ID + " AND ACTDEF_ID = " + highwayprios.__ProInst.NowActInst.ActDef_ID, null) > 0)
                                        {
                                            json["ResultCode"] = "201";
                                            json["ResultDesc"] = "会签环节不允许移交！";
                                        }
                                        else
                                        {
                                            user.ResetProperty();
                                            // The receiver is taken from NextSTAFF_ID; the
                                            // Handover_UserID parameter is not used in this path.
                                            user.User_ID_Encrypt = strNextStaffId.ToEncrypt();
                                            if (user.Select())
                                            {
                                                ACTINSTOPINION actinstopinion = new ACTINSTOPINION(transaction);
                                                actinstopinion.HIGHWAYPROINST_ID = highwayprios.HIGHWAYPROINST_ID;
                                                actinstopinion.ACTINST_ID = (int?)highwayprios.__ProInst.NowActInst.ActInst_ID;
                                                actinstopinion.DEPARTMENT_NAME = highwayprios.__ProInst.NowActInst.ActInst_Name;
                                                // Handover opinions use type 0. The opinion is
                                                // committed before the finance message with action
                                                // code 2000 is pushed.
                                                actinstopinion.APPROVED_TYPE = 0;
                                                if (Employeeinfo.USER_ID != null)
                                                {
                                                    actinstopinion.STAFF_ID = (int)Employeeinfo.USER_ID;
                                                    actinstopinion.STAFF_NAME = Employeeinfo.USER_NAME;
                                                    actinstopinion.APPROVED_STAFF = Employeeinfo.USER_NAME;
                                                }
                                                actinstopinion.STAFF_NAME = actinstopinion.STAFF_NAME + "【" + sourcePlatform + "】";
                                                actinstopinion.APPROVED_INFO = strApprovedInfo;
                                                actinstopinion.APPROVED_DATE = DateTime.Now;
                                                actinstopinion.APPROVED_MARK = (int?)Yes.Y;
                                                actinstopinion.APPROVED_NAME = string.IsNullOrEmpty(strApprovedName) ? "移交" : strApprovedName;
                                                actinstopinion.APPROVED_DESC = "移交业务【" + highwayprios.__ProInst.ProInst_Name + "】给" + user.User_Name;
                                                actinstopinion.Insert();
                                                transaction.Commit();
                                                try
                                                {
                                                    highwayprios.PushFinanceMessage(Convert.ToInt32(strProInstId), strProvinceCode, 2000, 1);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ex = ex ?? ex.InnerException;
                                                    LogUtil.WriteLog(ex.Message);
                                                }
                                            }
                                            json["ResultCode"] = "100";
                                            json["ResultDesc"] = "移交成功！";
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        break;
                    case 3000:
                    case 7000:
                        // Finance approvals use a separate routine. It receives the handover user
                        // from Handover_UserID and returns its own JSON object, which replaces the
                        // one built here.
                        json = FinanceApproval(transaction, Employeeinfo, strProvinceCode, strProInstId2, strNextProinstId2, strNowActInstId, strNextActDefId, strNextStaffId, strApprovedInfo, strYJNextStaffId, sourcePlatform);
                        break;

                }

            }
            catch (Exception ex)
            {
                // Any exception thrown in the branches above lands here. It is logged together
                // with the captured request parameters to a log named "yyyyMMdd_ProcessApproval",
                // the transaction is rolled back, and code 999 is returned with the exception
                // message.
                ex = ex ?? ex.InnerException;
                LogUtil.WriteLog(ex, strParams, DateTime.Now.ToString("yyyyMMdd") + "_ProcessApproval");
                transaction.Rollback();
                json["ResultCode"] = "999";
                json["ResultDesc"] = "提交失败!" + ex.Message;
            }

            // Serializes whatever result was set. This is "{}" when no branch wrote a ResultCode.
            return json.ToString();
        }
        
    }
}
