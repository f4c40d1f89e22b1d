/*
 * Submits one step of a finance approval work order held in a workflow process instance. It finds
 * the caller's passport record from the request's membership id and the given province code, then
 * loads the finance record and the next activity definition. It runs the activity's extension
 * hooks around the workflow transfer, in a fixed order: pre-transfer check, optional data storage,
 * transfer, post-transfer logic, end-of-process handling, then deletion of the current activity
 * instance. Finally it writes the next handler and activity onto the finance record, commits the
 * caller's transaction and sends a push message. Any exception rolls the transaction back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using SuperMap.RealEstate.WorkFlow.Support;
using SuperMap.RealEstate.WorkFlow.Instance;
using SuperMap.RealEstate.WorkFlow.Support.Business;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using Newtonsoft.Json;
using SuperMap.RealEstate;
using System.Data;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.Finance.Running.Business;

namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        /// <summary>
        /// Returns false only when an exception is caught, after rolling back. In every other case
        /// it returns true. That includes no matching passport, a null USER_ID, an empty
        /// _FINANCEPROINST_ID, or a finance record or activity definition that cannot be selected.
        /// In those cases nothing is written and the transaction is neither committed nor rolled
        /// back here.
        /// </summary>
        public static bool ProcessApproval(Transaction transaction, string _PROVINCECODE, string _NOWACTINSTIDS, string _NextACTDEF_IDS, string _NextSTAFF_ID, string _FINANCEPROINST_ID, string ACCEPT_TYPE, string _FINANCEPROINST_NEXTID)
        {
            try
            {
                // The membership id comes from the current HTTP request, not from a parameter, so
                // this method depends on being called within a request.
                string MemberShipId = HZQR.Common.Pub.Request("MemberShipId");//通行证ID
                JObject _jsonObj = new JObject();//返回结果
                IWorkFlowProInstDataAction _proInstDataAction = null;//流程的扩展执行对象的执行信息
                IWorkFlowActInstDataAction _actInstDataAction = null;//活动实例的扩展执行对象的执行信息
                RTPASSPORTINFO _passPort = new RTPASSPORTINFO(transaction);
                _passPort.AddSearchParameter("MEMBERSHIP_ID", MemberShipId);

                #region 获取登录账号关联关系表中账号对应的加密账户信息
                _passPort.AddSearchParameter("PROVINCE_CODE", _PROVINCECODE); //设置登录省市区

                SuperMap.RealEstate.WorkFlow.Support.Business.ActDef _actDef = new SuperMap.RealEstate.WorkFlow.Support.Business.ActDef(transaction);
                SuperMap.RealEstate.FrameWork.Business.User _user = new SuperMap.RealEstate.FrameWork.Business.User(transaction);

                List<RTPASSPORTINFO> _dtInnerPass = new List<RTPASSPORTINFO>();
                if (!string.IsNullOrEmpty(MemberShipId))
                {
                    long _memberShipIdValue, _provinceCodeValue;
                    // Both values are parsed as long before being concatenated into the WHERE
                    // text, so only numeric values reach the query. For example, "12a" throws
                    // here, which leads to a rollback and a false result.
                    if (!long.TryParse(MemberShipId, out _memberShipIdValue) || !long.TryParse(_PROVINCECODE, out _provinceCodeValue))
                        throw new Exception("参数格式不正确！");
                    // Several rows can match, but only the first one is used below.
                    _dtInnerPass = new RTPASSPORTINFO(transaction).FillCollection("WHERE MEMBERSHIP_ID = " + _memberShipIdValue + " AND PROVINCE_CODE = " + _provinceCodeValue);
                }
                if (_dtInnerPass.Count > 0)
                {
                    if (_dtInnerPass[0].USER_ID != null)
                    {
                        ProInst _proInst = new ProInst(transaction);
                        SuperMap.RealEstate.FrameWork.Business.User _nextUser = new SuperMap.RealEstate.FrameWork.Business.User(transaction);
                        // The pattern accepts a comma-separated list of optionally signed integers
                        // with spaces around them, such as " 5, -3 ". Something like "5;3" throws
                        // before the value is placed in the IN list.
                        if (!string.IsNullOrEmpty(_NextSTAFF_ID) && !Regex.IsMatch(_NextSTAFF_ID, @"^\s*-?\d+\s*(,\s*-?\d+\s*)*$"))
                            throw new Exception("参数格式不正确！");
                        // The IN list joins the passport's user id with the next staff ids. With
                        // USER_ID 7 and _NextSTAFF_ID "5,9", the clause becomes IN (7,5,9).
                        _nextUser.FillDataTable("WHERE USER_ID IN (" + _dtInnerPass[0].USER_ID.ToString() + (string.IsNullOrEmpty(_NextSTAFF_ID) ? "" : "," + _NextSTAFF_ID) + ")");
                        SuperMap.RealEstate.Finance.Running.Business.FINANCEPROINST _FinanceProInst = new SuperMap.RealEstate.Finance.Running.Business.FINANCEPROINST(transaction);

                        #region 多审挂起工单，修改环节提交
                        if (!string.IsNullOrEmpty(_FINANCEPROINST_ID))
                        {
                            //设置已提交的正式环节名称、下一环节的环节定义，继续流转
                            _FinanceProInst.ResetProperty();
                            // The ids are assigned through the encrypted-id properties, so the raw
                            // strings are passed through ToEncrypt before Select uses them.
                            _FinanceProInst.FINANCEPROINST_ID_Encrypt = _FINANCEPROINST_ID.ToEncrypt();
                            _actDef.ActDef_ID_Encrypt = _NextACTDEF_IDS.ToEncrypt();
                            // Both records must be found. Otherwise every update below is skipped
                            // and the method still returns true.
                            if (_FinanceProInst.Select() && _actDef.Select())
                            {
                                _proInst.ResetProperty();
                                _proInst.ProInst_ID = _FinanceProInst.PROINST_ID;
                                if (_proInst.Select())
                                {
                                    // Removes the "【退】" return marker from the process name. A
                                    // null or empty name is left unchanged.
                                    _proInst.ProInst_Name = string.IsNullOrEmpty(_proInst.ProInst_Name) ? _proInst.ProInst_Name : _proInst.ProInst_Name.Replace("【退】", "");
                                    // The hook is resolved from the current activity instance
                                    // before the transfer replaces it. Transferring acts as a
                                    // pre-check: a false result throws, which rolls back the whole
                                    // submission.
                                    _actInstDataAction = InstanceHelper.GetActInstDataAction(_proInst.NowActInst);
                                    if (_actInstDataAction != null)
                                        if (!_actInstDataAction.Transferring(_proInst))
                                            throw new Exception(string.IsNullOrEmpty(_actInstDataAction.ErrorString) ? "转出失败，转出前检查发生了未知错误！" : _actInstDataAction.ErrorString);

                                    #region 流程数据入库
                                    // Storage runs here only when the current activity definition
                                    // is flagged 1. Setting Data_PutInStorage to 1 stops the
                                    // end-of-process step from storing the same data twice.
                                    if (_proInst.NowActInst.ActDef.Data_PutInStorage != null && _proInst.NowActInst.ActDef.Data_PutInStorage == 1)
                                    {
                                        _proInstDataAction = InstanceHelper.GetProInstDataAction(_proInst.NowActInst);
                                        if (!_proInstDataAction.PutInStorage(_proInst)) throw new Exception("流程的扩展对象执行数据入库失败！");
                                        _proInst.Data_PutInStorage = 1;
                                        _proInst.Update();
                                    }
                                    #endregion

                                    #region 转出到下一个环节
                                    // For a Divide activity, each comma-separated id gets its own
                                    // transfer with no handler. For example, "11,12" creates two
                                    // next activity instances.
                                    if (_actDef.ActDef_Type == SuperMap.RealEstate.Enums.ActDefType.Divide)
                                    {
                                        //如果是多审下一环节选择,跳出多个下一环节实例
                                        foreach (string nextActDefId in _NextACTDEF_IDS.Split(','))
                                        {
                                            InstanceHelper.Transfer(_proInst.NowActInst, nextActDefId.ToEncrypt(), string.Empty, string.Empty, _actDef.ActDef_Type.Value);
                                        }
                                    }
                                    else
                                    {
                                        // The display name is the user name followed by the user
                                        // type in brackets, for example "Li【Auditor】". It stays
                                        // empty when the user or type is not found.
                                        string nextUserName = "";
                                        if (!string.IsNullOrEmpty(_NextSTAFF_ID))
                                        {
                                            _user.ResetProperty();
                                            _user.User_ID_Encrypt = _NextSTAFF_ID.ToEncrypt();
                                            if (_user.Select())
                                            {
                                                nextUserName = _user.User_Name;
                                                SuperMap.RealEstate.FrameWork.Business.UserType _userType = new SuperMap.RealEstate.FrameWork.Business.UserType(transaction);
                                                _userType.UserType_ID = _user.UserType_ID;
                                                if (_userType.Select())
                                                    nextUserName += "【" + _userType.UserType_Name + "】";
                                            }
                                        }
                                        // Outside Divide, the whole _NextACTDEF_IDS string is
                                        // treated as a single activity definition id.
                                        InstanceHelper.Transfer(_proInst.NowActInst, _NextACTDEF_IDS.ToEncrypt(), _NextSTAFF_ID.ToEncrypt(), nextUserName, _actDef.ActDef_Type.Value);
                                    }
                                    // The post-transfer hook runs only after every transfer above
                                    // has finished. A false result throws and rolls the transfers
                                    // back.
                                    if (_actInstDataAction != null)
                                        if (!_actInstDataAction.Transfered(_proInst))
                                            throw new Exception(string.IsNullOrEmpty(_actInstDataAction.ErrorString) ? "转出失败，转出后数据处理逻辑发生了未知错误！" : _actInstDataAction.ErrorString);
                                    #endregion


                                    // This checks whether the process reached its end state as a
                                    // result of the transfer.
                                    if (_proInst.ProInst_State.Value == SuperMap.RealEstate.Enums.ProInstState.Ended)
                                    {
                                        #region 流程扩展对象数据入库
                                        if (_proInst.Data_PutInStorage == null || _proInst.Data_PutInStorage != 1) //可能没有开启流程的立即数据入库配置
                                        {
                                            _proInstDataAction = InstanceHelper.GetProInstDataAction(_proInst.NowActInst);
                                            if (!_proInstDataAction.PutInStorage(_proInst)) throw new System.Exception("流程的扩展对象执行数据入库失败！");
                                        }
                                        #endregion

                                        #region 执行并清理办结资料
                                        // Reuses the action object loaded for storage when there
                                        // is one, so it is resolved at most once more.
                                        if (_proInstDataAction == null) _proInstDataAction = InstanceHelper.GetProInstDataAction(_proInst.NowActInst);
                                        if (!_proInstDataAction.EndProcess(_proInst)) throw new System.Exception("流程的扩展对象执行办结清理失败！");
                                        #endregion
                                    }
                                    // The activity instance that was current before the transfer
                                    // is removed last, after all hooks and end handling have used
                                    // it.
                                    _proInst.NowActInst.Delete();
                                }

                                //FINANCEPROINST表ACCEPT_NAME去除退回
                                _FinanceProInst.ACCEPT_NAME = string.IsNullOrEmpty(_FinanceProInst.ACCEPT_NAME) ? _FinanceProInst.ACCEPT_NAME : _FinanceProInst.ACCEPT_NAME.Replace("【退】", "");

                                //1000多审   2000不动产预算评估
                                if (_FinanceProInst.FINANCEPROINST_NEXTID == 1000)
                                {
                                    // Only code 1000 is rewritten. Every other next-id value is
                                    // kept as it was.
                                    _FinanceProInst.FINANCEPROINST_NEXTID = 2000;
                                }

                                //处理单审多审环节流转后处理人限制问题
                                _user.ResetProperty();
                                // This lookup runs for both Divide and single transfers. For
                                // Divide it sets the handler from _NextSTAFF_ID even though the
                                // transfers above passed no handler.
                                _user.User_ID_Encrypt = _NextSTAFF_ID.ToEncrypt();
                                if (_user.Select())
                                {
                                    _FinanceProInst.NOWSTAFF_ID = _user.User_ID;
                                    _FinanceProInst.NOWSTAFF_NAME = _user.User_Name;
                                    SuperMap.RealEstate.FrameWork.Business.UserType _userType = new SuperMap.RealEstate.FrameWork.Business.UserType(transaction);
                                    _userType.UserType_ID = _user.UserType_ID;
                                    if (_userType.Select())
                                        _FinanceProInst.NOWSTAFF_NAME += "【" + _userType.UserType_Name + "】";
                                }
                                else
                                {
                                    // When no next user is found, the handler is cleared so the
                                    // record does not keep the previous handler.
                                    _FinanceProInst.NOWSTAFF_ID = null;
                                    _FinanceProInst.NOWSTAFF_NAME = "";
                                }

                                // Stores the raw comma-separated string, so a Divide step records
                                // all of its next activity ids.
                                _FinanceProInst.NOWACTDEF_IDS = _NextACTDEF_IDS;

                                _FinanceProInst.Update();
                                // The commit happens before the push, so a push failure cannot
                                // undo the saved transfer.
                                transaction.Commit();

                                try
                                {
                                    // Push errors are caught and only logged, so the method still
                                    // returns true after a successful commit.
                                    _FinanceProInst.PushFinanceMessage(_FinanceProInst.FINANCEPROINST_ID.Value, _PROVINCECODE, 0, 1);
                                }
                                catch (System.Exception ex2)
                                {
                                    ex2 = ex2 == null ? ex2.InnerException : ex2;
                                    LogUtil.WriteLog(ex2.Message);
                                }
                            }

                            return true;
                        }
                        #endregion
                    }
                }
                #endregion 获取登录账号关联关系表中账号对应的加密账户信息
            }
            catch (Exception ex)
            {
                ex = ex == null ? ex.InnerException : ex;
                // The rollback undoes every workflow transfer, deletion and finance update made
                // above in this transaction.
                transaction.Rollback();
                return false;
            }
            // Reached when no passport row matched, USER_ID was null, or _FINANCEPROINST_ID was
            // empty. No data was changed in these cases.
            return true;
        }

    }
}
