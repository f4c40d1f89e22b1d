/*
 * Creates a workflow process instance for a serverpart and user, and for three operate types also
 * records a commodity application, moves the process on to its next activity and notifies people.
 * The workflow definition is looked up in app settings by operate type and province. The steps
 * after instance creation share one transaction. It is committed only after the application,
 * opinion, approval, workflow transfer, approval summary and messages have all been written. The
 * method returns true only when the commodity upload succeeds, and failure text comes back through
 * the ref string.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow.Instance;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using SuperMap.RealEstate.WorkFlow.Support.Business;
using Route = SuperMap.RealEstate.WorkFlow.Support.Business.Route;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds one static entry point that ties user and serverpart lookup, workflow instance
    /// creation and the commodity application records together.
    /// </summary>
    public class ProinstHelper
    {
        /// <summary>
        /// Runs every step on the caller's transaction. Commit is called only on the successful
        /// commodity path; every other return leaves the transaction uncommitted. FailureString is
        /// set here only when the user or serverpart is not found or no definition is configured;
        /// otherwise any failure text comes from the upload call.
        /// </summary>
        public static bool CreateProInst(Transaction transaction, ref string FailureString, string ProinstName, Int32 UserId, Int32 OperateType, int ServerpartId, string ServerpartShopIds, List<SaleCommodityModel> CommodityList, List<RTQCProinstModel> RTQCProinstList)
        {
            // Stays false unless the commodity upload succeeds, so unsupported operate types also
            // return false.
            bool actionResult = false;
            USER user = new USER(transaction);
            SERVERPART SERVERPART = new SERVERPART(transaction);
            user.USER_ID = UserId;
            SERVERPART.SERVERPART_ID = ServerpartId;
            // Both lookups must succeed. If either the user or the serverpart is missing, the same
            // user-not-found message is returned.
            if (user.Select() && SERVERPART.Select())
            {
                //查询区划编码
                string strProvince = "";
                SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum fieldenum = new FieldEnum(transaction);
                fieldenum.FieldEnum_ID = SERVERPART.PROVINCE_CODE;
                // If the province enum is not found, strProvince stays empty and the settings key
                // ends in an underscore, for example "ProDef_100100_".
                if (fieldenum.Select())
                {
                    strProvince = fieldenum.FieldEnum_Value;
                }
                //申报流程默认为商品审批流程
                string strProDef_Id = (System.RealEstate_Extend.ToEncrypt(ConfigurationManager.AppSettings["ProDef_" + OperateType.ToString() + "_" + strProvince]));
                // The key is "ProDef_" + OperateType + "_" + province value. For example,
                // OperateType 100100 and province value P give "ProDef_100100_P", and the setting
                // is passed through ToEncrypt before use. An unset or blank result stops here with
                // the not-configured message.
                if (!string.IsNullOrWhiteSpace(strProDef_Id))
                {
                    // The workflow instance is created before the operate type is checked. For
                    // types other than the three below, the instance exists but nothing else is
                    // written and false is returned.
                    NowActInst nowactinst = InstanceHelper.CreateProInst(transaction, user, strProDef_Id, SERVERPART.SERVERPART_CODE, ProinstName);
                    ProInst ProInst = nowactinst.ProInst;

                    IWorkFlowActInstDataAction workflowactinstdataaction = null;

                    // Only these three operate types get the application record, approval trail
                    // and transfer below.
                    if (OperateType == 100100 || OperateType == 100200 || OperateType == 100201)
                    {
                        SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST HIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction);
                        HIGHWAYPROINST.Proinst_ID = (int)nowactinst.ProInst_ID;
                        HIGHWAYPROINST.Accept_Code = OperateType.ToString();
                        HIGHWAYPROINST.Dept_ID = SERVERPART.SERVERPART_ID;
                        HIGHWAYPROINST.Dept_Name = SERVERPART.SERVERPART_NAME;
                        HIGHWAYPROINST.Staff_Id = user.USER_ID;
                        HIGHWAYPROINST.Staff_Name = user.USER_NAME;
                        HIGHWAYPROINST.HIGHWAYPROINST_CREATEDATE = DateTime.Now;
                        HIGHWAYPROINST.HIGHWAYPROINST_NEXTID = 2000;
                        var shopNames = "";
                        // Keeps only comma-separated entries that parse as integers. For example,
                        // " 12, ab,7 " becomes "12,7", and the result is the only form of the ids
                        // placed in the IN list.
                        var safeShopIds = string.Join(",", (ServerpartShopIds ?? "").Split(',').Select(id => id.Trim()).Where(id => int.TryParse(id, out _)));
                        // GROUP BY gives one row per distinct short name. Rows with an empty name
                        // are skipped, and the rest are joined with commas.
                        foreach (DataRow row in new SERVERPARTSHOP(transaction).ExecuteDataTable(
                            $@"SELECT SHOPSHORTNAME FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID IN ({safeShopIds}) GROUP BY SHOPSHORTNAME").Rows)
                        {
                            if (!string.IsNullOrEmpty(row[0].ToString()))
                            {
                                shopNames += (shopNames == "" ? "" : ",") + row[0].ToString();
                            }
                        }
                        // The description is the shop names followed by the definition name, with
                        // "审批" removed, in 【】 brackets. For example, names "A,B" and definition
                        // "商品审批" give "A,B【商品】".
                        HIGHWAYPROINST.HIGHWAYPROINST_DESC = shopNames + "【" + nowactinst.ProDef_Name.Replace("审批", "") + "】";
                        // Insert must come before the model below reads HIGHWAYPROINST_ID, because
                        // that id is copied into the summary, the upload and every message.
                        HIGHWAYPROINST.Insert();


                        #region   商品审批信息存储
                        BUSINESSAPPROVALModel BUSINESSAPPROVALModel = new BUSINESSAPPROVALModel();

                        BUSINESSAPPROVALModel.BUSINESSPROCESS_ID = HIGHWAYPROINST.HIGHWAYPROINST_ID;
                        BUSINESSAPPROVALModel.OPERATION_TYPE = 6;
                        BUSINESSAPPROVALModel.BUSINESSPROCESS_NAME = HIGHWAYPROINST.HIGHWAYPROINST_DESC;
                        // Combines the operation type and the operate type. For example, 6 and
                        // "100100" give "6-100100", and the message models reuse this code.
                        BUSINESSAPPROVALModel.ACCEPT_CODE = BUSINESSAPPROVALModel.OPERATION_TYPE + "-" + HIGHWAYPROINST.Accept_Code;
                        BUSINESSAPPROVALModel.SERVERPART_ID = HIGHWAYPROINST.Dept_ID;
                        BUSINESSAPPROVALModel.SERVERPART_IDS = HIGHWAYPROINST.Dept_ID.TryParseToString();
                        BUSINESSAPPROVALModel.SERVERPART_NAME = HIGHWAYPROINST.Dept_Name;
                        BUSINESSAPPROVALModel.STAFF_ID = HIGHWAYPROINST.Staff_Id;
                        BUSINESSAPPROVALModel.STAFF_NAME = HIGHWAYPROINST.Staff_Name;
                        BUSINESSAPPROVALModel.BUSINESS_STARTDATE = HIGHWAYPROINST.HIGHWAYPROINST_CREATEDATE.ToString();
                        BUSINESSAPPROVALModel.BUSINESSAPPROVAL_STATE = HIGHWAYPROINST.HIGHWAYPROINST_NEXTID;
                        BUSINESSAPPROVALModel.BUSINESSAPPROVAL_DESC = HIGHWAYPROINST.HIGHWAYPROINST_DESC;
                        #endregion

                        //保存商品申请表
                        actionResult = SaleCommodityHelper.UploadBusinessCommodity(transaction, ref FailureString, user.BUSINESSMAN_ID, (int)HIGHWAYPROINST.HIGHWAYPROINST_ID, ServerpartShopIds, CommodityList,RTQCProinstList);
                        // Everything below runs only when the commodity upload succeeds. On
                        // failure nothing more is written, nothing is committed, and FailureString
                        // holds the upload's own message.
                        if (actionResult)
                        {
                            SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION actinstopinion = new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(transaction);
                            actinstopinion.HIGHWAYPROINST_ID = HIGHWAYPROINST.HIGHWAYPROINST_ID;
                            actinstopinion.ACTINST_ID = (int)nowactinst.ActInst_ID;
                            actinstopinion.DEPARTMENT_NAME = nowactinst.ActInst_Name;
                            actinstopinion.APPROVED_TYPE = 1010;
                            actinstopinion.STAFF_ID = user.USER_ID;
                            actinstopinion.STAFF_NAME = user.USER_NAME;
                            actinstopinion.APPROVED_STAFF = user.USER_NAME;
                            actinstopinion.APPROVED_INFO = "申请" + nowactinst.ProDef_Name;
                            actinstopinion.APPROVED_DATE = DateTime.Now;
                            actinstopinion.APPROVED_MARK = 1000;
                            actinstopinion.APPROVED_NAME = "申请";
                            actinstopinion.APPROVED_DESC = "申请业务：" + HIGHWAYPROINST.HIGHWAYPROINST_DESC;
                            actinstopinion.Insert();

                            SuperMap.RealEstate.HighWay.Running.Business.APPROVED APPROVED = new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction);
                            APPROVED.HIGHWAYPROINST_ID = HIGHWAYPROINST.HIGHWAYPROINST_ID;
                            APPROVED.Approved_Type = 1010;
                            APPROVED.Approved_Info = "申请" + nowactinst.ProDef_Name;
                            APPROVED.APPROVED_STAFFID = user.USER_ID;
                            APPROVED.Approved_Staff = user.USER_NAME;
                            APPROVED.Approved_Date = DateTime.Now;
                            APPROVED.Approved_Mark = 2000;
                            APPROVED.Approved_Name = nowactinst.ActInst_Name;
                            APPROVED.ACTDEF_ID = nowactinst.ActDef_ID;
                            APPROVED.ACTINST_ID = (int)nowactinst.ActInst_ID;
                            // Records how many hours have passed since the current activity
                            // started, rounded to 6 decimals.
                            APPROVED.TIME_EFFICIENCY = (DateTime.Now - nowactinst.ActInst_StartDate).Value.TotalHours.Round(6);
                            APPROVED.Insert();

                            //执行事项完成后事件，
                            workflowactinstdataaction = InstanceHelper.GetActInstDataAction(nowactinst);
                            // Transferring is called before the transfer as a pre-check. A false
                            // result throws, with the action's ErrorString or a fixed fallback
                            // text, so nothing below runs and nothing is committed.
                            if (workflowactinstdataaction != null)
                            {
                                if (!workflowactinstdataaction.Transferring(nowactinst.ProInst))
                                {
                                    throw new Exception(string.IsNullOrEmpty(workflowactinstdataaction.ErrorString)
                                        ? "转出失败，转出前检查发生了未知错误！"
                                        : workflowactinstdataaction.ErrorString);
                                }
                            }

                            //初始化审批流程、审批流程获取USERID、USERNAME
                            int? NextUser_Id = null;
                            String Users_Name = "";
                            // The route for the current definition and activity supplies
                            // NextActDef_ID. That id drives both the reviewer search and the
                            // Transfer call.
                            Route nextRoute = new Route(transaction);
                            nextRoute.AddSearchParameter("PRODEF_ID", nowactinst.ProDef_ID);
                            nextRoute.AddSearchParameter("ACTDEF_ID", nowactinst.ActDef_ID);
                            // If no route is found, NextUser_Id stays null and Users_Name stays
                            // empty. The later transfer then gets no user, and no reviewer message
                            // is sent.
                            if (nextRoute.Search())
                            {
                                USER systemUser = new USER(transaction);
                                // Some serverpart ids map to a fixed passport whose user becomes
                                // the next handler. All other ids look up users by the next
                                // activity's role.
                                switch (ServerpartId)
                                {
                                    case 114:
                                        systemUser.AddSearchParameter("USER_PASSPORT", "system");
                                        if (systemUser.Search())
                                        {
                                            NextUser_Id = systemUser.USER_ID;
                                            Users_Name = systemUser.USER_NAME;
                                        }
                                        break;

                                    case 586:
                                    case 632:
                                        systemUser.AddSearchParameter("USER_PASSPORT", "ahyd_system");
                                        if (systemUser.Search())
                                        {
                                            NextUser_Id = systemUser.USER_ID;
                                            Users_Name = systemUser.USER_NAME;
                                        }
                                        break;

                                    case 580:
                                        systemUser.AddSearchParameter("USER_PASSPORT", "sc_system");
                                        if (systemUser.Search())
                                        {
                                            NextUser_Id = systemUser.USER_ID;
                                            Users_Name = systemUser.USER_NAME;
                                        }
                                        break;

                                    default:
                                        //根据审批人员角色试图获取该角色对应的审批人员姓名
                                        USER newUser = new USER(transaction);
                                        // Selects role users for the next activity whose city
                                        // authority contains the serverpart code. Single quotes in
                                        // the code are doubled before the code is placed in the
                                        // LIKE pattern.
                                        foreach (DataRow userDR in newUser.ExecuteDataTable("SELECT * FROM WORKFLOW_SUPPORT.V_USERROLE WHERE ACTDEF_ID = " + nextRoute.NextActDef_ID +
                                    " AND USER_CITYAUTHORITY LIKE '%" + (SERVERPART.SERVERPART_CODE ?? "").Replace("'", "''") + "%'").Rows)
                                        {
                                            string SystemTypeId = ConfigurationManager.AppSettings["SystemTypeId"];
                                            // The USERTYPE_ID is checked with a string Contains
                                            // against the SystemTypeId list wrapped in commas.
                                            // Rows that match are skipped, and each kept row
                                            // overwrites the previous one, so the last kept row
                                            // becomes the reviewer.
                                            if (!string.IsNullOrWhiteSpace(SystemTypeId) && ("," + SystemTypeId + ",").Contains(userDR["USERTYPE_ID"].ToString()))
                                            {
                                                //客户不需要添加
                                            }
                                            else
                                            {
                                                // The reviewer name is shown as the user name
                                                // followed by the user type name in 【】 brackets.
                                                NextUser_Id = userDR["USER_ID"].TryParseToInt();
                                                Users_Name = userDR["USER_NAME"]?.ToString() + "【" + userDR["USERTYPE_NAME"]?.ToString() + "】";
                                            }
                                        }
                                        break;
                                }
                            }


                            //工作流插入转换信息
                            InstanceHelper.Transfer(ProInst.NowActInst, System.RealEstate_Extend.ToEncrypt(nextRoute.NextActDef_ID), System.RealEstate_Extend.ToEncrypt(NextUser_Id), Users_Name, nextRoute.ActDef.ActDef_Type.Value);


                            //转出相关信息修改
                            if (workflowactinstdataaction != null)
                            {
                                // Transfered runs after InstanceHelper.Transfer has moved the
                                // process to the next activity and handler. A false result throws,
                                // which means the message and summary writes below never happen
                                // and nothing is committed.
                                if (!workflowactinstdataaction.Transfered(nowactinst.ProInst))
                                {
                                    throw new Exception(string.IsNullOrEmpty(workflowactinstdataaction.ErrorString)
                                        ? "转出失败，转出后数据处理逻辑发生了未知错误！"
                                        : workflowactinstdataaction.ErrorString);
                                }
                            }

                            //删除当前执行事项
                            nowactinst.Delete();

                            //通知信息存储
                            #region
                            BUSINESSAPPROVALModel.APPOVED_NAME = Users_Name;
                            // Runs after the current activity is deleted. The summary is saved
                            // with the chosen reviewer name as its approver.
                            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, BUSINESSAPPROVALModel);

                            // One model object is used for both messages. The submitter's
                            // confirmation is synchronised first, then its fields are overwritten
                            // for the reviewer notice.
                            MESSAGEModel MESSAGEModel0 = new MESSAGEModel();
                            {
                                MESSAGEModel0.MESSAGE_TYPE = 1000;
                                MESSAGEModel0.MESSAGE_TITLE = "商品申请提交";
                                MESSAGEModel0.MESSAGE_CONTENT = "您申请的 " + HIGHWAYPROINST.HIGHWAYPROINST_DESC + " 业务已提交成功";
                                MESSAGEModel0.TABLE_ID = HIGHWAYPROINST.HIGHWAYPROINST_ID;
                                MESSAGEModel0.TABLE_NAME = "HIGHWAY_RUNNING.T_HIGHWAYPROINST";
                                MESSAGEModel0.SENDSTAFF_ID = HIGHWAYPROINST.Staff_Id;
                                MESSAGEModel0.SENDSTAFF_NAME = HIGHWAYPROINST.Staff_Name;
                                MESSAGEModel0.SEND_DATE = DateTime.Now.ToString();
                                MESSAGEModel0.RECSTAFF_ID = HIGHWAYPROINST.Staff_Id;
                                MESSAGEModel0.RECSTAFF_NAME = HIGHWAYPROINST.Staff_Name;
                                MESSAGEModel0.MESSAGE_STATE = 1;
                                MESSAGEModel0.OPERATE_DATE = DateTime.Now.ToString();
                                MESSAGEModel0.ACCEPT_CODE = BUSINESSAPPROVALModel.ACCEPT_CODE;
                                MESSAGEModel0.BUSINESSPROCESS_STATE = 1000;

                                // This confirmation goes back to the submitter, who is both sender
                                // and recipient.
                                MESSAGEHelper.SynchroMESSAGE(transaction, MESSAGEModel0);

                                // A reviewer notice is sent only when a next user was found,
                                // either from a fixed passport or from a role row.
                                if (NextUser_Id != null)
                                {
                                    MESSAGEModel0.MESSAGE_TYPE = 2000;
                                    MESSAGEModel0.MESSAGE_TITLE = "业务待审批";
                                    MESSAGEModel0.MESSAGE_CONTENT = HIGHWAYPROINST.Staff_Name + "申请的 " + HIGHWAYPROINST.HIGHWAYPROINST_DESC + " 业务待您审批";
                                    MESSAGEModel0.TABLE_ID = HIGHWAYPROINST.HIGHWAYPROINST_ID;
                                    MESSAGEModel0.TABLE_NAME = "HIGHWAY_RUNNING.T_HIGHWAYPROINST";
                                    MESSAGEModel0.SENDSTAFF_ID = HIGHWAYPROINST.Staff_Id;
                                    MESSAGEModel0.SENDSTAFF_NAME = HIGHWAYPROINST.Staff_Name;
                                    MESSAGEModel0.SEND_DATE = DateTime.Now.ToString();
                                    MESSAGEModel0.RECSTAFF_ID = NextUser_Id;
                                    MESSAGEModel0.RECSTAFF_NAME = Users_Name;
                                    MESSAGEModel0.MESSAGE_STATE = 1;
                                    MESSAGEModel0.OPERATE_DATE = DateTime.Now.ToString();
                                    MESSAGEModel0.ACCEPT_CODE = BUSINESSAPPROVALModel.ACCEPT_CODE;
                                    MESSAGEModel0.BUSINESSPROCESS_STATE = 1000;

                                    MESSAGEHelper.SynchroMESSAGE(transaction, MESSAGEModel0);
                                }
                            };
                            // Commit happens here, after every write on this path. The finance
                            // push runs only if the commit does not throw.
                            try
                            {
                                transaction.Commit();
                                // Pushes for the new record id with the province value found
                                // earlier.
                                HIGHWAYPROINST.PushFinanceMessage((int)HIGHWAYPROINST.HIGHWAYPROINST_ID, strProvince, 0, 1, "", null, null);
                            }
                            catch (Exception e)
                            {
                                e = e ?? e.InnerException ?? e;
                                string LogPath = "";
                                // Errors from the commit or the finance push are written to a log
                                // named by date plus "_CreateProInst". They are not rethrown, so
                                // the method still returns true.
                                HZQR.Common.LogUtil.WriteLog(e, LogPath, DateTime.Now.ToString("yyyyMMdd") + "_CreateProInst");
                            }
                            #endregion
                        }


                    }

                }
                else
                {
                    // Reached when the settings key for this operate type and province is missing
                    // or blank. The instance is not created and the method returns false.
                    FailureString = "未设置商品审批流程，请联系管理员进行处理！";
                }

            }
            else
            {
                // This message is used whether the user or the serverpart failed to load.
                FailureString = "用户信息不存在！";
            }
            // The result is true only when the commodity upload succeeded. That value does not
            // show whether the commit or finance push succeeded.
            return actionResult;
        }
    }
}
