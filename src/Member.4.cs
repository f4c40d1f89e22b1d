/*
 * Records a member's page visits in a mini-program and provides lookups for passports, shop
 * permissions, module permissions and company data. AddUserBehavior has two halves: entering a
 * route logs a behavior row, registers an unknown route as a bury point and posts a copy to a
 * remote API on a background task, while leaving a route closes the newest open row for that route
 * with its stay in seconds. GetObjMemberModule chains GetAppGUIDByWeChat_AppId and
 * GetModulePermission to build a per-module flag map. Every database call runs on the caller's
 * Transaction except the background task, which opens its own. Text values placed into SQL strings
 * go through QuoteSqlText.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using System.Threading.Tasks;
using USER = SuperMap.RealEstate.FrameWork.Platform.Business.USER;

namespace AlsaRen.Common
{
    public partial class Member
    {

        #region 用户信息

        /// <summary>
        /// 添加用户行为信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="behaviorRecordType"></param>
        /// <param name="behaviorRecordDesc"></param>
        /// <param name="intoRoute"></param>
        /// <param name="outtoRoute"></param>
        /// <param name="visitChannels"></param>
        /// <returns></returns>
        public static Result AddUserBehavior(Transaction transaction, string wechatAppAppId, int membershipId, int? behaviorRecordType,
                                                string behaviorRecordDesc, string intoRoute, string outtoRoute, string visitChannels = "",
                                                string LoginIP = "", string LoginPlace = "", string BrowserVersion = "", string OperatingSystem = "")
        {
            // Both halves can run in one call, so a single request can open a record for the new
            // route and close one for the previous route; if both routes are empty nothing is
            // written and code 100 is still returned.
            Result result = new Result();

            if (!string.IsNullOrEmpty(intoRoute))
            {
                string wechatAppMould = "";
                //微信小程序标示
                WeChatAppSign weChatAppSign = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);

                // Writes an extra log line for this one membership ID only.
                if (membershipId == 2302)
                {
                    LogUtil.WriteLog("membershipId=" + membershipId);
                }
                // This lookup and the sign lookup run outside the try below, so an exception from
                // either reaches the caller instead of becoming a 101 result; a missing member
                // returns 101 before anything is written.
                Model.RedisMember memberModel = GetBusinessMember(transaction, membershipId, wechatAppAppId);

                if (memberModel == null) 
                {
                    LogUtil.WriteLog("用户不存在membershipId=" + membershipId);
                    result.Result_Code = 101;
                    result.Result_Desc = "用户不存在";
                    return result;
                }

                try
                {
                    // An empty description falls back to the enum member name for the type, so a
                    // type with no matching enum member leaves the description null.
                    if (string.IsNullOrEmpty(behaviorRecordDesc))
                    {
                        behaviorRecordDesc = Enum.GetName(typeof(MemberEnum.BehaviorType), behaviorRecordType);
                    }

                    if (!string.IsNullOrEmpty(intoRoute))
                    {
                        // Looks up the bury point by app ID and route; an unknown route is
                        // inserted with ISSHOW = 1 so later visits find it instead of inserting
                        // again.
                        WECHATAPPBURYPOINT wechatAppBuryPoint = new WECHATAPPBURYPOINT(transaction);
                        wechatAppBuryPoint.AddSearchParameter("WECHATAPP_APPID", wechatAppAppId);
                        wechatAppBuryPoint.AddSearchParameter("WECHATAPP_ROUTE", intoRoute);
                        if (!wechatAppBuryPoint.Search())
                        {
                            wechatAppBuryPoint.ResetProperty();
                            wechatAppBuryPoint.ISSHOW = 1;
                            wechatAppBuryPoint.WECHATAPP_ROUTE = intoRoute;
                            wechatAppBuryPoint.WECHATAPPSIGN_ID = weChatAppSign.weChatAppSignId;
                            wechatAppBuryPoint.WECHATAPP_APPID = wechatAppAppId;
                            wechatAppBuryPoint.WECHATAPPSIGN_NAME = weChatAppSign.weChatAppSignName;
                            wechatAppBuryPoint.Insert();
                        }

                        // The mould comes from the matched row, or from the just-inserted row, on
                        // which this code sets no mould.
                        wechatAppMould = wechatAppBuryPoint.WECHATAPP_MOULD;
                    }

                    if (!string.IsNullOrEmpty(visitChannels))
                    {
                        // The channel code is translated through the VISIT_CHANNELS dictionary
                        // with ',' as the separator; if the lookup returns nothing the raw value
                        // is kept.
                        string fieldName = DictionaryHelper.GetFieldEnumName("VISIT_CHANNELS", visitChannels.TryParseToString(), transaction, ',');

                        if (!string.IsNullOrEmpty(fieldName))
                        {
                            visitChannels = fieldName;
                        }
                    }

                    // A missing membership row is only logged to a dated file; the record is still
                    // written using whatever name and phone the unselected object holds.
                    SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP membership = new SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP(transaction);
                    membership.MEMBERSHIP_ID = membershipId;
                    if (!membership.Select())
                    {
                        string message = "用户信息不存在,membershipId=" + membershipId;

                        LogUtil.WriteLog(null, message, DateTime.Now.ToString("yyyyMMdd_") + "AddUserBehavior");
                    }

                    SuperMap.RealEstate.MobileServicePlatform.Business.BEHAVIORRECORD behaviorRecord = new SuperMap.RealEstate.MobileServicePlatform.Business.BEHAVIORRECORD(transaction);
                    behaviorRecord.MEMBERSHIP_ID = membershipId;
                    behaviorRecord.MEMBERSHIP_NAME = memberModel.WeChat_MemberName;
                    behaviorRecord.MEMBERSHIP_MOBILEPHONE = memberModel.WeChat_Phone;
                    behaviorRecord.OWNERUNIT_ID = memberModel.UserOwnerUnitId;
                    behaviorRecord.OWNERUNIT_NAME = memberModel.UserOwnerUnitName;

                    // These two lines overwrite the name and phone taken from memberModel above,
                    // so the stored row carries the membership table's values.
                    behaviorRecord.MEMBERSHIP_NAME = membership.MEMBERSHIP_NAME;
                    behaviorRecord.MEMBERSHIP_MOBILEPHONE = membership.MEMBERSHIP_MOBILEPHONE;
                    behaviorRecord.BEHAVIORRECORD_TYPE = behaviorRecordType;
                    behaviorRecord.BEHAVIORRECORD_DESC = behaviorRecordDesc;
                    // This start time is what the leave-route half later subtracts from the
                    // current time to get the duration.
                    behaviorRecord.BEHAVIORRECORD_DATE = DateTime.Now;
                    behaviorRecord.WECHATAPP_ROUTE = intoRoute;
                    behaviorRecord.WECHATAPP_MOULD = wechatAppMould;
                    behaviorRecord.VISIT_CHANNELS = visitChannels;
                    behaviorRecord.WECHATAPP_APPID = wechatAppAppId;
                    behaviorRecord.WECHATAPPSIGN_NAME = weChatAppSign.weChatAppSignName;
                    behaviorRecord.Insert();

                    // The task is not awaited, so the method returns before the post finishes; it
                    // uses its own Transaction, and any exception is only written to a dated log.
                    Task.Factory.StartNew(() =>
                    {
                        Transaction transactionB = new Transaction();
                        try
                        {
                            // The forwarded type is fixed at 1000 whatever behaviorRecordType was;
                            // DESC combines the sign name and the translated channels, e.g. sign
                            // "Mall" and channel "Share" give "【Mall】访问路径：Share".
                            BEHAVIORRECORDModel model = new BEHAVIORRECORDModel()
                            {
                                USER_NAME = memberModel.WeChat_MemberName,
                                USER_MOBILEPHONE = memberModel.WeChat_Phone,
                                BEHAVIORRECORD_TYPE = 1000,
                                BEHAVIORRECORD_EXPLAIN = behaviorRecordDesc,
                                BEHAVIORRECORD_TIME = DateTime.Now.ToString(),
                                BEHAVIORRECORD_ROUT = intoRoute,
                                BEHAVIORRECORD_ROUTNAME = wechatAppMould,
                                OWNERUNIT_ID = memberModel.UserOwnerUnitId,
                                OWNERUNIT_NAME = memberModel.UserOwnerUnitName,
                                SOURCE_PLATFORM = weChatAppSign.weChatAppSignName,
                                VISIT_CHANNELS = visitChannels,
                                USER_LOGINIP = LoginIP,
                                USER_LOGINPLACE = LoginPlace,
                                BROWSER_VERSION = BrowserVersion,
                                OPERATING_SYSTEM = OperatingSystem,
                                BEHAVIORRECORD_DESC = "【" + weChatAppSign.weChatAppSignName + "】访问路径：" + visitChannels
                            };

                            USER user = new USER(transactionB);
                            user.AddSearchParameter("USER_MOBILEPHONE", memberModel.WeChat_Phone);
                            // The user pattern searched is 2000 for this one app ID and 1000 for
                            // every other app.
                            if (wechatAppAppId == "YOUR_WECHAT_APP_ID")
                            {
                                user.AddSearchParameter("USER_PATTERN", 2000);
                            }
                            else
                            {
                                user.AddSearchParameter("USER_PATTERN", 1000);
                            }
                            // When no user matches the phone and pattern, USER_ID and
                            // USER_PASSPORT stay unset in the posted JSON.
                            if (user.Search())
                            {
                                model.USER_ID = user.USER_ID;
                                model.USER_PASSPORT = user.USER_PASSPORT;
                            }

                            // The model is posted as JSON to the platform sync endpoint; the
                            // response is not read.
                            string APIMAINURL_URL = AppSettings.AlsaRenApiMainUrls + "/Platform/SynchroBEHAVIORRECORD";
                            HttpUtil.HttpUrlPost(JsonConvert.SerializeObject(model), APIMAINURL_URL, "application/json");
                        }
                        catch (Exception ex)
                        {
                            LogUtil.WriteLog(ex, "", DateTime.Now.ToString("yyyyMMdd") + "_AddUserBehavior");
                        }
                        finally
                        {
                            // Releasing and disposing in finally frees the task's transaction
                            // whether the post succeeded or threw.
                            transactionB.Release();
                            transactionB.Dispose();
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Rows inserted before the failure stay in the caller's transaction; whether
                    // they are kept depends on how the caller finishes it.
                    LogUtil.WriteLog("AddUserBehavior = " + ex.ToString());
                    result.Result_Code = 101;
                    result.Result_Desc = ex.ToString();
                    return result;
                }
                LogUtil.WriteLog("membershipId4=" + membershipId);

            }

            //更新停留时间
            if (!string.IsNullOrEmpty(outtoRoute))
            {
                // Picks the newest still-open row (DURATION IS NULL) for this member, app and
                // route; e.g. open rows 10 and 12 on the same route means only 12 is closed, and
                // 10 stays open.
                string sql = string.Format(@"SELECT 
                        MAX(BEHAVIORRECORD_ID) AS BEHAVIORRECORD_ID
                    FROM MOBILESERVICE_PLATFORM.T_BEHAVIORRECORD 
                    WHERE DURATION IS NULL AND MEMBERSHIP_ID = {0} AND 
                        WECHATAPP_APPID = '{1}' AND WECHATAPP_ROUTE = '{2}'"
                    , membershipId, QuoteSqlText(wechatAppAppId), QuoteSqlText(outtoRoute));

                SuperMap.RealEstate.MobileServicePlatform.Business.BEHAVIORRECORD behaviorRecord = new SuperMap.RealEstate.MobileServicePlatform.Business.BEHAVIORRECORD(transaction);

                // MAX always yields one row, so Rows[0] exists; with no open row the ID is NULL
                // and its parsed value decides whether the Select below finds anything.
                int behaviorRecordId = behaviorRecord.ExecuteDataTable(sql, null).Rows[0]["BEHAVIORRECORD_ID"].TryParseToInt();

                behaviorRecord.BEHAVIORRECORD_ID = behaviorRecordId;

                LogUtil.WriteLog("behaviorRecordId=" + behaviorRecordId);

                // Duration is whole seconds from the row's start to now, e.g. start 10:00:00 and
                // now 10:02:30 give 150; no match leaves the table unchanged.
                if (behaviorRecord.Select())
                {
                    behaviorRecord.CLOSE_DATE = DateTime.Now;
                    behaviorRecord.DURATION = ((TimeSpan)(DateTime.Now - behaviorRecord.BEHAVIORRECORD_DATE)).TotalSeconds.TryParseToInt();
                    behaviorRecord.Update();
                }
            }
            // Success is reported even when the leave-route half found no open row to close.
            result.Result_Code = 100;
            result.Result_Desc = "添加成功";
            return result;

        }

        /// <summary>
        /// 随机生成合作商户机构平台授权
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="memberShipId"></param>
        /// <returns></returns>
        public static RTPASSPORTINFO GetMemberCMPassportInfo(Transaction _Transaction, int memberShipId, string mobile)
        {
            // Looks for an existing binding of the member under province code 0 and returns it
            // when found.
            RTPASSPORTINFO rTPASSPORTINFO = new RTPASSPORTINFO(_Transaction);
            rTPASSPORTINFO.AddSearchParameter("MEMBERSHIP_ID", memberShipId);
            rTPASSPORTINFO.AddSearchParameter("PROVINCE_CODE", 0);
            if (!rTPASSPORTINFO.Search())
            {
                // Without a mobile number the object is returned with its failed search, not a
                // saved binding.
                if (string.IsNullOrEmpty(mobile)) return rTPASSPORTINFO;
                User user = new User(_Transaction);
                user.AddSearchParameter("USER_MOBILEPHONE", mobile);
                // A platform user with that mobile number is bound to the member and saved; if
                // none matches, the unsaved object is returned and the caller must check its
                // fields.
                if (user.Search())
                {
                    rTPASSPORTINFO.ResetProperty();
                    rTPASSPORTINFO.USER_ID = user.User_ID.Value;
                    rTPASSPORTINFO.USER_NAME = user.User_Name;
                    rTPASSPORTINFO.USER_PASSPORT = user.User_Passport;
                    rTPASSPORTINFO.MEMBERSHIP_ID = memberShipId;
                    rTPASSPORTINFO.RTPASSPORTINFO_DESC = "小程序授权自动绑定合作商户平台账号";
                    rTPASSPORTINFO.PROVINCE_CODE = 0;
                    rTPASSPORTINFO.Insert();
                }
            }

            return rTPASSPORTINFO;
        }


        /// <summary>
        /// 获取商户管理权限
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static DataTable GetShopPermission(Transaction transaction, int userId)
        {
            // Joins the user's authorizations to shops and service areas; the left join keeps
            // shops that have no settlement bank data, with those columns null, and GROUP BY
            // removes duplicate rows.
            string strSql = string.Format(@"
                SELECT 
                    C.PROVINCE_CODE,C.SERVERPART_ID,C.SERVERPART_CODE,C.SERVERPART_NAME,
                    B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPNAME,B.SHOPSHORTNAME,B.SHOPREGION,
                    D.RECKONER_NAME,D.BANK_NAME,D.BANK_ACCOUNT
                FROM 
                    COOP_MERCHANT.T_RTAUTOTYPE A,
                    COOP_MERCHANT.T_SERVERPARTSHOP B 
                LEFT JOIN 
                    COOP_MERCHANT.T_BUSINESSSHOPCODE D 
                ON 
                    B.PROVINCE_CODE = D.PROVINCE_CODE AND B.SERVERPARTSHOP_ID = D.SERVERPARTSHOP_ID,
                    COOP_MERCHANT.T_SERVERPART C 
                WHERE 
                    A.PROVINCE_CODE = B.PROVINCE_CODE AND A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                    B.SERVERPART_ID = C.SERVERPART_ID AND B.PROVINCE_CODE = C.PROVINCE_CODE AND A.USER_ID = {0} 
               GROUP BY  
                    C.PROVINCE_CODE,C.SERVERPART_ID,C.SERVERPART_CODE,C.SERVERPART_NAME,
                    B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPNAME,B.SHOPSHORTNAME,B.SHOPREGION,
                    D.RECKONER_NAME,D.BANK_NAME,D.BANK_ACCOUNT", userId);
            RTAUTOTYPE rTAUTOTYPE = new RTAUTOTYPE(transaction);
            DataTable dt = rTAUTOTYPE.ExecuteDataTable(strSql, null);
            // （排序）
            dt.DefaultView.Sort = "PROVINCE_CODE,SERVERPART_CODE,SHOPSHORTNAME,SHOPREGION";
            return dt.DefaultView.ToTable();
        }

        /// <summary>
        /// 获取会员子模块授权权限x 
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="WeChat_AppId"></param>
        /// <returns></returns>
        public static JObject GetObjMemberModule(Transaction _Transaction, int membershipId, string WeChat_AppId)
        {
            JObject objMemberModule = new JObject();
            WECHATAPPSIGN wECHATAPPSIGN = GetAppGUIDByWeChat_AppId(_Transaction, WeChat_AppId);
            // If no sign matches the app ID, or it has no ID, an empty object is returned.
            if (wECHATAPPSIGN.PropertyObject != null)
            {
                if (wECHATAPPSIGN.WECHATAPPSIGN_ID != null)
                {
                    // The member's granted modules for this app's GUID, used as the lookup set for
                    // the loop below.
                    DataTable dtModulePermission = GetModulePermission(_Transaction, membershipId, wECHATAPPSIGN.APPGUID);
                    string strSql = string.Format(@"SELECT 
                        A.MODULE_PGUID,A.MODULE_GUID,MODULE_NAME 
                    FROM  
                        MOBILESERVICE_PLATFORM.T_MODULE A,
                        MOBILESERVICE_PLATFORM.T_MODULETYPE B 
                    WHERE 
                        A.MODULETYPE_ID = B.MODULETYPE_ID AND B.APPGUID = '{0}'", QuoteSqlText(wECHATAPPSIGN.APPGUID));

                    DataTable dtModule = wECHATAPPSIGN.ExecuteDataTable(strSql, null);

                    // A member with no granted modules gets an empty object, not a map of zeros;
                    // e.g. modules A and B with only A granted give {"A":1,"B":0}.
                    if (dtModulePermission.Rows.Count > 0)
                    {
                        foreach (DataRow item in dtModule.Rows)
                        {
                            string module_guid = item["MODULE_GUID"].ToString();
                            // Each module of the app is marked 1 if its GUID appears among the
                            // granted rows, otherwise 0.
                            if (dtModulePermission.Select("MODULE_GUID = '" + module_guid + "'").Length > 0)
                            {
                                objMemberModule[module_guid] = 1;
                            }
                            else
                            {
                                objMemberModule[module_guid] = 0;
                            }
                        }
                    }
                }

            }

            return objMemberModule;

        }

        /// <summary>
        /// 根据合作月ID获取应用
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="WeChat_AppId"></param>
        /// <returns></returns>
        public static WECHATAPPSIGN GetAppGUIDByWeChat_AppId(Transaction _Transaction, string WeChat_AppId)
        {
            // The search result is ignored; callers test PropertyObject or WECHATAPPSIGN_ID to
            // tell whether a sign was found.
            WECHATAPPSIGN wECHATAPPSIGN = new WECHATAPPSIGN(_Transaction);
            wECHATAPPSIGN.AddSearchParameter("WECHATAPP_APPID", WeChat_AppId);
            wECHATAPPSIGN.Search();
            return wECHATAPPSIGN;
        }

        /// <summary>
        /// 获取会员子模块权限
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="AppGUID"></param>
        /// <returns></returns>
        public static DataTable GetModulePermission(Transaction _Transaction, int membershipId, string AppGUID)
        {
            // Joins authority to module to module type so only grants for modules of this app's
            // GUID are returned for the member.
            string strSql = string.Format(@"
                SELECT 
                    A.MEMBERSHIP_ID,B.MODULE_ID,B.MODULE_GUID,C.APPGUID 
                FROM 
                    MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY A,
                    MOBILESERVICE_PLATFORM.T_MODULE B,
                    MOBILESERVICE_PLATFORM.T_MODULETYPE C 
                WHERE 
                    A.MODULE_ID = B.MODULE_ID AND B.MODULETYPE_ID = C.MODULETYPE_ID AND 
                    A.MEMBERSHIP_ID = {0} AND C.APPGUID  = '{1}'", membershipId, QuoteSqlText(AppGUID));
           SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP mEMBERSHIP = new SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP(_Transaction);
           return mEMBERSHIP.ExecuteDataTable(strSql, null);
        }

        /// <summary>
        /// 获取企业信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public static COMPANY GetCompanyInfo(Transaction transaction, int companyId)
        {
            // The Select result is ignored, so a missing company returns an object holding only
            // the requested ID and whatever defaults it starts with.
            COMPANY company = new COMPANY(transaction);
            company.COMPANY_ID = companyId;
            company.Select();

            return company;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string QuoteSqlText(string value)
        {
            // Doubling each single quote keeps the value inside its SQL string literal, e.g.
            // O'Brien becomes O''Brien; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion


    }
}
