/*
 * Carries out one step on a finance approval case inside a caller-supplied transaction and reports
 * the outcome as a JObject with ResultCode and ResultDesc. The codes are "100" on success, "201"
 * when the case or its current activity no longer matches the request, "999" when an exception was
 * caught and the transaction rolled back, and an empty object on missing ids, records not found or
 * an unknown action code. FinanceApproval loads the finance record, then switches on the requested
 * action code. 3000 sends the case back to an earlier activity instance, 4000 hands it to another
 * user and 9999 deletes it. 2000 falls out of the switch into the approval path, which writes
 * approval records, moves the workflow instance on and updates the finance record. Where a path
 * both commits and pushes a finance message, the commit comes first, and push failures are only
 * logged.
 */
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SuperMap.RealEstate.Enums;
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using ServiceModel = SuperMap.RealEstate.ServiceModel;
using Permission = SuperMap.RealEstate.FrameWork.Permission;
using WorkFlow = SuperMap.RealEstate.WorkFlow;
using FrameWork = SuperMap.RealEstate.FrameWork;
using Finance = SuperMap.RealEstate.Finance;

namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        /// <summary>
        /// Id arguments arrive in plain form and are passed through ToEncrypt before being compared
        /// with, or assigned to, the *_Encrypt properties of the business objects. _NextACTDEF_IDS
        /// is read as an activity definition id, or a comma list of them, when approving, but as an
        /// activity instance id when sending back. The caller owns the transaction: it is committed
        /// after the writes, rolled back when a caught exception or a failed workflow hook stops
        /// the work, and left untouched on several early returns.
        /// </summary>
        public static JObject FinanceApproval(ServiceModel.Transaction transaction, Permission.Business.RTPASSPORTINFO _RTPASSPORTINFO, string provinceCode, string _FINANCEPROINST_ID, string _FINANCEPROINST_NEXTID, string _NOWACTINSTIDS, string _NextACTDEF_IDS, string _NextSTAFF_ID, string _APPROVED_INFO, string _Handover_UserID, string SourcePlatform = "")
        {
            // Stays empty on the early returns; that is how callers see missing ids, records not
            // found or an unknown action code.
            JObject jsonData = new JObject();
            try
            {
                // Extension hooks for the workflow instance and its current activity, fetched from
                // InstanceHelper only on the paths that need them. actInstDataAction can be null
                // and is checked before each hook call; proInstDataAction is fetched again at the
                // close-out step if no earlier step set it.
                WorkFlow.Instance.IWorkFlowProInstDataAction proInstDataAction = null;
                WorkFlow.Instance.IWorkFlowActInstDataAction actInstDataAction = null;

                WorkFlow.Support.Business.ActDef aDef = new WorkFlow.Support.Business.ActDef(transaction);
                FrameWork.Business.User user = new FrameWork.Business.User(transaction);
                Finance.Running.Business.FINANCEPROINST _FINANCEPROINST = new Finance.Running.Business.FINANCEPROINST(transaction);
                // Looks up the finance case by its encrypted id. Nothing below runs unless this
                // record and the passport info search both succeed; otherwise the empty object is
                // returned at the end.
                _FINANCEPROINST.FINANCEPROINST_ID_Encrypt = _FINANCEPROINST_ID.ToEncrypt();
                if (_FINANCEPROINST.Select() && _RTPASSPORTINFO.Search())
                {
                    WorkFlow.Instance.Business.ProInst proInst = new WorkFlow.Instance.Business.ProInst(transaction);
                    FrameWork.Business.User u = new FrameWork.Business.User(transaction);
                    string userStr = "WHERE USER_ID IN (";
                    long nextStaffId;
                    // Loads user rows for the caller and, when _NextSTAFF_ID parses as a long, for
                    // the next staff member too. For example, USER_ID 12 and _NextSTAFF_ID "34"
                    // give "WHERE USER_ID IN (12,34)", while a non-numeric _NextSTAFF_ID gives
                    // "WHERE USER_ID IN (12)". The table is searched later to fill staff ids and
                    // names on review records.
                    DataTable dt = u.FillDataTable(userStr + _RTPASSPORTINFO.USER_ID + (long.TryParse(_NextSTAFF_ID, out nextStaffId) ? "," + nextStaffId : "") + ")");
                    // Action code chosen by the caller. Only "2000" breaks out to the approval
                    // code after the switch; the other known codes finish and return inside their
                    // case, and any other code returns the empty object.
                    switch (_FINANCEPROINST_NEXTID)
                    {
                        case "2000":
                            //审批
                            if (string.IsNullOrEmpty(_FINANCEPROINST_ID))
                            {
                                return jsonData;
                            }
                            // Approval: the target activity definition must exist. If it does not,
                            // the storage copy of the case is checked to tell a concluded case
                            // (found in storage) from a deleted one.
                            aDef.ActDef_ID_Encrypt = _NextACTDEF_IDS.ToEncrypt();
                            if (!aDef.Select())
                            {
                                Finance.Storage.Business.FINANCEPROINST storageProInst = new Finance.Storage.Business.FINANCEPROINST(transaction);
                                storageProInst.FINANCEPROINST_ID_Encrypt = _FINANCEPROINST_ID.ToEncrypt();
                                jsonData["ResultCode"] = "201";
                                jsonData["ResultDesc"] = storageProInst.Select() ? "该业务已审结！" : "该业务已删除！";
                                return jsonData;
                            }
                            // Guards against stale screens: the request names the activity
                            // instance it was opened on, and if the case has moved since, the user
                            // is told to refresh instead of approving a different step.
                            if (_FINANCEPROINST.__ProInst.NowActInst.NowActInst_ID_Encrypt != _NOWACTINSTIDS.ToEncrypt())
                            {
                                jsonData["ResultCode"] = "201";
                                jsonData["ResultDesc"] = "当前环节已变更，请刷新重试！";
                                return jsonData;
                            }
                            break;
                        case "3000":
                            //回退
                            if (string.IsNullOrEmpty(_FINANCEPROINST_ID))
                            {
                                return jsonData;
                            }
                            // Send back: here _NextACTDEF_IDS carries the id of the earlier
                            // activity instance to return to, not a definition id. When that
                            // instance is missing, the reply again separates concluded from
                            // deleted cases through the storage record.
                            WorkFlow.Instance.Business.ActInst aInst = new WorkFlow.Instance.Business.ActInst(transaction);
                            aInst.ActInst_ID_Encrypt = _NextACTDEF_IDS.ToEncrypt();
                            if (!aInst.Select())
                            {
                                Finance.Storage.Business.FINANCEPROINST storageProInst = new Finance.Storage.Business.FINANCEPROINST(transaction);
                                storageProInst.FINANCEPROINST_ID_Encrypt = _FINANCEPROINST_ID.ToEncrypt();
                                jsonData["ResultCode"] = "201";
                                jsonData["ResultDesc"] = storageProInst.Select() ? "该业务已审结！" : "该业务已删除！";
                                return jsonData;
                            }
                            if (_FINANCEPROINST.ProInst.NowActInst.NowActInst_ID_Encrypt != _NOWACTINSTIDS.ToEncrypt())
                            {
                                jsonData["ResultCode"] = "201";
                                jsonData["ResultDesc"] = "当前环节已变更，请刷新重试！";
                                return jsonData;
                            }
                            // A case whose current activity is of the 受理 type cannot be sent back;
                            // the transaction is committed and a 201 reply is returned.
                            if (_FINANCEPROINST.__ProInst.NowActInst.ActDef.ActDef_Type == ActDefType.受理)
                            {
                                transaction.Commit();
                                jsonData["ResultCode"] = "201";
                                jsonData["ResultDesc"] = "当前环节为受理环节，无法进行驳回！";
                                return jsonData;
                            }

                            //添加回退记录
                            Finance.Running.Business.APPLYAPPROVE backApprove = new Finance.Running.Business.APPLYAPPROVE(transaction);
                            // Log record of the send-back. APPROVE_STATE 3000 matches the action
                            // code, and the source platform is appended to the staff name in 【】
                            // brackets.
                            backApprove.FINANCEPROINST_ID = _FINANCEPROINST.FINANCEPROINST_ID;
                            backApprove.ACTINST_NAME = _FINANCEPROINST.ProInst.NowActInst.ActInst_Name;
                            backApprove.APPROVE_TYPE = (int)_FINANCEPROINST.ProInst.NowActInst.ActInst_ID.Value;
                            backApprove.STAFF_ID = _RTPASSPORTINFO.USER_ID;
                            backApprove.STAFF_NAME = _RTPASSPORTINFO.USER_NAME;
                            backApprove.STAFF_NAME += "【" + SourcePlatform + "】";
                            backApprove.APPROVE_INFO = _APPROVED_INFO;
                            backApprove.APPROVE_DATE = DateTime.Now;
                            backApprove.APPROVE_STATE = 3000;
                            // With an explicit target user, the case is reassigned to that user
                            // and its next-action code is reset to 1000. If that user cannot be
                            // found, the finance record is left unchanged, but the log record is
                            // still inserted below.
                            if (!string.IsNullOrWhiteSpace(_NextSTAFF_ID))
                            {
                                user.ResetProperty();
                                user.User_ID_Encrypt = _NextSTAFF_ID.ToEncrypt();
                                if (user.Select())
                                {
                                    backApprove.APPROVE_DESC = _RTPASSPORTINFO.USER_NAME + "于" + DateTime.Now.ToString() + "将业务回退给" + user.User_Name;
                                    _FINANCEPROINST.FINANCEPROINST_NEXTID = 1000;
                                    _FINANCEPROINST.NOWSTAFF_ID = user.User_ID;
                                    _FINANCEPROINST.NOWSTAFF_NAME = user.User_Name;
                                    _FINANCEPROINST.NOWACTDEF_IDS = aInst.ActDef_ID.ToString();
                                    _FINANCEPROINST.Update();
                                }
                            }
                            else
                            {
                                // Without a target user, the case goes back to whoever handled the
                                // earlier activity instance.
                                backApprove.APPROVE_DESC = "回退业务【" + _FINANCEPROINST.__ProInst.ProInst_Name + "】给" + aInst.User_Name;
                                // ACCEPT_NAME gets a single 【退】 mark. An empty name becomes "【退】",
                                // "X" becomes "X【退】", and "X【退】" stays as it is. The approval path
                                // strips the mark again.
                                _FINANCEPROINST.ACCEPT_NAME = string.IsNullOrEmpty(_FINANCEPROINST.ACCEPT_NAME) ? "【退】" : _FINANCEPROINST.ACCEPT_NAME.Contains("【退】") ? _FINANCEPROINST.ACCEPT_NAME : _FINANCEPROINST.ACCEPT_NAME + "【退】";
                                // The next-action code returns to 1000 only when the earlier
                                // activity is of the 受理 type.
                                if (aInst.ActDef_Type.ToInt32() == (int)ActDefType.受理)
                                {
                                    _FINANCEPROINST.FINANCEPROINST_NEXTID = 1000;
                                }
                                _FINANCEPROINST.NOWSTAFF_ID = aInst.User_ID;
                                _FINANCEPROINST.NOWSTAFF_NAME = aInst.User_Name;
                                _FINANCEPROINST.NOWACTDEF_IDS = aInst.ActDef_ID.ToString();
                                _FINANCEPROINST.Update();
                            }
                            backApprove.Insert();

                            // A free-text comment is also filed as a review entry with
                            // APPROVED_TYPE 9999 and APPROVED_MARK 2000. The staff name comes from
                            // the user table loaded at the start and carries a 【移】 suffix.
                            if (!string.IsNullOrEmpty(_APPROVED_INFO))
                            {
                                //增加资料审核表
                                Finance.Running.Business.APPROVED backApproved = new Finance.Running.Business.APPROVED(transaction);
                                backApproved.FINANCEPROINST_ID = _FINANCEPROINST.FINANCEPROINST_ID;
                                backApproved.PRODEF_ID = _FINANCEPROINST.PRODEF_ID;
                                backApproved.APPROVED_TYPE = 9999;
                                // The department name is the current activity name tagged with the
                                // platform, and the entry name is the same activity name with a
                                // send-back suffix.
                                backApproved.DEPARTMENT_NAME = _FINANCEPROINST.__ProInst.NowActInst.ActInst_Name + "【" + SourcePlatform + "】";
                                backApproved.APPROVED_NAME = _FINANCEPROINST.__ProInst.NowActInst.ActInst_Name + "回退";
                                backApproved.APPROVED_DATE = DateTime.Now;
                                backApproved.APPROVED_INFO = _APPROVED_INFO;
                                if (_RTPASSPORTINFO.USER_ID != null)
                                {
                                    DataRow[] dr = dt.Select("USER_ID = " + _RTPASSPORTINFO.USER_ID);
                                    if (dr.Length > 0)
                                    {
                                        backApproved.STAFF_ID = int.Parse(dr[0]["USER_ID"].ToString());
                                        backApproved.STAFF_NAME = dr[0]["USER_NAME"].ToString() + "【移】";
                                        backApproved.APPROVED_STAFF = backApproved.STAFF_NAME;
                                    }
                                }
                                backApproved.APPROVED_MARK = 2000;
                                backApproved.APPROVED_DATE = DateTime.Now;
                                backApproved.Insert();
                            }

                            string backMessage = "";
                            // The workflow instance is loaded by the case's PROINST_ID. If it is
                            // not found, all workflow steps are skipped, and only the commit, the
                            // message push and the success reply follow.
                            proInst.ResetProperty();
                            proInst.ProInst_ID = _FINANCEPROINST.PROINST_ID;
                            if (proInst.Select())
                            {
                                backMessage = "成功回退「" + proInst.NowActInst.ActInst_Name + "」到「" + aInst.ActInst_Name + "」";
                                // TurnOvering is the activity's check before sending back. A false
                                // result rolls back the whole transaction, including the finance
                                // writes above, and replies with its ErrorString or a default
                                // message.
                                actInstDataAction = InstanceHelper.GetActInstDataAction(proInst.NowActInst);
                                if (actInstDataAction != null && !actInstDataAction.TurnOvering(proInst))
                                {
                                    transaction.Rollback();
                                    jsonData["ResultCode"] = "201";
                                    jsonData["ResultDesc"] = string.IsNullOrEmpty(actInstDataAction.ErrorString) ? "回退失败，回退前检查发生了未知错误！" : actInstDataAction.ErrorString;
                                    return jsonData;
                                }

                                //入库数据回退
                                if ((proInst.NowActInst.Data_PutInStorage == 1 && aInst.Data_PutInStorage == 0) || InstanceHelper.CheckOverRulePutInStorage(proInst.NowActInst, aInst.ActInst_ID.Value))
                                {
                                    proInstDataAction = InstanceHelper.GetProInstDataAction(proInst.NowActInst);
                                    if (!proInstDataAction.FallBackRunning(proInst))
                                    {
                                        transaction.Rollback();
                                        jsonData["ResultCode"] = "201";
                                        jsonData["ResultDesc"] = "流程的扩展对象执行数据回滚失败！";
                                        return jsonData;
                                    }
                                    proInst.Data_PutInStorage = 0;
                                    proInst.Update();
                                    backMessage += "「入库数据回退」；";
                                }
                                else
                                {
                                    backMessage += "；";
                                }

                                // Workflow-level approval record of the send-back, with
                                // Approved_Type 9000 and Approved_Mark 2000. It is signed with the
                                // same staff name as the finance log record.
                                WorkFlow.Instance.Business.Approved flowApproved = new WorkFlow.Instance.Business.Approved(transaction);
                                flowApproved.Proinst_ID = aInst.ProInst_ID;
                                flowApproved.Approved_Info = _APPROVED_INFO;
                                flowApproved.Approved_Date = DateTime.Now;
                                flowApproved.Approved_Staff = backApprove.STAFF_NAME;
                                flowApproved.Approved_Mark = 2000;
                                flowApproved.Approved_Type = 9000;
                                flowApproved.Insert();

                                WorkFlow.Instance.Business.NowActInst nowActInst = proInst.NowActInst;
                                // OverRule moves the instance back to the earlier activity and may
                                // extend backMessage through the ref argument. OverRuled is the
                                // activity's post-send-back hook, and the activity that was
                                // current when the instance was loaded is deleted afterwards.
                                InstanceHelper.OverRule(nowActInst, aInst.ActInst_ID.Value, ref backMessage);
                                if (actInstDataAction != null && !actInstDataAction.OverRuled(proInst))
                                {
                                    transaction.Rollback();
                                    jsonData["ResultCode"] = "201";
                                    jsonData["ResultDesc"] = string.IsNullOrEmpty(actInstDataAction.ErrorString) ? "回退失败，转出后数据处理逻辑发生了未知错误！" : actInstDataAction.ErrorString;
                                }
                                nowActInst.Delete();
                            }
                            // Committed before the message push, so a push failure, which is only
                            // logged, cannot undo the send-back. The push uses code 3000.
                            transaction.Commit();
                            try
                            {
                                _FINANCEPROINST.PushFinanceMessage(_FINANCEPROINST.FINANCEPROINST_ID.Value, provinceCode, 3000, 1);
                            }
                            catch (Exception ex)
                            {
                                ex = ex ?? ex.InnerException;
                                LogUtil.WriteLog(ex.Message);
                            }
                            jsonData["ResultCode"] = "100";
                            // backMessage names the source and target activities; the generic text
                            // appears only when the workflow instance was not found.
                            jsonData["ResultDesc"] = string.IsNullOrEmpty(backMessage) ? "回退成功！" : backMessage;
                            return jsonData;
                        case "4000":
                            //移交
                            if (string.IsNullOrEmpty(_FINANCEPROINST_ID))
                            {
                                return jsonData;
                            }
                            // Hand-over: the case is reloaded by id, and the request must still
                            // point at its current activity instance.
                            _FINANCEPROINST.ResetProperty();
                            _FINANCEPROINST.FINANCEPROINST_ID_Encrypt = _FINANCEPROINST_ID.ToEncrypt();
                            if (!_FINANCEPROINST.Select())
                            {
                                return jsonData;
                            }
                            if (_FINANCEPROINST.ProInst.NowActInst.NowActInst_ID_Encrypt != _NOWACTINSTIDS.ToEncrypt())
                            {
                                jsonData["ResultCode"] = "201";
                                jsonData["ResultDesc"] = "当前环节已变更，请刷新重试！";
                                return jsonData;
                            }
                            // The receiving user is _NextSTAFF_ID when given, otherwise
                            // _Handover_UserID.
                            user.ResetProperty();
                            if (string.IsNullOrEmpty(_NextSTAFF_ID))
                            {
                                user.User_ID_Encrypt = _Handover_UserID.ToEncrypt();
                            }
                            else
                            {
                                user.User_ID_Encrypt = _NextSTAFF_ID.ToEncrypt();
                            }
                            if (user.Select())
                            {
                                // The log record is signed by the staff member holding the case
                                // before the hand-over, with APPROVE_STATE 4000. The case is then
                                // assigned to the new user and committed.
                                Finance.Running.Business.APPLYAPPROVE handoverApprove = new Finance.Running.Business.APPLYAPPROVE(transaction);
                                handoverApprove.FINANCEPROINST_ID = _FINANCEPROINST.FINANCEPROINST_ID;
                                handoverApprove.APPROVE_TYPE = (int)_FINANCEPROINST.ProInst.NowActInst.ActInst_ID.Value;
                                handoverApprove.ACTINST_NAME = _FINANCEPROINST.ProInst.NowActInst.ActInst_Name;
                                handoverApprove.STAFF_ID = _FINANCEPROINST.NOWSTAFF_ID;
                                handoverApprove.STAFF_NAME = _FINANCEPROINST.NOWSTAFF_NAME + "【" + SourcePlatform + "】";
                                handoverApprove.APPROVE_DATE = DateTime.Now;
                                handoverApprove.APPROVE_STATE = 4000;
                                handoverApprove.APPROVE_DESC = "移交业务【" + _FINANCEPROINST.__ProInst.ProInst_Name + "】给" + user.User_Name;
                                handoverApprove.Insert();
                                _FINANCEPROINST.NOWSTAFF_ID = user.User_ID;
                                _FINANCEPROINST.NOWSTAFF_NAME = user.User_Name;
                                _FINANCEPROINST.Update();
                                transaction.Commit();
                            }
                            try
                            {
                                // Message push with code 2000 after the hand-over; failures are
                                // logged and do not change the reply.
                                _FINANCEPROINST.PushFinanceMessage(_FINANCEPROINST.FINANCEPROINST_ID.Value, provinceCode, 2000, 1);
                            }
                            catch (Exception ex)
                            {
                                ex = ex ?? ex.InnerException;
                                LogUtil.WriteLog(ex.Message);
                            }
                            jsonData["ResultCode"] = "100";
                            jsonData["ResultDesc"] = "移交成功！";
                            return jsonData;
                        case "9999":
                            //删除
                            if (string.IsNullOrEmpty(_FINANCEPROINST_ID))
                            {
                                return jsonData;
                            }
                            // Delete is allowed only while the case's current activity is of the
                            // 受理 type. In that case the workflow instance and the finance record
                            // are removed and committed; any other stage gets the refresh message.
                            _FINANCEPROINST.ResetProperty();
                            _FINANCEPROINST.FINANCEPROINST_ID_Encrypt = _FINANCEPROINST_ID.ToEncrypt();
                            if (!_FINANCEPROINST.Select())
                            {
                                return jsonData;
                            }
                            if (_FINANCEPROINST.ProInst.NowActInst.ActDef.ActDef_Type.ToInt32() == (int)ActDefType.受理)
                            {
                                if (_FINANCEPROINST.ProInst != null)
                                {
                                    _FINANCEPROINST.ProInst.Delete();
                                }
                                _FINANCEPROINST.Delete();
                                transaction.Commit();
                                jsonData["ResultCode"] = "100";
                                jsonData["ResultDesc"] = "删除成功！";
                                return jsonData;
                            }
                            jsonData["ResultCode"] = "201";
                            jsonData["ResultDesc"] = "当前环节已变更，请刷新重试！";
                            return jsonData;
                        default:
                            return jsonData;
                    }

                    //添加审批记录
                    bool tableSchemaFlag = false;
                    // Only the approval path reaches this point. tableSchemaFlag records whether
                    // the current activity's entity definition has an approval-form component
                    // attached: component type 1 or 5 with a URL under
                    // Compents/ApprovalForms/Approved. A review entry is written below only when
                    // this flag is set.
                    WorkFlow.Support.Business.ActEntDef actEntDef = new WorkFlow.Support.Business.ActEntDef(transaction);
                    actEntDef.AddSearchParameter("ACTDEF_ID", _FINANCEPROINST.__ProInst.NowActInst.ActDef_ID);
                    if (actEntDef.Search())
                    {
                        string strSql = string.Format(@"SELECT COMPONENT_NAME FROM WORKFLOW_SUPPORT.T_COMPONENT A 
                                            WHERE COMPONENT_URL LIKE '%Compents/ApprovalForms/Approved%' AND 
                                                EXISTS (SELECT 1 FROM WORKFLOW_SUPPORT.T_ACTCOMDEF B WHERE A.COMPONENT_ID = B.COMPONENT_ID AND 
                                                    B.COMPONENT_TYPE IN (1,5) AND B.ACTENTDEF_ID = {0})", actEntDef.ActEntDef_ID);
                        WorkFlow.Support.Business.Component component = new WorkFlow.Support.Business.Component(transaction);
                        if (component.ExecuteDataTable(strSql).Rows.Count > 0)
                        {
                            tableSchemaFlag = true;
                        }
                    }
                    //增加审批单位
                    Finance.Running.Business.APPLYAPPROVE applyapprove = new Finance.Running.Business.APPLYAPPROVE(transaction);
                    // Finance log record for this approval. STAFF_ID starts as the caller's id and
                    // is replaced, along with STAFF_NAME, by the matching row of the user table
                    // loaded at the start.
                    applyapprove.FINANCEPROINST_ID = _FINANCEPROINST.FINANCEPROINST_ID;
                    applyapprove.ACTINST_NAME = _FINANCEPROINST.ProInst.NowActInst.ActInst_Name;
                    applyapprove.APPROVE_TYPE = (int)_FINANCEPROINST.ProInst.NowActInst.ActInst_ID.Value;
                    if (_RTPASSPORTINFO.USER_ID != null)
                    {
                        applyapprove.STAFF_ID = _RTPASSPORTINFO.USER_ID.Value;
                        if (dt.Select("USER_ID = " + _RTPASSPORTINFO.USER_ID).Length > 0)
                        {
                            DataRow[] dr = dt.Select("USER_ID = " + _RTPASSPORTINFO.USER_ID);
                            if (dr.Length > 0)
                            {
                                applyapprove.STAFF_ID = int.Parse(dr[0]["USER_ID"].ToString());
                                applyapprove.STAFF_NAME = dr[0]["USER_NAME"].ToString();
                            }
                        }
                    }
                    // The source platform is appended in 【】 brackets after any name found above.
                    applyapprove.STAFF_NAME += "【" + SourcePlatform + "】";
                    applyapprove.APPROVE_INFO = _APPROVED_INFO;
                    applyapprove.APPROVE_DATE = DateTime.Now;
                    // APPROVE_STATE is 1000 while the case is still at its first submission
                    // (next-action code 1000). Otherwise it is 9000 when the target definition is
                    // of the 结束 type and 2000 for any other step. For example, a case at code 2000
                    // moving to a 结束 definition is logged as 9000.
                    applyapprove.APPROVE_STATE = (short)(_FINANCEPROINST.FINANCEPROINST_NEXTID == 1000 ? 1000 : aDef.ActDef_Type.ToInt32() == (int)ActDefType.结束 ? 9000 : 2000);
                    applyapprove.APPROVE_DESC = "审批业务【" + _FINANCEPROINST.__ProInst.ProInst_Name + "】";
                    applyapprove.Insert();

                    // The review entry is written only when a comment was given and the form
                    // component exists. An existing entry for this case, the current definition id
                    // and mark 2000 is updated in place; otherwise a new one is inserted.
                    if (!string.IsNullOrEmpty(_APPROVED_INFO) & tableSchemaFlag)
                    {
                        //增加资料审核表
                        Finance.Running.Business.APPROVED approved = new Finance.Running.Business.APPROVED(transaction);
                        approved.AddSearchParameter("FINANCEPROINST_ID", _FINANCEPROINST.FINANCEPROINST_ID);
                        approved.AddSearchParameter("APPROVED_TYPE", _FINANCEPROINST.ProInst.NowActInst.ActDef_ID);
                        approved.AddSearchParameter("APPROVED_MARK", 2000);
                        if (approved.Search())
                        {
                            approved.APPROVED_DATE = DateTime.Now;
                            approved.APPROVED_INFO = _APPROVED_INFO;
                            if (_RTPASSPORTINFO.USER_ID != null)
                            {
                                DataRow[] dr = dt.Select("USER_ID = " + _RTPASSPORTINFO.USER_ID);
                                if (dr.Length > 0)
                                {
                                    approved.STAFF_ID = int.Parse(dr[0]["USER_ID"].ToString());
                                    approved.STAFF_NAME = dr[0]["USER_NAME"].ToString()+"【移】";
                                    approved.APPROVED_STAFF = approved.STAFF_NAME;
                                }
                            }
                            // TIME_EFFICIENCY is the hours spent in the current activity so far,
                            // passed through Round(6); an activity started 90 minutes ago gives
                            // 1.5.
                            approved.TIME_EFFICIENCY = (DateTime.Now - _FINANCEPROINST.__ProInst.NowActInst.ActInst_StartDate).Value.TotalHours.Round(6);
                            // Appends the platform to DEPARTMENT_NAME. It is added bare when the
                            // name is empty or lacks it, and in brackets when the name already
                            // contains it. With SourcePlatform "App", "Audit" becomes "AuditApp"
                            // and "AuditApp" becomes "AuditApp【App】".
                            approved.DEPARTMENT_NAME += (string.IsNullOrWhiteSpace(approved.DEPARTMENT_NAME) || !approved.DEPARTMENT_NAME.Contains(SourcePlatform)) ? SourcePlatform : "【" + SourcePlatform + "】";
                            approved.Update();
                        }
                        else
                        {
                            // A new entry keeps the current activity instance id in APPROVED_DESC
                            // and ends up with DEPARTMENT_NAME equal to SourcePlatform.
                            approved.ResetProperty();
                            approved.FINANCEPROINST_ID = _FINANCEPROINST.FINANCEPROINST_ID;
                            approved.PRODEF_ID = _FINANCEPROINST.PRODEF_ID;
                            approved.APPROVED_TYPE = _FINANCEPROINST.ProInst.NowActInst.ActDef_ID;
                            approved.DEPARTMENT_NAME = _FINANCEPROINST.ProInst.NowActInst.ActInst_Name;
                            approved.APPROVED_NAME =_FINANCEPROINST.ProInst.NowActInst.ActInst_Name;
                            approved.APPROVED_DATE = DateTime.Now;
                            approved.APPROVED_INFO = _APPROVED_INFO;
                            if (_RTPASSPORTINFO.USER_ID != null)
                            {
                                DataRow[] dr = dt.Select("USER_ID = " + _RTPASSPORTINFO.USER_ID);
                                if (dr.Length > 0)
                                {
                                    approved.STAFF_ID = int.Parse(dr[0]["USER_ID"].ToString());
                                    approved.STAFF_NAME = dr[0]["USER_NAME"].ToString() + "【移】";
                                    approved.APPROVED_STAFF = approved.STAFF_NAME;
                                }
                            }
                            approved.APPROVED_MARK = 2000;
                            approved.APPROVED_DESC = _FINANCEPROINST.ProInst.NowActInst.ActInst_ID.ToString();
                            approved.TIME_EFFICIENCY = (DateTime.Now - _FINANCEPROINST.__ProInst.NowActInst.ActInst_StartDate).Value.TotalHours.Round(6);
                            approved.DEPARTMENT_NAME = SourcePlatform;
                            approved.Insert();
                        }
                    }

                    //自己出去
                    proInst.ResetProperty();
                    // The workflow instance is loaded and moved on. The hooks below throw instead
                    // of returning, so any failure reaches the outer catch, which rolls back and
                    // replies 999.
                    proInst.ProInst_ID = _FINANCEPROINST.PROINST_ID;
                    if (proInst.Select())
                    {
                        proInst.ProInst_Name = String.IsNullOrEmpty(proInst.ProInst_Name) ? proInst.ProInst_Name : proInst.ProInst_Name.Replace("【退】", "");//去掉退标记
                        actInstDataAction = InstanceHelper.GetActInstDataAction(proInst.NowActInst);
                        if (actInstDataAction != null && !actInstDataAction.Transferring(proInst))
                        {
                            throw new Exception(string.IsNullOrEmpty(actInstDataAction.ErrorString) ? "转出失败，转出前检查发生了未知错误！" : actInstDataAction.ErrorString);
                        }

                        
                        //数据入库
                        if (proInst.NowActInst.ActDef.Data_PutInStorage.HasValue && proInst.NowActInst.ActDef.Data_PutInStorage.Value == 1)
                        {
                            // Data is put into storage when the current activity's definition has
                            // Data_PutInStorage set to 1. The instance is then flagged, so the
                            // close-out step below does not store it again.
                            proInstDataAction = InstanceHelper.GetProInstDataAction(proInst.NowActInst);
                            if (!proInstDataAction.PutInStorage(proInst))
                            {
                                throw new Exception("流程的扩展对象执行数据入库失败！");
                            }
                            proInst.Data_PutInStorage = 1;
                            proInst.Update();
                        }

                        //转出到下一个环节
                        if (aDef.ActDef_Type == ActDefType.会签)
                        {
                            // For a 会签 target, _NextACTDEF_IDS is a comma-separated list, and the
                            // instance is transferred to each definition with no staff or staff
                            // name; "11,12" yields two transfers.
                            string[] actDefID = _NextACTDEF_IDS.Split(',');
                            foreach (string actID in actDefID)
                            {
                                InstanceHelper.Transfer(proInst.NowActInst, actID.ToEncrypt(), string.Empty, string.Empty, aDef.ActDef_Type.Value);
                            }
                        }
                        else
                        {
                            // Any other target gets one transfer. It carries the encrypted next
                            // staff id and a display name such as "Name【TypeName】", or an empty
                            // name when the user is not found.
                            string userName = "";//下一环节人员名
                            //验证审性人是否有效
                            if (!string.IsNullOrEmpty(_NextSTAFF_ID))
                            {
                                user.ResetProperty();
                                user.User_ID_Encrypt = _NextSTAFF_ID.ToEncrypt();
                                if (user.Select())
                                {
                                    userName = user.User_Name;
                                    FrameWork.Business.UserType userType = new FrameWork.Business.UserType(transaction);
                                    userType.UserType_ID = user.UserType_ID;
                                    if (userType.Select())
                                    {
                                        userName += "【" + userType.UserType_Name + "】";
                                    }
                                }
                            }

                            InstanceHelper.Transfer(proInst.NowActInst, _NextACTDEF_IDS.ToEncrypt(), _NextSTAFF_ID.ToEncrypt(), userName, aDef.ActDef_Type.Value);
                        }
                        // Post-transfer hook, called once after every transfer above has been
                        // made.
                        if (actInstDataAction != null && !actInstDataAction.Transfered(proInst))
                        {
                            throw new Exception(string.IsNullOrEmpty(actInstDataAction.ErrorString) ? "转出失败，转出后数据处理逻辑发生了未知错误！" : actInstDataAction.ErrorString);
                        }

                        //加强办结的清理工作
                        if (proInst.ProInst_State.Value == ProInstState.已办结)
                        {
                            // When the transfer has finished the process, data not yet stored is
                            // put into storage, and EndProcess runs the close-out.
                            if (!(proInst.Data_PutInStorage.HasValue && proInst.Data_PutInStorage.Value == 1))
                            {
                                proInstDataAction = InstanceHelper.GetProInstDataAction(proInst.NowActInst);
                                if (!proInstDataAction.PutInStorage(proInst))
                                {
                                    throw new Exception("流程的扩展对象执行数据入库失败！");
                                }
                            }
                            if (proInstDataAction == null)
                            {
                                proInstDataAction = InstanceHelper.GetProInstDataAction(proInst.NowActInst);
                            }
                            if (!proInstDataAction.EndProcess(proInst))
                            {
                                throw new Exception("流程的扩展对象执行办结清理失败！");
                            }
                        }

                        //删除已办理当前环节
                        proInst.NowActInst.Delete();
                    }

                    _FINANCEPROINST.ACCEPT_NAME = String.IsNullOrEmpty(_FINANCEPROINST.ACCEPT_NAME) ? _FINANCEPROINST.ACCEPT_NAME : _FINANCEPROINST.ACCEPT_NAME.Replace("【退】", "");//去掉退标记
                    // A 结束 target closes the case: next-action code 9000, end date set, current
                    // staff and definition cleared, then EndProinst, commit and a message push
                    // with code 0.
                    if (aDef.ActDef_Type.ToInt32() == (int)ActDefType.结束)
                    {
                        _FINANCEPROINST.FINANCEPROINST_NEXTID = 9000;
                        _FINANCEPROINST.FINANCEPROINST_ENDDATE = DateTime.Now;
                        _FINANCEPROINST.NOWSTAFF_ID = null;
                        _FINANCEPROINST.NOWSTAFF_NAME = "";
                        _FINANCEPROINST.NOWACTDEF_IDS = "";
                        _FINANCEPROINST.Update();

                        _FINANCEPROINST.EndProinst(_FINANCEPROINST_ID, _FINANCEPROINST.ACCEPT_TYPE.Value);
                        transaction.Commit();
                        jsonData["ResultCode"] = "100";
                        jsonData["ResultDesc"] = "办结成功！";
                        //发送初审短信
                        try
                        {
                            _FINANCEPROINST.PushFinanceMessage(_FINANCEPROINST.FINANCEPROINST_ID.Value, provinceCode, 0, 1);
                        }
                        catch (Exception ex)
                        {
                            ex = ex ?? ex.InnerException;
                            LogUtil.WriteLog(ex.Message);
                        }
                        return jsonData;
                    }
                    else if (_FINANCEPROINST.FINANCEPROINST_NEXTID == 1000)
                    {
                        // A first submission (code 1000) moves the case to code 2000, and the
                        // reply text tells a submission apart from an ordinary approval.
                        _FINANCEPROINST.FINANCEPROINST_NEXTID = 2000;
                        jsonData["ResultDesc"] = "提交成功！";
                    }
                    else
                    {
                        jsonData["ResultDesc"] = "审核成功！";
                    }
                    //更新环节
                    user.ResetProperty();
                    // The case is assigned to the next staff member, with the user type name in 【】
                    // brackets when it can be found; an unknown or empty id clears the assignment.
                    // NOWACTDEF_IDS keeps the id list exactly as sent.
                    user.User_ID_Encrypt = _NextSTAFF_ID.ToEncrypt();
                    if (user.Select())
                    {
                        _FINANCEPROINST.NOWSTAFF_ID = user.User_ID;
                        _FINANCEPROINST.NOWSTAFF_NAME = user.User_Name;
                        //查出用户类型
                        FrameWork.Business.UserType userType = new FrameWork.Business.UserType(transaction);
                        userType.UserType_ID = user.UserType_ID;
                        if (userType.Select())
                        {
                            _FINANCEPROINST.NOWSTAFF_NAME = _FINANCEPROINST.NOWSTAFF_NAME + "【" + userType.UserType_Name + "】";
                        }
                    }
                    else
                    {
                        _FINANCEPROINST.NOWSTAFF_ID = null;
                        _FINANCEPROINST.NOWSTAFF_NAME = "";
                    }
                    _FINANCEPROINST.NOWACTDEF_IDS = _NextACTDEF_IDS;
                    _FINANCEPROINST.Update();
                    // Committed before the message push, whose failures are only logged, so the
                    // reply stays 100 once this point is reached.
                    transaction.Commit();
                    //发送初审短信
                    try
                    {
                        _FINANCEPROINST.PushFinanceMessage(_FINANCEPROINST.FINANCEPROINST_ID.Value, provinceCode, 0, 1);
                    }
                    catch (Exception ex)
                    {
                        ex = ex ?? ex.InnerException;
                        LogUtil.WriteLog(ex.Message);
                    }
                    jsonData["ResultCode"] = "100";
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown above ends here: the transaction is rolled back, and the
                // reply carries code 999 with the exception message.
                ex = ex ?? ex.InnerException;
                transaction.Rollback();
                jsonData["ResultCode"] = "999";
                jsonData["ResultDesc"] = "提交失败!" + ex.Message;
            }
            return jsonData;
        }


    }
}
