/*
 * Approves one permission application inside the caller's transaction and applies what the
 * approval grants. The stored application is loaded first; if it is missing, a failure message is
 * set and false is returned. Type 7000 (shop business-state change) records one approval step. On
 * the final state it logs each shop change; on any other state it looks up the next approvers.
 * Every other type is approved in one step: the applicant's account is created or loaded,
 * permission details are removed or added, merchant data is built for type 8000, and the state
 * becomes 9000. Last, the matching business-approval record is updated and a message and
 * notifications go out on background tasks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using HZQR.Common;
using HZQR.Common.Models;
using AlsaRen.Common.Config;
using AlsaRen.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow.Support.Business;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERMISSIONAPPLYHelper
    {
        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FailureString"></param>
        /// <param name="UserPattern"></param>
        /// <param name="PPModel"></param>
        /// <returns></returns>
        public static bool ApprovedApply(Transaction transaction, ref string FailureString, short UserPattern, AlsaRen.Common.Model.PermissionProinstModel PPModel)
        {
            bool result = false;
            PERMISSIONAPPLY _PERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            // The stored row is looked up by the ID carried in the request model, so every later
            // read of stored state comes from the database, not from the caller's model.
            _PERMISSIONAPPLY.PERMISSIONAPPLY_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
            if (_PERMISSIONAPPLY.Select())
            {
                USER _USER = new USER(transaction);
                // Only the ID is set here. Each branch below calls Select on this object to
                // resolve the approver's name.
                _USER.USER_ID = PPModel.PermissionApplyModel.APPOVED_ID;

                // These two values are shared with the notification step at the end. They stay
                // empty and null unless the type-7000, non-final path finds a service area and
                // approvers.
                string ProvinceCode = "";
                DataTable dtNextApproveStaff = null;
                //业务流程实例审批表详细
                if (_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE == 7000)
                {
                    // APPLYAPPROVE_TYPE and the step name use the state stored before this
                    // approval, not the requested one. A stored state of 2000 yields the first
                    // step name; any other state yields the second.
                    APPLYAPPROVEModel _APPLYAPPROVEModel = new APPLYAPPROVEModel()
                    {
                        TABLE_ID = _PERMISSIONAPPLY.PERMISSIONAPPLY_ID,
                        TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY",
                        APPLYAPPROVE_TYPE = _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE,
                        APPLYAPPROVE_NAME = _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE == 2000 ? "服务区审核" : "经营部审核",
                        APPLYAPPROVE_INFO = PPModel.PermissionApplyModel.APPOVED_INFO,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        //审核人
                        STAFF_ID = PPModel.PermissionApplyModel.APPOVED_ID
                    };
                    // If the approver ID matches no user, STAFF_NAME stays unset and the model
                    // keeps whatever APPOVED_NAME the caller sent.
                    if (_USER.Select())
                    {
                        _APPLYAPPROVEModel.STAFF_NAME = _USER.USER_NAME;
                        PPModel.PermissionApplyModel.APPOVED_NAME = _USER.USER_NAME;
                    }
                    // For type 7000 this is the return value unless a business-approval record is
                    // found later, which overwrites it.
                    result = APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, _APPLYAPPROVEModel);

                    // This tests the requested state from the model, not the stored one. 9000 is
                    // the final state, the same value the non-7000 branch writes on completion.
                    if (PPModel.PermissionApplyModel.PERMISSIONAPPLY_STATE == 9000)
                   {
                        _PERMISSIONAPPLY.APPOVED_ID = PPModel.PermissionApplyModel.APPOVED_ID;
                        _PERMISSIONAPPLY.APPOVED_NAME = PPModel.PermissionApplyModel.APPOVED_NAME;
                        // The timestamp is stored as a 14-digit number in yyyyMMddHHmmss form, so
                        // it sorts and compares as an integer.
                        _PERMISSIONAPPLY.APPOVED_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));


                        // One business log entry is written per requested shop change. This
                        // happens only on final approval, so earlier steps leave no shop log.
                        foreach (ShopModifyModel _ShopModifyModel in PPModel.ShopModifyList)
                        {
                            SERVERPARTSHOP _SERVERPARTSHOP = new SERVERPARTSHOP(transaction);
                            // Shops whose ID no longer resolves are skipped without any log entry
                            // or failure.
                            if (_SERVERPARTSHOP.Select(_ShopModifyModel.SERVERPARTSHOP_ID))
                            {
                                // The log text joins the service-area name, the shop name, the old
                                // and new business states and the end date into one readable line.
                                string inValue = _PERMISSIONAPPLY.SERVERPART_NAME + _ShopModifyModel.SHOPNAME + "变更门店营业状态【" + _ShopModifyModel.BUSINESS_ORISTATE.ToString() + "】为【" + _ShopModifyModel.BUSINESS_STATE.ToString() + "】，变更日期：" + _ShopModifyModel.BUSINESS_ENDDATE.ToString();
                                // The log uses type 13 and points back at this application's row.
                                // The end date goes in as a yyyyMMdd number, alongside the old and
                                // new states, so the log can be filtered by date and state.
                                BusinessLogHelper.RecordBusinessLog(transaction, 13, (int)_PERMISSIONAPPLY.PERMISSIONAPPLY_ID, "T_PERMISSIONAPPLY", "PLATFORM_FRAMEWORK", inValue, 1, 0, _SERVERPARTSHOP.SERVERPART_CODE, _SERVERPARTSHOP.SHOPCODE, "", TypeParseExtenions.TryParseToLong(_ShopModifyModel.BUSINESS_ENDDATE.Value.ToString("yyyyMMdd")), _ShopModifyModel.BUSINESS_ORISTATE, _ShopModifyModel.BUSINESS_STATE);
                            }
                        }
                    }
                    else
                    {
                        
                        //服务区审核推送
                        if (_PERMISSIONAPPLY.SERVERPART_ID != null)
                        {
                            // The next approvers depend on the service area, so without a
                            // SERVERPART_ID no lookup happens and APPOVED_NAME keeps its stored
                            // value.
                            SERVERPART _SERVERPART = new SERVERPART(transaction);
                            _SERVERPART.SERVERPART_ID = _PERMISSIONAPPLY.SERVERPART_ID;
                            if (_SERVERPART.Select())
                            {
                                FieldEnum _FieldEnum = new FieldEnum(transaction);
                                // The service area's PROVINCE_CODE is a key into the field-enum
                                // table. The enum's value, not the key, becomes ProvinceCode.
                                _FieldEnum.FieldEnum_ID = _SERVERPART.PROVINCE_CODE;
                                if (_FieldEnum.Select())
                                {
                                    // ProvinceCode is kept for the later message push as well as
                                    // for the approver lookup, which is filtered by the fixed
                                    // process identifier, the province and the service-area code.
                                    ProvinceCode = _FieldEnum.FieldEnum_Value;
                                    //查找相关审核人员
                                    //字典表192T,和业务流程ExamineSettingEnum里业务流程编码对应
                                    dtNextApproveStaff = FrameWorkHelper.GetNextApproveStaff(transaction, "1d46081b-6ff8-44d5-9205-31c72bdb4328", ProvinceCode, _SERVERPART.SERVERPART_CODE);
                                }
                            }

                        
                            // An empty or null result leaves APPOVED_NAME unchanged. The end of
                            // the method then logs that no approver was found instead of pushing.
                            if (dtNextApproveStaff != null && dtNextApproveStaff.Rows.Count > 0)
                            {
                                // All approver names are joined with commas, so two returned rows
                                // become one "name1,name2" value. This shows who must act next.
                                _PERMISSIONAPPLY.APPOVED_NAME = CommonHelper.JoinStrFromDataTable(dtNextApproveStaff, "USER_NAME", ",", "");
                            }
                        }
                    }
                    // The stored state takes the requested state only after the approval step was
                    // recorded under the old state. A single Update then saves the approver, date,
                    // names and state together.
                    _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE = PPModel.PermissionApplyModel.PERMISSIONAPPLY_STATE;
                    _PERMISSIONAPPLY.Update();
                }
                else
                {
                    // Non-7000 applications finish in this one approval, so the approver is
                    // stamped straight onto the application.
                    _PERMISSIONAPPLY.APPOVED_ID = PPModel.PermissionApplyModel.APPOVED_ID;
                    if (_USER.Select())
                    {
                        _PERMISSIONAPPLY.APPOVED_NAME = _USER.USER_NAME;
                    }
                    _PERMISSIONAPPLY.APPOVED_INFO = PPModel.PermissionApplyModel.APPOVED_INFO;
                    _PERMISSIONAPPLY.APPOVED_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));

                    // TIME_EFFICIENCY is the hours from the numeric application date, converted to
                    // a DateTime string and parsed, until now. It is rounded to 6 decimals, so an
                    // application made 90 minutes ago gives 1.5.
                    _PERMISSIONAPPLY.TIME_EFFICIENCY = RealEstate_Extend.Round((DateTime.Now - DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(_PERMISSIONAPPLY.PERMISSIONAPPLY_DATE.ToString()))).TotalHours, 6);
                    //业务流程实例审批表详细
                    APPLYAPPROVEModel _APPLYAPPROVEModel = new APPLYAPPROVEModel()
                    {
                        TABLE_ID = _PERMISSIONAPPLY.PERMISSIONAPPLY_ID,
                        TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY",
                        APPLYAPPROVE_TYPE = _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE,
                        APPLYAPPROVE_NAME = "审核",
                        APPLYAPPROVE_INFO = PPModel.PermissionApplyModel.APPOVED_INFO,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        //审核人
                        STAFF_ID = _USER.USER_ID,
                        STAFF_NAME = _USER.USER_NAME
                    };
                    // The result of this sync is not kept; the return value comes only from the
                    // business-approval sync further down.
                    APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, _APPLYAPPROVEModel);

                    // _USERBoss is the applicant's account. All role, shop and service-area grants
                    // below are written against its USER_ID.
                    USER _USERBoss = new USER(transaction);
                    //新增申请
                    if (_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE == 1000)
                    {
                        // For type 1000 a new account is built from the application. The login
                        // passport is the applicant's mobile phone number.
                        _USERBoss.USER_NAME = _PERMISSIONAPPLY.USER_NAME;
                        _USERBoss.USER_PASSPORT = _PERMISSIONAPPLY.USER_MOBILEPHONE;
                        // If the applicant gave no password, the encrypted phone number becomes
                        // the initial password.
                        if (!string.IsNullOrWhiteSpace(_PERMISSIONAPPLY.USER_PASSWORD))
                        {
                            _USERBoss.USER_PASSWORD = _PERMISSIONAPPLY.USER_PASSWORD.ToEncrypt();
                        }
                        else
                        {
                            _USERBoss.USER_PASSWORD = _USERBoss.USER_PASSPORT.ToEncrypt();
                        }
                        _USERBoss.BUSINESSMAN_ID = _PERMISSIONAPPLY.BUSINESSMAN_ID;
                        _USERBoss.BUSINESSMAN_NAME = _PERMISSIONAPPLY.BUSINESSMAN_NAME;
                        // The new account gets fixed defaults: index 999, indefinite validity flag
                        // 1, and repeat logon 0.
                        _USERBoss.USER_INDEX = 999;
                        _USERBoss.USER_INDEFINIT = 1;
                        _USERBoss.USER_REPEATLOGON = 0;
                        _USERBoss.USER_MOBILEPHONE = _PERMISSIONAPPLY.USER_MOBILEPHONE;
                        // The account's province is taken from the owner unit's
                        // PROVINCE_BUSINESSCODE. If the unit is missing or not found, it stays
                        // unset and may be filled again for type 8000.
                        if (_PERMISSIONAPPLY.OWNERUNIT_ID != null)
                        {
                            OWNERUNIT _OWNERUNIT = new OWNERUNIT(transaction);
                            _OWNERUNIT.OWNERUNIT_ID = _PERMISSIONAPPLY.OWNERUNIT_ID;
                            if (_OWNERUNIT.Select())
                            {
                                _USERBoss.USER_PROVINCE = _OWNERUNIT.PROVINCE_BUSINESSCODE;
                            }
                        }
                        _USERBoss.PROVINCE_UNIT = _PERMISSIONAPPLY.OWNERUNIT_NAME;
                        // UserPattern comes from the caller, so the same application can create
                        // accounts of different patterns. Later steps branch on patterns 2000 and
                        // 3000.
                        _USERBoss.USER_PATTERN = UserPattern;
                        _USERBoss.SUPER_ADMIN = 0;
                        _USERBoss.USER_STATUS = 1;
                        _USERBoss.STAFF_ID = _PERMISSIONAPPLY.APPOVED_ID;
                        _USERBoss.STAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                        _USERBoss.OPERATE_DATE = DateTime.Now;
                        // Every grant inserted below reads USER_ID from this object after the
                        // insert.
                        _USERBoss.Insert();
                    }
                    else
                    {
                        // Other types act on the applicant's existing account, identified by the
                        // application's STAFF_ID. The Select result is not checked.
                        _USERBoss.USER_ID = _PERMISSIONAPPLY.STAFF_ID;
                        _USERBoss.Select();
                    }
                    //请求明细
                    if (PPModel.PermissionApplyDetailList != null)
                    {
                        // Detail rows from the request are tied to this application and saved
                        // first, so the reload below sees them together with rows already stored.
                        foreach (PERMISSIONAPPLYDETAILModel _PERMISSIONAPPLYDETAILModel in PPModel.PermissionApplyDetailList)
                        {
                            _PERMISSIONAPPLYDETAILModel.PERMISSIONAPPLY_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
                            PERMISSIONAPPLYDETAILHelper.SynchroPERMISSIONAPPLYDETAIL(transaction, _PERMISSIONAPPLYDETAILModel);
                        }
                    }
                    //添加角色
                    PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAIL = new PERMISSIONAPPLYDETAIL(transaction);
                    // The full detail set is read back from the database. DETAIL_TYPE 1000 rows
                    // are removals and 2000 rows are additions.
                    List<PERMISSIONAPPLYDETAIL> _List = _PERMISSIONAPPLYDETAIL.FillCollection("WHERE PERMISSIONAPPLY_ID = " + _PERMISSIONAPPLY.PERMISSIONAPPLY_ID);
                    // isUpdate records whether the account row changed and must be saved. SHOPList
                    // collects shop IDs granted to new accounts for the merchant structure.
                    // serverpartids collects service-area IDs to grant. shopids is reused by every
                    // removal case as a comma list of whichever IDs that case removes.
                    bool isUpdate = false;
                    List<string> SHOPList = new List<string>();
                    string serverpartids = "";
                    string shopids = "";
                    //删除权限
                    if (_List.Exists(o => o.PERMISSIONAPPLYDETAIL_TYPE == 1000))
                    {
                        // The removal kind depends on the application type: 2000 removes system
                        // roles, 3000 workflow roles, 4000 shop access and 5000 service areas.
                        // Other types ignore removal rows.
                        switch (_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE)
                        {
                            //删除模块权限
                            case 2000:
                                foreach (PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAILadd in _List.FindAll(o => o.PERMISSIONAPPLYDETAIL_TYPE == 1000))
                                {
                                    // IDs are joined with commas and no leading comma, so IDs 3
                                    // and 7 give "3,7". That string goes straight into an IN list.
                                    shopids += ((shopids == "") ? "" : ",") + _PERMISSIONAPPLYDETAILadd.SYSTEMROLE_ID;
                                }
                                // Only the listed system roles are deleted, and only for this
                                // account.
                                _USERBoss.ExecuteNonQuery("DELETE FROM PLATFORM_FRAMEWORK.T_USERSYSTEMROLE WHERE USER_ID = " + _USERBoss.USER_ID + " AND SYSTEMROLE_ID IN (" + shopids + ")");
                                break;
                            //取消角色权限
                            case 3000:
                                foreach (PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAILadd in _List.FindAll(o => o.PERMISSIONAPPLYDETAIL_TYPE == 1000))
                                {
                                    shopids += ((shopids == "") ? "" : ",") + _PERMISSIONAPPLYDETAILadd.PRODEFROLE_ID;
                                }
                                // Workflow roles live in a different schema, so the delete runs
                                // through a UserRole object on the same transaction.
                                string sql = "DELETE FROM WORKFLOW_SUPPORT.T_USERROLE WHERE USER_ID = " + _USERBoss.USER_ID + " AND ROLE_ID IN (" + shopids + ")";
                                new UserRole(transaction).ExecuteNonQuery(sql);
                                break;
                            // Type 4000 removes shop access rows for the listed
                            // SERVERPARTSHOP_IDs.
                            case 4000:
                                foreach (PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAILadd in _List.FindAll(o => o.PERMISSIONAPPLYDETAIL_TYPE == 1000))
                                {
                                    shopids += ((shopids == "") ? "" : ",") + _PERMISSIONAPPLYDETAILadd.SERVERPARTSHOP_ID;
                                }
                                //取消门店权限
                                _USERBoss.ExecuteNonQuery("DELETE FROM PLATFORM_FRAMEWORK.T_USERAUTHORITY WHERE USER_ID = " + _USERBoss.USER_ID + " AND SERVERPARTSHOP_ID IN (" + shopids + ")");
                                break;
                            case 5000:
                                // Only removal rows that carry a service-area ID count. If none
                                // do, no codes are removed, but the authority string is still
                                // trimmed and saved.
                                foreach (PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAILadd in _List.FindAll(o => o.PERMISSIONAPPLYDETAIL_TYPE == 1000 && o.SERVERPART_ID != null))
                                {
                                    shopids += ((shopids == "") ? "" : ",") + _PERMISSIONAPPLYDETAILadd.SERVERPART_ID;
                                }
                                // The authority string is padded with spaces so each code can be
                                // removed as " code". For example, " A01 B02 " with B02 removed
                                // becomes " A01 ", which is trimmed to "A01".
                                string cityauthority = " " + _USERBoss.USER_CITYAUTHORITY + " ";
                                if (shopids != "")
                                {
                                    foreach (SERVERPART _SERVERPART in new SERVERPART(transaction).FillCollection("WHERE SERVERPART_ID IN (" + shopids + ")"))
                                    {
                                        cityauthority = cityauthority.Replace(" " + _SERVERPART.SERVERPART_CODE, "");
                                    }
                                }
                                _USERBoss.USER_CITYAUTHORITY = cityauthority.Trim(' ');
                                // Service-area access lives on the account row itself, so this
                                // case marks the account for Update instead of deleting rows.
                                isUpdate = true;
                                break;
                        }
                    }
                    //新增权限
                    foreach (PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAILadd in _List.FindAll(o => o.PERMISSIONAPPLYDETAIL_TYPE == 2000))
                    {
                        switch (_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE)
                        {
                            //新增账号
                            case 1000:
                            case 8000:
                                //新增门店权限
                                if (_PERMISSIONAPPLYDETAILadd.SERVERPARTSHOP_ID != null)
                                {
                                    USERAUTHORITY _UserAuthority = new USERAUTHORITY(transaction);
                                    _UserAuthority.USER_ID = _USERBoss.USER_ID;
                                    _UserAuthority.SERVERPARTSHOP_ID = _PERMISSIONAPPLYDETAILadd.SERVERPARTSHOP_ID;
                                    _UserAuthority.OPERATE_DATE = DateTime.Now;
                                    _UserAuthority.Insert();
                                    // Shop IDs granted here feed the shop lookup when a new
                                    // merchant's structure is built.
                                    SHOPList.Add(_PERMISSIONAPPLYDETAILadd.SERVERPARTSHOP_ID.ToString());
                                }

                                // Service-area IDs are only collected here and are applied to the
                                // account's authority string after the loop.
                                if (_PERMISSIONAPPLYDETAILadd.SERVERPART_ID != null)
                                {
                                    serverpartids += (serverpartids == "" ? "" : ",") + _PERMISSIONAPPLYDETAILadd.SERVERPART_ID;
                                }

                                //模块权限
                                if (_PERMISSIONAPPLYDETAILadd.SYSTEMROLE_ID == null) continue;
                                USERSYSTEMROLE _UserSystemRole = new USERSYSTEMROLE(transaction);
                                _UserSystemRole.USER_ID = _USERBoss.USER_ID;
                                _UserSystemRole.SYSTEMROLE_ID = _PERMISSIONAPPLYDETAILadd.SYSTEMROLE_ID;
                                _UserSystemRole.OPERATE_DATE = DateTime.Now;
                                _UserSystemRole.Insert();
                                break;
                            //模块权限
                            case 2000:
                                // For type 2000 an existing link is looked for first. If Search
                                // finds a row for these parameters, the detail is skipped and no
                                // duplicate is inserted.
                                USERSYSTEMROLE _UserSystemRoleadd = new USERSYSTEMROLE(transaction);
                                _UserSystemRoleadd.AddSearchParameter("USER_ID", _USERBoss.USER_ID);
                                _UserSystemRoleadd.AddSearchParameter("PRODEFROLE_ID", _PERMISSIONAPPLYDETAILadd.SYSTEMROLE_ID);
                                if (_UserSystemRoleadd.Search()) continue;
                                // Properties are cleared after the search so the insert starts
                                // from a fresh object holding only the fields set below.
                                _UserSystemRoleadd.ResetProperty();
                                _UserSystemRoleadd.USER_ID = _USERBoss.USER_ID;
                                _UserSystemRoleadd.SYSTEMROLE_ID = _PERMISSIONAPPLYDETAILadd.SYSTEMROLE_ID;
                                _UserSystemRoleadd.OPERATE_DATE = DateTime.Now;
                                _UserSystemRoleadd.Insert();
                                break;
                            //角色权限
                            case 3000:
                                // Workflow roles follow the same search-then-insert pattern, keyed
                                // by the user and the detail's PRODEFROLE_ID.
                                UserRole _UserRoleadd = new UserRole(transaction);
                                _UserRoleadd.AddSearchParameter("USER_ID", _USERBoss.USER_ID);
                                _UserRoleadd.AddSearchParameter("PRODEFROLE_ID", _PERMISSIONAPPLYDETAILadd.PRODEFROLE_ID);
                                if (_UserRoleadd.Search()) continue;
                                _UserRoleadd.ResetProperty();
                                _UserRoleadd.User_ID = _USERBoss.USER_ID;
                                _UserRoleadd.Role_ID = _PERMISSIONAPPLYDETAILadd.PRODEFROLE_ID;
                                _UserRoleadd.Insert();
                                break;
                            //门店权限
                            case 4000:
                                // Shop access follows the same search-then-insert pattern, keyed
                                // by the user and the shop ID.
                                USERAUTHORITY _UserAuthorityadd = new USERAUTHORITY(transaction);
                                _UserAuthorityadd.AddSearchParameter("USER_ID", _USERBoss.USER_ID);
                                _UserAuthorityadd.AddSearchParameter("SERVERPARTSHOP_ID", _PERMISSIONAPPLYDETAILadd.SERVERPARTSHOP_ID);
                                if (_UserAuthorityadd.Search()) continue;
                                _UserAuthorityadd.ResetProperty();
                                _UserAuthorityadd.USER_ID = _USERBoss.USER_ID;
                                _UserAuthorityadd.SERVERPARTSHOP_ID = _PERMISSIONAPPLYDETAILadd.SERVERPARTSHOP_ID;
                                _UserAuthorityadd.OPERATE_DATE = DateTime.Now;
                                _UserAuthorityadd.Insert();
                                break;
                            case 5000:
                                // Type 5000 only collects service-area IDs, which are appended to
                                // the account's authority string below.
                                serverpartids += (serverpartids == "" ? "" : ",") + _PERMISSIONAPPLYDETAILadd.SERVERPART_ID;
                                break;
                        }
                    }
                    // New accounts whose details carry no positive SYSTEMROLE_ID get system role
                    // 26 by default, but only for user patterns 2000 and 3000.
                    if ((_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE == 1000 || _PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE == 8000) && !_List.Exists(o => o.SYSTEMROLE_ID>0))
                    {
                           if(_USERBoss.USER_PATTERN == 2000 || _USERBoss.USER_PATTERN == 3000)
                       {
                        USERSYSTEMROLE _UserSystemRole = new USERSYSTEMROLE(transaction);
                        _UserSystemRole.USER_ID = _USERBoss.USER_ID;
                        _UserSystemRole.SYSTEMROLE_ID = 26;
                        _UserSystemRole.OPERATE_DATE = DateTime.Now;
                        _UserSystemRole.Insert();
                           }
                    }
                    // Collected service areas are appended, never replacing existing authority,
                    // and the appended form depends on the account's pattern.
                    if (!string.IsNullOrWhiteSpace(serverpartids))
                    {
                        if (_USERBoss.USER_PATTERN == 2000 || _USERBoss.USER_PATTERN == 3000)
                        {
                            // Patterns 2000 and 3000 store service-area IDs joined by commas. The
                            // merchant structure step below puts this string directly into an IN
                            // list.
                            _USERBoss.USER_CITYAUTHORITY = _USERBoss.USER_CITYAUTHORITY + (string.IsNullOrWhiteSpace(_USERBoss.USER_CITYAUTHORITY) ? "" : ",") + serverpartids;
                            isUpdate = true;
                        }
                        else
                        {
                            //获取服务区代码
                            DataTable dt = new SERVERPART(transaction).ExecuteDataTable("SELECT WM_CONCAT(SERVERPART_CODE) FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_ID IN (" + serverpartids + ")");
                            // WM_CONCAT returns one comma-joined string of service-area codes. The
                            // commas are turned into spaces to match the space-separated code
                            // format. For example, codes C1 and C2 are appended as "C1 C2", after
                            // a space if the string was not empty.
                            if (dt.Rows.Count > 0 && dt.Rows[0][0].ToString() != "")
                            {
                                _USERBoss.USER_CITYAUTHORITY = _USERBoss.USER_CITYAUTHORITY + (string.IsNullOrWhiteSpace(_USERBoss.USER_CITYAUTHORITY) ? "" : " ") + dt.Rows[0][0].ToString().Replace(",", " ");
                                isUpdate = true;
                            }
                        }
                    }



                    // Type 8000 completes the merchant's data: it links or creates the owning
                    // merchant, then refreshes the account's identity fields.
                    if (_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE == 8000)
                    {//商家入驻服务平台审批通过后，做相应的信息完善入库
                        // This runs only while the application has no merchant yet but names an
                        // owner unit.
                        if (_PERMISSIONAPPLY.BUSINESSMAN_ID == null && _PERMISSIONAPPLY.OWNERUNIT_ID != null)
                        {
                            // The first added detail with a positive shop ID decides which shop
                            // links the applicant to a merchant.
                            if (_List.Exists(o => o.PERMISSIONAPPLYDETAIL_TYPE == 2000 && o.SERVERPARTSHOP_ID > 0))
                            {
                                PERMISSIONAPPLYDETAIL _PERMISSIONAPPLYDETAILAddress = _List.Find(o => o.PERMISSIONAPPLYDETAIL_TYPE == 2000 && o.SERVERPARTSHOP_ID > 0);
                                //获取地市公司
                                OWNERUNIT _OWNERUNIT_CHECK = new OWNERUNIT(transaction);
                                // The search looks for an owner unit whose parent ID is -1 and
                                // whose PROVINCE_BUSINESSCODE equals the application's
                                // OWNERUNIT_ID. Without a match, no merchant is linked or created.
                                _OWNERUNIT_CHECK.AddSearchParameter("OWNERUNIT_PID", -1);
                                _OWNERUNIT_CHECK.AddSearchParameter("PROVINCE_BUSINESSCODE", _PERMISSIONAPPLY.OWNERUNIT_ID);
                                if (_OWNERUNIT_CHECK.Search())
                                {
                                    // The account's province and province unit are taken from the
                                    // unit that was found, overriding any values set earlier.
                                    _USERBoss.USER_PROVINCE = _OWNERUNIT_CHECK.PROVINCE_BUSINESSCODE;
                                    _USERBoss.PROVINCE_UNIT = _OWNERUNIT_CHECK.OWNERUNIT_NAME;
                                    SuperMap.RealEstate.MobileServicePlatform.Business.OWNERSERVERPARTSHOP _OWNERSERVERPARTSHOP_CHECK = new SuperMap.RealEstate.MobileServicePlatform.Business.OWNERSERVERPARTSHOP(transaction);
                                    _OWNERSERVERPARTSHOP_CHECK.AddSearchParameter("SERVERPARTSHOP_ID", _PERMISSIONAPPLYDETAILAddress.SERVERPARTSHOP_ID);
                                    _OWNERSERVERPARTSHOP_CHECK.AddSearchParameter("PROVINCE_BUSINESSCODE", _OWNERUNIT_CHECK.PROVINCE_BUSINESSCODE);
                                    // If that shop already belongs to an owner in this province,
                                    // that owner becomes the application's merchant and nothing
                                    // new is created.
                                    if (_OWNERSERVERPARTSHOP_CHECK.Search())
                                    {
                                        _PERMISSIONAPPLY.BUSINESSMAN_ID = _OWNERSERVERPARTSHOP_CHECK.OWNERUNIT_ID;
                                        _PERMISSIONAPPLY.BUSINESSMAN_NAME = _OWNERSERVERPARTSHOP_CHECK.OWNERUNIT_NAME;
                                    }
                                    else
                                    {
                                        //自动生成商家
                                        OWNERUNIT _OWNERUNIT = new OWNERUNIT(transaction);
                                        // The new merchant unit is created under parent 97 with
                                        // nature 2000, a fresh GUID and state 1. Its name is the
                                        // business name, or the applicant's name if that is blank.
                                        _OWNERUNIT.OWNERUNIT_PID = 97;
                                        _OWNERUNIT.OWNERUNIT_NAME = string.IsNullOrWhiteSpace(_PERMISSIONAPPLY.BUSINESSMAN_NAME) ? _PERMISSIONAPPLY.USER_NAME : _PERMISSIONAPPLY.BUSINESSMAN_NAME;
                                        _OWNERUNIT.PROVINCE_CODE = _OWNERUNIT_CHECK.PROVINCE_CODE;
                                        _OWNERUNIT.OWNERUNIT_NATURE = 2000;
                                        _OWNERUNIT.OWNERUNIT_GUID = Guid.NewGuid().ToString();
                                        _OWNERUNIT.OWNERUNIT_INDEX = 999;
                                        _OWNERUNIT.OWNERUNIT_STATE = 1;
                                        _OWNERUNIT.STAFF_ID = _PERMISSIONAPPLY.APPOVED_ID;
                                        _OWNERUNIT.STAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                                        _OWNERUNIT.OPERATE_DATE = DateTime.Now;
                                        _OWNERUNIT.Insert();
                                        // Images attached to the application are copied onto the
                                        // new merchant unit.
                                        foreach (SuperMap.RealEstate.HighWay.Storage.Business.IMAGE _IMAGE in new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction).FillCollection("WHERE TABLE_ID = " + _PERMISSIONAPPLY.PERMISSIONAPPLY_ID + " AND TABLE_NAME = 'T_PERMISSIONAPPLY'"))
                                        {
                                            SuperMap.RealEstate.Coop.Merchant.Business.IMAGE _IMAGEadd = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction);
                                            _IMAGEadd.CopyFrom(_IMAGE, true);
                                            // IMAGE_ID is cleared after CopyFrom so the insert
                                            // makes a new image row.
                                            _IMAGEadd.IMAGE_ID = null;
                                            _IMAGEadd.TABLE_ID = _OWNERUNIT.OWNERUNIT_ID;
                                            _IMAGEadd.TABLE_NAME = "T_OWNERUNIT";
                                            _IMAGEadd.IMAGE_DATE = DateTime.Now;
                                            _IMAGEadd.Insert();
                                        }
                                        // The detail row carries the applicant's tax, bank and
                                        // contact data. The applicant is recorded as the
                                        // merchant's link person.
                                        OWNERUNITDETAIL _OWNERUNITDETAIL = new OWNERUNITDETAIL(transaction);
                                        _OWNERUNITDETAIL.OWNERUNIT_ID = _OWNERUNIT.OWNERUNIT_ID;
                                        _OWNERUNITDETAIL.OWNERUNIT_NAME = _OWNERUNIT.OWNERUNIT_NAME;
                                        _OWNERUNITDETAIL.OWNERUNIT_NATURE = _OWNERUNIT.OWNERUNIT_NATURE;
                                        _OWNERUNITDETAIL.TAXPAYER_IDENTIFYCODE = _PERMISSIONAPPLY.TAXPAYER_IDENTIFYCODE;
                                        _OWNERUNITDETAIL.BANK_NAME = _PERMISSIONAPPLY.BANK_NAME;
                                        _OWNERUNITDETAIL.BANK_ACCOUNT = _PERMISSIONAPPLY.BANK_ACCOUNT;
                                        _OWNERUNITDETAIL.OWNERUNIT_LINKMAN = _PERMISSIONAPPLY.USER_NAME;
                                        _OWNERUNITDETAIL.OWNERUNIT_LINKMANIDCARD = _PERMISSIONAPPLY.USER_IDCARD;
                                        _OWNERUNITDETAIL.OWNERUNIT_MOBILEPHONE = _PERMISSIONAPPLY.USER_MOBILEPHONE;
                                        _OWNERUNITDETAIL.STAFF_ID = _PERMISSIONAPPLY.APPOVED_ID;
                                        _OWNERUNITDETAIL.STAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                                        _OWNERUNITDETAIL.OPERATE_DATE = DateTime.Now;
                                        _OWNERUNITDETAIL.Insert();
                                        // Structure is built only if the account has service-area
                                        // authority after the additions above.
                                        if (!string.IsNullOrWhiteSpace(_USERBoss.USER_CITYAUTHORITY))
                                        {
                                            //根据账号服务区授权生成门店组织架构
                                            string SHOPSQL = HZQR.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", SHOPList);
                                            // Shops are limited to those granted in this approval
                                            // and to the province of the unit that was found. They
                                            // are fetched once and split per service area below.
                                            List<SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPARTSHOP> SERVERPARTSHOPList = new SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPARTSHOP(transaction).FillCollection("WHERE PROVINCE_CODE = " + _OWNERUNIT_CHECK.PROVINCE_BUSINESSCODE + " AND " + SHOPSQL);
                                            // The authority string goes straight into an IN list,
                                            // so this query depends on it holding comma-separated
                                            // service-area IDs.
                                            foreach (SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPART _SERVERPART in new SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPART(transaction).FillCollection("WHERE SERVERPART_ID IN (" + _USERBoss.USER_CITYAUTHORITY + ") AND PROVINCE_CODE = " + _OWNERUNIT_CHECK.PROVINCE_BUSINESSCODE))
                                            {
                                                // Each authorized service area becomes a root
                                                // structure node: parent -1, type 1000, owned by the
                                                // new merchant.
                                                SuperMap.RealEstate.MobileServicePlatform.Business.AUTOTYPE _AUTOTYPE = new SuperMap.RealEstate.MobileServicePlatform.Business.AUTOTYPE(transaction);
                                                _AUTOTYPE.AUTOTYPE_NAME = _SERVERPART.SERVERPART_NAME;
                                                _AUTOTYPE.AUTOTYPE_INDEX = _SERVERPART.SERVERPART_INDEX;
                                                _AUTOTYPE.AUTOTYPE_CODE = _SERVERPART.SERVERPART_CODE;
                                                _AUTOTYPE.AUTOTYPE_DATE = DateTime.Now;
                                                _AUTOTYPE.AUTOTYPE_STAFF = _PERMISSIONAPPLY.APPOVED_NAME;
                                                _AUTOTYPE.PROVINCE_CODE = _OWNERUNIT.PROVINCE_CODE;
                                                _AUTOTYPE.OWNERUNIT_ID = _OWNERUNIT.OWNERUNIT_ID;
                                                _AUTOTYPE.OWNERUNIT_NAME = _OWNERUNIT.OWNERUNIT_NAME;
                                                _AUTOTYPE.AUTOTYPE_PID = -1;
                                                _AUTOTYPE.AUTOTYPE_TYPEID = 1000;
                                                _AUTOTYPE.AUTOTYPE_TYPENAME = "业主组织架构";
                                                _AUTOTYPE.AUTOTYPE_VALID = 1;
                                                _AUTOTYPE.ADDTIME = DateTime.Now;
                                                _AUTOTYPE.STAFF_ID = _PERMISSIONAPPLY.APPOVED_ID;
                                                _AUTOTYPE.STAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                                                _AUTOTYPE.OPERATE_DATE = DateTime.Now;
                                                _AUTOTYPE.Insert();
                                                // A service-area link ties the new node to that
                                                // service area. It records the province as an
                                                // integer parsed from the service area's code.
                                                SuperMap.RealEstate.MobileServicePlatform.Business.OWNERSERVERPART _OWNERSERVERPART = new SuperMap.RealEstate.MobileServicePlatform.Business.OWNERSERVERPART(transaction);
                                                _OWNERSERVERPART.AUTOTYPE_ID = _AUTOTYPE.AUTOTYPE_ID;
                                                _OWNERSERVERPART.AUTOTYPE_NAME = _AUTOTYPE.AUTOTYPE_NAME;
                                                _OWNERSERVERPART.PROVINCE_CODE = _AUTOTYPE.PROVINCE_CODE;
                                                _OWNERSERVERPART.OWNERUNIT_ID = _OWNERUNIT.OWNERUNIT_ID;
                                                _OWNERSERVERPART.OWNERUNIT_NAME = _OWNERUNIT.OWNERUNIT_NAME;
                                                _OWNERSERVERPART.SERVERPART_HOSTID = _SERVERPART.SERVERPART_HOSTID;
                                                _OWNERSERVERPART.SERVERPART_ID = _SERVERPART.SERVERPART_ID;
                                                _OWNERSERVERPART.SERVERPART_CODE = _SERVERPART.SERVERPART_CODE;
                                                _OWNERSERVERPART.SERVERPART_NAME = _SERVERPART.SERVERPART_NAME;
                                                _OWNERSERVERPART.PROVINCE_BUSINESSCODE = TypeParseExtenions.TryParseToInt(_SERVERPART.PROVINCE_CODE);
                                                _OWNERSERVERPART.STAFF_ID = _PERMISSIONAPPLY.STAFF_ID;
                                                _OWNERSERVERPART.STAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                                                _OWNERSERVERPART.OPERATE_DATE = DateTime.Now;
                                                _OWNERSERVERPART.Insert();
                                                // Each granted shop in this service area is linked
                                                // under the same node, carrying the shop's ID, code
                                                // and name.
                                                foreach (SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPARTSHOP _SERVERPARTSHOP in SERVERPARTSHOPList.FindAll(o => o.SERVERPART_ID == _SERVERPART.SERVERPART_ID))
                                                {
                                                    SuperMap.RealEstate.MobileServicePlatform.Business.OWNERSERVERPARTSHOP _OWNERSERVERPARTSHOPadd = new SuperMap.RealEstate.MobileServicePlatform.Business.OWNERSERVERPARTSHOP(transaction);
                                                    _OWNERSERVERPARTSHOPadd.AUTOTYPE_ID = _AUTOTYPE.AUTOTYPE_ID;
                                                    _OWNERSERVERPARTSHOPadd.AUTOTYPE_NAME = _AUTOTYPE.AUTOTYPE_NAME;
                                                    _OWNERSERVERPARTSHOPadd.PROVINCE_CODE = _AUTOTYPE.PROVINCE_CODE;
                                                    _OWNERSERVERPARTSHOPadd.OWNERUNIT_ID = _OWNERUNIT.OWNERUNIT_ID;
                                                    _OWNERSERVERPARTSHOPadd.OWNERUNIT_NAME = _OWNERUNIT.OWNERUNIT_NAME;
                                                    _OWNERSERVERPARTSHOPadd.SERVERPART_HOSTID = _SERVERPART.SERVERPART_HOSTID;
                                                    _OWNERSERVERPARTSHOPadd.SERVERPART_ID = _SERVERPART.SERVERPART_ID;
                                                    _OWNERSERVERPARTSHOPadd.SERVERPART_CODE = _SERVERPART.SERVERPART_CODE;
                                                    _OWNERSERVERPARTSHOPadd.SERVERPART_NAME = _SERVERPART.SERVERPART_NAME;
                                                    _OWNERSERVERPARTSHOPadd.PROVINCE_BUSINESSCODE = TypeParseExtenions.TryParseToInt(_SERVERPART.PROVINCE_CODE);
                                                    _OWNERSERVERPARTSHOPadd.SERVERPARTSHOP_ID = _SERVERPARTSHOP.SERVERPARTSHOP_ID;
                                                    _OWNERSERVERPARTSHOPadd.SHOPCODE = _SERVERPARTSHOP.SHOPCODE;
                                                    _OWNERSERVERPARTSHOPadd.SHOPNAME = _SERVERPARTSHOP.SHOPNAME;
                                                    _OWNERSERVERPARTSHOPadd.STAFF_ID = _PERMISSIONAPPLY.STAFF_ID;
                                                    _OWNERSERVERPARTSHOPadd.STAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                                                    _OWNERSERVERPARTSHOPadd.OPERATE_DATE = DateTime.Now;
                                                    _OWNERSERVERPARTSHOPadd.Insert();
                                                }
                                            }
                                        }
                                        // The application now points at the new merchant, and the
                                        // account fields below copy it from there.
                                        _PERMISSIONAPPLY.BUSINESSMAN_ID = _OWNERUNIT.OWNERUNIT_ID;
                                        _PERMISSIONAPPLY.BUSINESSMAN_NAME = _OWNERUNIT.OWNERUNIT_NAME;
                                    }
                                }
                            }
                        }
                        // The account's name and merchant fields are refreshed from the
                        // application, whether the merchant was found, created or already set.
                        _USERBoss.USER_NAME = _PERMISSIONAPPLY.USER_NAME;
                        _USERBoss.BUSINESSMAN_ID = _PERMISSIONAPPLY.BUSINESSMAN_ID;
                        _USERBoss.BUSINESSMAN_NAME = _PERMISSIONAPPLY.BUSINESSMAN_NAME;
                        // If no province was found yet, the owner unit named on the application
                        // supplies the province and unit name.
                        if (_USERBoss.USER_PROVINCE == null && _PERMISSIONAPPLY.OWNERUNIT_ID != null)
                        {
                            OWNERUNIT _OWNERUNIT = new OWNERUNIT(transaction);
                            _OWNERUNIT.OWNERUNIT_ID = _PERMISSIONAPPLY.OWNERUNIT_ID;
                            if (_OWNERUNIT.Select())
                            {
                                _USERBoss.PROVINCE_UNIT = _OWNERUNIT.OWNERUNIT_NAME;
                                _USERBoss.USER_PROVINCE = _OWNERUNIT.PROVINCE_BUSINESSCODE;
                            }
                        }
                        _USERBoss.USER_PATTERN = UserPattern;
                        _USERBoss.STAFF_ID = _PERMISSIONAPPLY.APPOVED_ID;
                        _USERBoss.STAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                        _USERBoss.OPERATE_DATE = DateTime.Now;
                        // Type 8000 always saves the account, even when no merchant step ran.
                        isUpdate = true;
                    }
                    if (isUpdate)
                    {
                        // The account row is written only once here, collecting every authority
                        // and identity change made above.
                        _USERBoss.Update();
                    }
                    // Non-7000 applications end in the final state 9000 after a single approval.
                    _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE = 9000;
                    _PERMISSIONAPPLY.Update();
                }


                int count = 0;

                //审核主表
                SearchModel<BUSINESSAPPROVALModel> _SearchModelBUSINESSAPPROVAL = new SearchModel<BUSINESSAPPROVALModel>()
                {
                    SearchParameter = new BUSINESSAPPROVALModel()
                    {
                        OPERATION_TYPE = TypeParseExtenions.TryParseToInt(_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE.ToString().Substring(0, 1)),
                        BUSINESSPROCESS_ID = _PERMISSIONAPPLY.PERMISSIONAPPLY_ID
                    }
                };
                // The business-approval record is matched by the application ID and the first
                // digit of the application type, so 7000 matches operation type 7 and 1000 matches
                // type 1.
                List<BUSINESSAPPROVALModel> ListBUSINESSAPPROVAL = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALList(transaction, ref count, _SearchModelBUSINESSAPPROVAL);
                if (ListBUSINESSAPPROVAL.Count > 0)
                {
                    // Only the first matching record is updated. It gets the end time, the
                    // approver names and the application's new state.
                    BUSINESSAPPROVALModel businessapprovalModel = ListBUSINESSAPPROVAL[0];
                    businessapprovalModel.BUSINESS_ENDDATE = DateTime.Now.ToString();
                    businessapprovalModel.APPOVED_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                    businessapprovalModel.BUSINESSAPPROVAL_STATE = _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE;
                    // This result becomes the method's return value. For non-7000 types it is the
                    // only value that can make the method return true.
                    result = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessapprovalModel);

                    // A type-7000 application still below 9000 moves on to the next approvers
                    // instead of notifying the applicant.
                    if (_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE == 7000 && _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE < 9000)
                    {
                        if (dtNextApproveStaff != null && dtNextApproveStaff.Rows.Count > 0)
                        {
                            //消息推送
                            Task.Factory.StartNew(() =>
                            {
                                // The push runs on a background task with its own Transaction,
                                // released and disposed after MessagePush. The caller does not
                                // wait for it.
                                Transaction tran = new Transaction();
                                MessagePush(tran, ProvinceCode, dtNextApproveStaff, PPModel.PermissionApplyModel, businessapprovalModel);
                                tran.Release();
                                tran.Dispose();
                            });
                        }
                        else
                        {
                            //记录日志
                            LogUtil.WriteLog(null, "门店变更申请经营部审核推送失败，找不到相关审核人员", DateTime.Now.ToString("yyyyMMdd") + "_ApprovedApply");
                        }
                    }
                    else
                    {
                        //创建消息
                        MESSAGEModel messageModel = new MESSAGEModel();
                        // The title and content come from the operation type. Types with no case
                        // here leave both unset.
                        messageModel.MESSAGE_TYPE = 1000;

                        switch (businessapprovalModel.OPERATION_TYPE)
                        {
                            case 1:
                                messageModel.MESSAGE_TITLE = "新增账户申请";
                                messageModel.MESSAGE_CONTENT = "您申请的【新增账户】业务已审批通过";
                                break;
                            case 2:
                                messageModel.MESSAGE_TITLE = "模块权限变更";
                                messageModel.MESSAGE_CONTENT = "您申请的【模块权限变更】业务已审批通过";
                                break;
                            case 3:
                                messageModel.MESSAGE_TITLE = "流程权限变更";
                                messageModel.MESSAGE_CONTENT = "您申请的【流程权限变更】业务已审批通过";
                                break;
                            case 4:
                                messageModel.MESSAGE_TITLE = "新增门店申请";
                                messageModel.MESSAGE_CONTENT = "您申请的【新增门店申请】业务已审批通过";
                                break;
                            case 5:
                                messageModel.MESSAGE_TITLE = "服务区权限变更";
                                messageModel.MESSAGE_CONTENT = "您申请的【服务区权限变更】业务已审批通过";
                                break;
                            case 7:
                                messageModel.MESSAGE_TITLE = "门店状态变更";
                                messageModel.MESSAGE_CONTENT = "您申请的【门店状态变更】业务已审批通过";
                                break;
                            case 8:
                                messageModel.MESSAGE_TITLE = "商家信息完善";
                                messageModel.MESSAGE_CONTENT = "您申请的【商家信息完善】业务已审批通过";
                                break;
                        }

                        // The message is sent from the approver to the staff member on the
                        // business-approval record, with business state 9000.
                        messageModel.TABLE_ID = businessapprovalModel.BUSINESSPROCESS_ID;
                        messageModel.TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY";
                        messageModel.SENDSTAFF_ID = _PERMISSIONAPPLY.APPOVED_ID;
                        messageModel.SENDSTAFF_NAME = _PERMISSIONAPPLY.APPOVED_NAME;
                        messageModel.SEND_DATE = DateTime.Now.ToString();
                        messageModel.RECSTAFF_ID = businessapprovalModel.STAFF_ID;
                        messageModel.RECSTAFF_NAME = businessapprovalModel.STAFF_NAME;
                        messageModel.MESSAGE_STATE = 1;
                        messageModel.OPERATE_DATE = DateTime.Now.ToString();
                        messageModel.ACCEPT_CODE = businessapprovalModel.ACCEPT_CODE;
                        messageModel.BUSINESSPROCESS_STATE = 9000;
                        //同步消息
                        MESSAGEHelper.SynchroMESSAGE(transaction, messageModel);

                        //推送
                        string Ids = "27";
                        // The push request carries the message text, the process name, the
                        // approver, the current time and the application reason. It is addressed
                        // by the applicant's mobile number, with owner ID "27" and business type
                        // "100014".
                        string WeChatPushUrl = AlsaRen.Common.Config.AppSettings.WeChatPushUrl;
                        var PushParamList = new List<PushParam>();
                        var GroupPushDetail = new GroupPushDetail();
                        GroupPushDetail.PUSH_TITLE = messageModel.MESSAGE_CONTENT;
                        GroupPushDetail.PUSH_FIRSTCONTENT = businessapprovalModel.BUSINESSPROCESS_NAME;
                        GroupPushDetail.PUSH_SECONDCONTENT = messageModel.MESSAGE_TITLE;
                        GroupPushDetail.PUSH_THIRDCONTENT = _PERMISSIONAPPLY.APPOVED_NAME;
                        GroupPushDetail.PUSH_FOURTHCONTENT = DateTime.Now.ToString();
                        GroupPushDetail.PUSH_LASTCONTENT = _PERMISSIONAPPLY.PERMISSIONAPPLY_REASON;
                        GroupPushDetail.PUSHLOG_CONTENT = messageModel.MESSAGE_CONTENT;
                        GroupPushDetail.PUSH_DESC = PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON;
                        PushParam _PushParam = new PushParam();
                        _PushParam.OwnerID = Ids;
                        _PushParam.PhoneNum = PPModel.PermissionApplyModel.USER_MOBILEPHONE;
                        _PushParam.BusinessType = "100014";
                        _PushParam.GroupPushDetailJsonString = JsonConvert.SerializeObject(GroupPushDetail);
                        PushParamList.Add(_PushParam);
                        // The push target is logged before sending, so an attempt is recorded even
                        // if the background send fails.
                        HZQR.Common.LogUtil.WriteLog(null, "权限申请推送：" + _PERMISSIONAPPLY.STAFF_NAME + "【" + _PushParam.PhoneNum + "】", DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");

                        // SMS and push are sent in the background after the message was saved.
                        // Errors are caught and logged and never reach the caller or change the
                        // result.
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                JObject jsons = new JObject();
                                jsons["name"] = messageModel.RECSTAFF_NAME;
                                jsons["business"] = messageModel.MESSAGE_TITLE;
                                // The SMS template takes the recipient's name and the business
                                // title as JSON parameters.
                                AlsaRen.Common.GeneralMethod.FrameWorkHelper.SendTxtMessage(AlsaRen.Common.Config.AppSettings.accessKeyId, AlsaRen.Common.Config.AppSettings.accessKeySecret, _PushParam.PhoneNum, "示例公司", "SMS_TEMPLATE_CODE", jsons.ToString());
                                System.Collections.Specialized.NameValueCollection sc = new System.Collections.Specialized.NameValueCollection();
                                sc["PushParams"] = JsonConvert.SerializeObject(PushParamList);
                                // All push parameters are serialized into one PushParams form
                                // field and posted to the configured push address. The reply is
                                // logged.
                                String pushResult = HZQR.Common.Common.CommonHelper.SendPost(WeChatPushUrl, sc);
                                HZQR.Common.LogUtil.WriteLog(null, "权限申请推送结果：" + pushResult, DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
                            }
                            catch (Exception e)
                            {
                                HZQR.Common.LogUtil.WriteLog(null, "权限申请推送错误：" + e.Message, DateTime.Now.ToString("yyyyMMdd") + "_CreateMerchantApply");
                            }
                        });
                    }
                }
            }
            else
            {
                // Only this path sets FailureString. Result stays false because nothing was
                // changed.
                FailureString = "流程信息不存在！";
            }

            // The result is true only if the last sync that ran succeeded: the business-approval
            // sync, or for type 7000 the approval-step sync when no business-approval record
            // exists.
            return result;
        }
    }
}
