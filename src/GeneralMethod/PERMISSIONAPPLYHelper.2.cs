/*
 * Handles permission applications on the server side. It deletes an application together with its
 * detail rows, copies an application into a business-approval record and finds the next approvers,
 * and registers a new user from a mobile number and an SMS code. RegisterUserApply drives the main
 * path: RegisterValidate first, then SynchroPERMISSIONAPPLY to store the application, then
 * BindPPModelToBusinessApproval to store the approval record, and only after that the user, role
 * and shop-authority rows. Every entity and query here is built on the caller's Transaction, so
 * all writes share one unit of work that the caller commits or rolls back. EscapeSqlText doubles
 * single quotes in the phone and code values that are spliced into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.HighWay.Storage.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Web.UI;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using HZQR.Common;
using USER = SuperMap.RealEstate.FrameWork.Platform.Business.USER;
using SERVERPART = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;
using AUTOTYPE = SuperMap.RealEstate.MobileServicePlatform.Business.AUTOTYPE;
namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERMISSIONAPPLYHelper
    {
        /// <summary>
        /// 删除服务器端正式申请
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PERMISSIONAPPLYId"></param>
        /// <returns></returns>
        public static bool DeletePERMISSIONAPPLY(Transaction transaction, int? PERMISSIONAPPLYId)
        {
            // Stays false when no id is given or no application row matches, so false covers both
            // "nothing found" and "delete failed".
            bool result = false;

            if (PERMISSIONAPPLYId.HasValue)
            {
                PERMISSIONAPPLY permissionapply = new PERMISSIONAPPLY(transaction);
                permissionapply.PERMISSIONAPPLY_ID = PERMISSIONAPPLYId;
                if (permissionapply.Select())
                {
                    // Detail rows go first, in the same transaction, so no detail row is left
                    // behind pointing at a deleted application header.
                    permissionapply.ExecuteNonQuery("DELETE FROM PLATFORM_FRAMEWORK.T_PERMISSIONAPPLYDETAIL WHERE PERMISSIONAPPLY_ID = " + PERMISSIONAPPLYId.ToString());
                    // The result reports only the header delete; the outcome of the detail delete
                    // above is not checked.
                    result = permissionapply.Delete();
                }
            }
            return result;
        }

        /// <summary>
        /// 绑定ppModel到businessapprove
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SynchroFlag"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static DataTable BindPPModelToBusinessApproval(Transaction transaction, ref Boolean SynchroFlag, ref string ProvinceCode,
            PERMISSIONAPPLYModel PermissionApplyModel,
            BUSINESSAPPROVALModel businessapprovalModel)
        {
            // Starts empty so that application types without an approver lookup return zero rows
            // and leave APPOVED_NAME unchanged.
            DataTable dt = new DataTable();

            // Stays empty unless the service area row is found; only the shop cases 4000 and 7000
            // pass it to the approver lookup.
            string ShapCode = "";

            businessapprovalModel.BUSINESSPROCESS_ID = PermissionApplyModel.PERMISSIONAPPLY_ID;
            businessapprovalModel.SERVERPART_ID = PermissionApplyModel.SERVERPART_ID;
            businessapprovalModel.SERVERPART_IDS = PermissionApplyModel.SERVERPART_IDS;
            businessapprovalModel.SERVERPART_NAME = PermissionApplyModel.SERVERPART_NAME;
            // With a service area, ProvinceCode becomes the enum value of the area's province, and
            // it keeps the caller's value if the area or the enum row is not found; without a
            // service area it is the owner unit id as text.
            if (businessapprovalModel.SERVERPART_ID != null)
            {
                SERVERPART sp = new SERVERPART(transaction);
                sp.SERVERPART_ID = businessapprovalModel.SERVERPART_ID;
                if (sp.Select())
                {
                    ShapCode = sp.SERVERPART_CODE;

                    FieldEnum FF = new FieldEnum(transaction);
                    FF.FieldEnum_ID = sp.PROVINCE_CODE;
                    if (FF.Select())
                    {
                        ProvinceCode = FF.FieldEnum_Value;
                    }
                }
            }
            else
            {
                ProvinceCode = HZQR.Common.TypeParseExtenions.TryParseToString(PermissionApplyModel.OWNERUNIT_ID);

            }
            businessapprovalModel.STAFF_ID = PermissionApplyModel.STAFF_ID;
            businessapprovalModel.STAFF_NAME = PermissionApplyModel.STAFF_NAME;
            businessapprovalModel.BUSINESS_STARTDATE = PermissionApplyModel.PERMISSIONAPPLY_DATE;
            businessapprovalModel.BUSINESSAPPROVAL_STATE = (int?)PermissionApplyModel.PERMISSIONAPPLY_STATE;
            businessapprovalModel.BUSINESSAPPROVAL_DESC = PermissionApplyModel.PERMISSIONAPPLY_REASON;

            // Each type maps to OPERATION_TYPE equal to type divided by 1000, e.g. 4000 gives 4.
            // Types 1000, 3000 and 5000 only get a name. Types not listed, such as 6000, keep
            // whatever OPERATION_TYPE and BUSINESSPROCESS_NAME the model already held.
            switch (PermissionApplyModel.PERMISSIONAPPLY_TYPE)
            {
                case 1000://账户申请
                    businessapprovalModel.OPERATION_TYPE = 1;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "新增账户";
                    break;
                case 2000://模块权限申请
                    businessapprovalModel.OPERATION_TYPE = 2;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "模块权限变更";
                    // The fixed key differs between cases and picks which approver list
                    // GetNextApproveStaff returns; cases 4000 and 7000 share one key and also pass
                    // the shop code.
                    dt = FrameWorkHelper.GetNextApproveStaff(transaction, "c802a38f-3bbd-4db0-89b6-34e404c8d8cc", ProvinceCode);
                    break;
                case 3000://流程权限申请
                    businessapprovalModel.OPERATION_TYPE = 3;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "流程权限变更";
                    break;
                case 4000://门店申请
                    businessapprovalModel.OPERATION_TYPE = 4;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "新增门店申请";
                    dt = FrameWorkHelper.GetNextApproveStaff(transaction, "60ee4604-0830-4056-931d-d1f7e111810c", ProvinceCode, ShapCode);
                    break;
                case 5000://服务区权限申请
                    businessapprovalModel.OPERATION_TYPE = 5;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "服务区权限变更";
                    break;
                case 7000://门店状态变更
                    businessapprovalModel.OPERATION_TYPE = 7;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "门店状态变更";
                    dt = FrameWorkHelper.GetNextApproveStaff(transaction, "60ee4604-0830-4056-931d-d1f7e111810c", ProvinceCode, ShapCode);
                    break;
                case 8000://商家信息完善
                    businessapprovalModel.OPERATION_TYPE = 8;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "商家信息完善";
                    dt = FrameWorkHelper.GetNextApproveStaff(transaction, "850eb22e-4874-490f-bf8e-8ebd5b4d7012", ProvinceCode);
                    break;
                case 9000://商家日结账期作废
                    businessapprovalModel.OPERATION_TYPE = 9;
                    businessapprovalModel.BUSINESSPROCESS_NAME = "日结账期作废";

                    ENDACCOUNT endacc = new ENDACCOUNT(transaction);
                    // APPLYSHOP_NAME carries the day-end account id for this type and is encrypted
                    // to match ENDACCOUNT_ID_Encrypt; if no row matches, the description stays as
                    // the application reason.
                    endacc.ENDACCOUNT_ID_Encrypt = PermissionApplyModel.APPLYSHOP_NAME.ToEncrypt();
                    if (endacc.Select())
                    {
                        // The description is the shop name, then the account date in brackets,
                        // then the void text.
                        businessapprovalModel.BUSINESSAPPROVAL_DESC = endacc.SHOPNAME + "【" + endacc.ENDACCOUNT_DATE + "】" + "账期作废";
                    }

                    dt = FrameWorkHelper.GetNextApproveStaff(transaction, "27109d64-63f9-4bb9-ab90-4c2c92296c73", ProvinceCode);
                    break;
                default:
                    break;
            }

            // Combines operation type and application type, e.g. type 4000 gives "4-4000".
            businessapprovalModel.ACCEPT_CODE = businessapprovalModel.OPERATION_TYPE + "-" + PermissionApplyModel.PERMISSIONAPPLY_TYPE;

            if (dt.Rows.Count > 0)
            {
                // Approver names are joined with commas, e.g. two rows give "name1,name2".
                businessapprovalModel.APPOVED_NAME = CommonHelper.JoinStrFromDataTable(dt, "USER_NAME", ",", "");
            }

            // SynchroFlag is overwritten with the approval save result, so after this call the
            // caller's flag reflects this save and not earlier steps.
            SynchroFlag = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessapprovalModel);

            return dt;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Doubling quotes keeps a value like O'Neil a single SQL literal, 'O''Neil'; null
            // passes through and concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 验证注册是否达到要求
        /// 1、验证码在更新前5分钟内存在数据
        /// 2、手机用户在用户表里不存在
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="UserMobilePhone"></param>
        /// <param name="IdentityCode"></param>
        /// <returns></returns>
        public static Boolean RegisterValidate(Transaction transaction, ref string FailureString, string UserMobilePhone, string IdentityCode)
        {
            //验证验证码的有效性
            string sql = "SELECT 1 FROM HIGHWAY_EXCHANGE.T_SMSIDENTITY WHERE CELLPHONE_NUMBER = '" + EscapeSqlText(UserMobilePhone) + "' AND IDENTITY_CODE = '" + EscapeSqlText(IdentityCode) + "' AND IDENTITY_DATE > TO_DATE('" + DateTime.Now.AddMinutes(-5).ToString() + "','YYYY/MM/DD HH24:MI:SS')";

            // The query needs a row for this phone and code sent within the last five minutes;
            // zero rows fails with the wrong-code message before the account check runs.
            if (new AUTOTYPE(transaction).ExecuteDataTable(sql).Rows.Count == 0)
            {
                FailureString = "验证码不正确！";
                return false;
            }
            else//验证重复帐户
            {
                USER user = new USER(transaction);
                // The passport is matched in lower case; a hit means the phone already owns an
                // account, so registration is refused.
                user.AddSearchParameter("USER_PASSPORT", UserMobilePhone.ToLower());
                if (user.Search())
                {
                    FailureString = "当前手机号码已注册账号，请重试登录系统！";
                    return false;
                }
            }
            // Reached only when the code is valid and no account uses this phone.
            return true;
        }

        /// <summary>
        /// 用户注册
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ResultCode">100 继续审批，200 执行错误，900 任务完成</param>
        /// <param name="FailureString"></param>
        /// <param name="PPModel"></param>
        /// <returns></returns>
        public static bool RegisterUserApply(Transaction transaction, ref int ResultCode, ref string FailureString, PermissionProinstModel PPModel)
        {
            //执行验证
            if (!RegisterValidate(transaction, ref FailureString, PPModel.PermissionApplyModel.USER_MOBILEPHONE, PPModel.PermissionApplyModel.IDENTITY_CODE))
            {
                // 200 marks an execution error; FailureString has already been set by
                // RegisterValidate.
                ResultCode = 200;
                return false;
            }



            // Filled through ref by BindPPModelToBusinessApproval in both branches.
            string ProvinceCode = "";
            // Any contract whose second party has this mobile leads to automatic registration;
            // only the first contract in the list is used afterwards.
            List<REGISTERCOMPACT> compactlist = new REGISTERCOMPACT(transaction).FillCollection(
                "WHERE SECONDPART_ID IS NOT NULL AND SECONDPART_MOBILE = '" + EscapeSqlText(PPModel.PermissionApplyModel.USER_MOBILEPHONE) + "'");
            if (compactlist.Count > 0)
            {
                string Sql = String.Format(@"SELECT 
                        B.SERVERPARTSHOP_ID 
                    FROM 
                        CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                        CONTRACT_STORAGE.T_BUSINESSPROJECT B,
                        CONTRACT_STORAGE.T_RTBUSINESSPROJECT C 
                    WHERE 
                        A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                        A.SECONDPART_ID = {0} AND A.SECONDPART_MOBILE = '{1}' AND 
                        B.SERVERPARTSHOP_ID IS NOT NULL", compactlist[0].SECONDPART_ID, EscapeSqlText(PPModel.PermissionApplyModel.USER_MOBILEPHONE));

                // With no shop ids the filter becomes "1 = 2", so the fill returns an empty table
                // instead of building an empty IN list, and the shop-based steps below do nothing.
                string ShopIDS = CommonHelper.JoinStrFromDataTable(new REGISTERCOMPACT(transaction).ExecuteDataTable(Sql), "SERVERPARTSHOP_ID", ",", "");
                Sql = "WHERE " + (ShopIDS != "" ? "SERVERPARTSHOP_ID IN (" + ShopIDS + ")" : "1 = 2");
                DataTable dt = new SERVERPARTSHOP(transaction).FillDataTable(Sql);

                // The contract's contact person replaces the submitted user name.
                PPModel.PermissionApplyModel.USER_NAME = compactlist[0].SECONDPART_LINKMAN;
                PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON = "已存在合同信息【" + compactlist[0].COMPACT_NAME + "】，系统自动完成注册";
                // Both branches store the application with state 9000 before saving it.
                PPModel.PermissionApplyModel.PERMISSIONAPPLY_STATE = 9000;
                PPModel.PermissionApplyModel.APPOVED_DATE = DateTime.Now.ToString();
                // Hours from the application date to now, rounded to six places; e.g. an
                // application 90 minutes old gives 1.5.
                PPModel.PermissionApplyModel.TIME_EFFICIENCY = RealEstate_Extend.Round((DateTime.Now - DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(PPModel.PermissionApplyModel.PERMISSIONAPPLY_DATE.ToString()))).TotalHours, 6);
                //4、插入申请
                Boolean SynchroFlag = SynchroPERMISSIONAPPLY(transaction, PPModel.PermissionApplyModel);
                // User, role and authority rows are written only after the application is saved.
                if (SynchroFlag)
                {
                    BUSINESSAPPROVALModel businessapprovalModel = new BUSINESSAPPROVALModel();

                    // The returned approver table is not used here; this call overwrites
                    // SynchroFlag, so the method's return value is the approval save result.
                    BindPPModelToBusinessApproval(transaction, ref SynchroFlag, ref ProvinceCode, PPModel.PermissionApplyModel, businessapprovalModel);

                    USER newUser = new USER(transaction);
                    newUser.USER_NAME = PPModel.PermissionApplyModel.USER_NAME;
                    newUser.USER_PASSPORT = PPModel.PermissionApplyModel.USER_MOBILEPHONE;
                    // A blank password falls back to the encrypted mobile number, so the phone
                    // number becomes the initial password.
                    if (!string.IsNullOrWhiteSpace(PPModel.PermissionApplyModel.USER_PASSWORD))
                    {
                        newUser.USER_PASSWORD = PPModel.PermissionApplyModel.USER_PASSWORD.ToEncrypt();
                    }
                    else
                    {
                        newUser.USER_PASSWORD = newUser.USER_PASSPORT.ToEncrypt();
                    }
                    newUser.USER_MOBILEPHONE = PPModel.PermissionApplyModel.USER_MOBILEPHONE;
                    COOPMERCHANTS MERCHANT = new COOPMERCHANTS(transaction);
                    MERCHANT.COOPMERCHANTS_ID = compactlist[0].SECONDPART_ID;
                    // Province, unit, service-area and business fields are set only when the
                    // contract's merchant is found.
                    if (MERCHANT.Select())
                    {
                        newUser.USER_PROVINCE = MERCHANT.PROVINCE_CODE;
                        newUser.PROVINCE_UNIT = MERCHANT.OWNERUNIT_NAME;
                        if (dt.Rows.Count > 0)
                        {
                            // Service-area ids are made distinct before joining, e.g. shops in
                            // areas 5, 5 and 7 give "5,7".
                            newUser.USER_CITYAUTHORITY = CommonHelper.JoinStrFromDataTable(dt.DefaultView.ToTable(true, "SERVERPART_ID"), "SERVERPART_ID", ",", "");
                            OWNERSERVERPARTSHOP osps = new OWNERSERVERPARTSHOP(transaction);
                            // Only the first contracted shop is used to find the business owner
                            // unit for the merchant's province.
                            osps.AddSearchParameter("SERVERPARTSHOP_ID", dt.Rows[0]["SERVERPARTSHOP_ID"]);
                            osps.AddSearchParameter("PROVINCE_BUSINESSCODE", MERCHANT.PROVINCE_CODE);
                            if (osps.Search())
                            {
                                newUser.BUSINESSMAN_ID = osps.OWNERUNIT_ID;
                                newUser.BUSINESSMAN_NAME = osps.OWNERUNIT_NAME;
                            }
                        }
                    }
                    // Fixed account defaults; this branch uses pattern 2000 and role 26, the plain
                    // branch uses 3000 and 37.
                    newUser.USER_INDEX = 999;
                    newUser.USER_INDEFINIT = 1;
                    newUser.USER_REPEATLOGON = 0;
                    newUser.USER_PATTERN = 2000;
                    newUser.SUPER_ADMIN = 0;
                    newUser.USER_STATUS = 1;
                    newUser.OPERATE_DATE = DateTime.Now;
                    // The role and authority rows below read USER_ID after this Insert, so they
                    // have to follow it.
                    newUser.Insert();

                    USERSYSTEMROLE US = new USERSYSTEMROLE(transaction);
                    US.USER_ID = newUser.USER_ID;
                    US.SYSTEMROLE_ID = 26;
                    US.OPERATE_DATE = DateTime.Now;
                    US.Insert();

                    // One authority row per contracted shop; a shop id that does not parse becomes
                    // 0.
                    foreach (DataRow dr in dt.Rows)
                    {
                        USERAUTHORITY UA = new USERAUTHORITY(transaction);
                        UA.USER_ID = newUser.USER_ID;
                        UA.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].TryParseToInt(0);
                        UA.OPERATE_DATE = DateTime.Now;
                        UA.Insert();
                    }
                }
                // This branch leaves ResultCode as passed in, and sets the success text whatever
                // SynchroFlag holds.
                FailureString = "注册成功！";
                return SynchroFlag;

            }
            else
            {
                //1、申请
                PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON = "新用户注册";
                // No contract matched, so this is a plain registration whose reason is fixed text.
                PPModel.PermissionApplyModel.PERMISSIONAPPLY_STATE = 9000;
                PPModel.PermissionApplyModel.APPOVED_DATE = DateTime.Now.ToString();
                //4、插入申请
                Boolean SynchroFlag = SynchroPERMISSIONAPPLY(transaction, PPModel.PermissionApplyModel);
                if (SynchroFlag)
                {
                    BUSINESSAPPROVALModel businessapprovalModel = new BUSINESSAPPROVALModel();

                    BindPPModelToBusinessApproval(transaction, ref SynchroFlag, ref ProvinceCode, PPModel.PermissionApplyModel, businessapprovalModel);

                    USER newUser = new USER(transaction);
                    newUser.USER_NAME = PPModel.PermissionApplyModel.USER_NAME;
                    newUser.USER_PASSPORT = PPModel.PermissionApplyModel.USER_MOBILEPHONE;
                    if (!string.IsNullOrWhiteSpace(PPModel.PermissionApplyModel.USER_PASSWORD))
                    {
                        newUser.USER_PASSWORD = PPModel.PermissionApplyModel.USER_PASSWORD.ToEncrypt();
                    }
                    else
                    {
                        newUser.USER_PASSWORD = newUser.USER_PASSPORT.ToEncrypt();
                    }
                    newUser.USER_MOBILEPHONE = PPModel.PermissionApplyModel.USER_MOBILEPHONE;
                    newUser.USER_INDEX = 999;
                    newUser.USER_INDEFINIT = 1;
                    newUser.USER_REPEATLOGON = 0;
                    newUser.USER_PATTERN = 3000;
                    newUser.SUPER_ADMIN = 0;
                    newUser.USER_STATUS = 1;

                    newUser.OPERATE_DATE = DateTime.Now;
                    newUser.Insert();
                    USERSYSTEMROLE US = new USERSYSTEMROLE(transaction);
                    US.USER_ID = newUser.USER_ID;
                    US.SYSTEMROLE_ID = 37;
                    US.OPERATE_DATE = DateTime.Now;
                    US.Insert();
                    // 100 tells the caller that approval continues; the message asks the user to
                    // complete their profile. Both are set only when the saves succeed.
                    ResultCode = 100;
                    FailureString = "注册成功，请完善个人信息！";
                }
                // Returns the approval save result when the application saved, otherwise the
                // failed application save.
                return SynchroFlag;
            }
        }



    }
}
