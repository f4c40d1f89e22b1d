/*
 * Sends WeChat template messages to subscribers of a public account, and supports the WeChat calls
 * around them: access tokens and JS-API tickets cached in Redis, JS-SDK config signing, RSA
 * signing and miniprogram jump settings. Each push entry point resolves a WECHATPUBLICSIGN account
 * row and obtains a token. It then finds a PUSHMODULE template, fills a GROUPPUSHDETAIL with
 * keyword texts, selects RTWECHATPUSH recipients by SQL and calls CommonHelper.StartToSend for
 * each recipient. The message-style methods return a serialized JObject with Result_Code and
 * Result_Desc, while the order pushes return nothing and only write logs. GetJsonString and this
 * class's own StartToSend form a separate send path that posts the JSON body directly. The class
 * keeps no fields, and every method gets its Transaction or RedisHelper from the caller.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using RedisHelp;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using SuperMap.RealEstate.Web.UI.WebControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;
using SERVERPART = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds static helpers only. Database scope comes from the caller's Transaction, and Redis
    /// access uses the caller's RedisHelper or one created in GetAccessToken when none is given.
    /// </summary>
    public class WeChatPush
    {
        #region 御航通微信信息推送接口
        /// <summary>
        /// 增加一个推送主体
        /// </summary> 
        public static string WeChatPushMessage(Transaction _Transaction, WeChatPushModel weChatPushModel)
        {
            //返回值
            JObject _Result = new JObject();

            //方法名称
            string _Method = string.Empty;

            // Pushes one template to every active subscriber of the province's public account
            // whose subscription covers both this push module and the given service area.
            // Result_Code 200 is returned only when the service area or its province enum row is
            // not found. Once the area is found, the result is 100 with the completion text even
            // if no account, template or recipient matched.
            try
            {
                SERVERPART pART808 = new SERVERPART(_Transaction);
                // ServerpartIds is encrypted with ToEncrypt so the row can be found through
                // SERVERPART_ID_Encrypt. Select then loads the row, including the PROVINCE_CODE
                // and KeyID used below.
                pART808.SERVERPART_ID_Encrypt = weChatPushModel.PushParameterObject.ServerpartIds.ToEncrypt();
                if (pART808.Select())
                {
                    FieldEnum fieldEnum = new FieldEnum(_Transaction);
                    // The area's PROVINCE_CODE is the key of a FieldEnum row. That row's
                    // FieldEnum_Value is what the account code and the subscription PROVINCE_CODE
                    // are matched against.
                    fieldEnum.FieldEnum_ID = pART808.PROVINCE_CODE;
                    if (!fieldEnum.Select())
                    {
                        _Result["Result_Code"] = 200;
                        _Result["Result_Desc"] = "推送失败，服务区信息不存在！";

                        return _Result.ToString();
                    }

                    // Accounts are matched by substring, so any WECHATPUBLICSIGN_CODE that
                    // contains the province value qualifies. Only the first row returned is used,
                    // so the row order of FillCollection decides between several matches.
                    List<WECHATPUBLICSIGN> weChatPUBLICSIGN = new WECHATPUBLICSIGN(_Transaction).FillCollection($"WHERE WECHATPUBLICSIGN_CODE LIKE '%{fieldEnum.FieldEnum_Value}%'");
                    if (weChatPUBLICSIGN.Count > 0)
                    {
                        WECHATPUBLICSIGN _WECHATPUBLICSIGN = weChatPUBLICSIGN[0];

                        // _APPID is an empty TextBoxEx that is handed to GetAccessToken as its
                        // RefreshTime argument and later to CommonHelper.StartToSend.
                        // _access_token carries the token text into the same send call.
                        TextBoxEx _APPID = new TextBoxEx();
                        TextBoxEx _access_token = new TextBoxEx();

                        string _WECHATPUBLICSIGN_NAME = _WECHATPUBLICSIGN.WECHATPUBLICSIGN_NAME;
                        string _WECHATPUBLICSIGN_ID = _WECHATPUBLICSIGN.KeyID;
                        string _WECHAT_APPID = _WECHATPUBLICSIGN.WECHAT_APPID;
                        string _WECHAT_APPSECRET = _WECHATPUBLICSIGN.WECHAT_APPSECRET;

                        // The token comes from the Redis cache when present, and otherwise from
                        // CommonHelper.GetAccess (see GetAccessToken below). If that call fails it
                        // returns an empty string, and the flow still continues to the sends.
                        _access_token.Text = GetAccessToken(_APPID, _WECHAT_APPID, _WECHAT_APPSECRET);

                        PUSHMODULE pUSHMODULE = new PUSHMODULE(_Transaction);
                        // The template is found by the account key plus the caller's PushModule
                        // number. Its PUSHMODULE_NAME becomes _Method, which prefixes log text and
                        // names the push log. PUSHMODULE_CODE is matched inside subscription rows
                        // and passed as the first argument of CommonHelper.StartToSend.
                        pUSHMODULE.AddSearchParameter("WECHATPUBLICSIGN_ID", _WECHATPUBLICSIGN_ID);
                        pUSHMODULE.AddSearchParameter("PUSHMODULE_NUM", weChatPushModel.PushModule);
                        if (pUSHMODULE.Search())
                        {
                            _Method = pUSHMODULE.PUSHMODULE_NAME;

                            GROUPPUSHDETAIL groupPushDetail = new GROUPPUSHDETAIL(_Transaction);
                            // Only the five content slots are filled from the request; PUSH_TITLE
                            // and PUSH_LASTCONTENT are not set here.
                            groupPushDetail.PUSH_FIRSTCONTENT = weChatPushModel.PushContentObject.FisrtContent;
                            groupPushDetail.PUSH_SECONDCONTENT = weChatPushModel.PushContentObject.SecondContent;
                            groupPushDetail.PUSH_THIRDCONTENT = weChatPushModel.PushContentObject.ThirdContent;
                            groupPushDetail.PUSH_FOURTHCONTENT = weChatPushModel.PushContentObject.FourthContent;
                            groupPushDetail.PUSH_FIFTHCONTENT = weChatPushModel.PushContentObject.FifthContent;

                            List<RTWECHATPUSH> pUSHes = new List<RTWECHATPUSH>();

                            // WM_CONCAT returns every qualifying RTWECHATPUSH_ID as one
                            // comma-joined string in a single row, so the recipients can then be
                            // loaded with one IN list. A subscriber qualifies when it is active on
                            // this account and has an active detail row for this province. That
                            // row's PUSH_MODULE must contain the module code, and its
                            // SERVERPART_IDS must cover the area.
                            string strSQL = $@"
                                SELECT 
                                    WM_CONCAT(RTWECHATPUSH_ID) 
                                FROM 
                                    MOBILESERVICE_PLATFORM.T_RTWECHATPUSH A 
                                WHERE 
                                    WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN_ID} AND RTWECHATPUSH_STATE = 1 AND 
                                    EXISTS (SELECT 1 FROM MOBILESERVICE_PLATFORM.T_RTWECAHTPUSHDTAIL B 
                                    WHERE A.RTWECHATPUSH_ID = B.RTWECHATPUSH_ID AND B.RTWECAHTPUSHDTAIL_STATE = 1 AND 
                                        B.PUSH_MODULE LIKE '%{pUSHMODULE.PUSHMODULE_CODE}%' AND B.PROVINCE_CODE = {fieldEnum.FieldEnum_Value} AND 
                                        ',' || NVL(B.SERVERPART_IDS,{pART808.KeyID}) || ',' LIKE '%,{pART808.KeyID},%')";

                            // In the area test, both sides are wrapped in commas. With KeyID 34,
                            // SERVERPART_IDS '12,34' becomes ',12,34,', which matches '%,34,%',
                            // while '134' does not match. A NULL SERVERPART_IDS is replaced by 34
                            // itself, so a detail row without an area list matches every area of
                            // its province.
                            DataTable ids = new RTWECHATPUSH(_Transaction).ExecuteDataTable(strSQL);
                            // When nothing qualifies, WM_CONCAT yields NULL, which reads as an
                            // empty string through DBNull.ToString. The second query is then
                            // skipped and pUSHes stays empty.
                            if (ids.Rows.Count > 0 && ids.Rows[0][0].ToString() != "")
                            {
                                // The id list is inserted as it is, so '5,9,17' gives WHERE
                                // RTWECHATPUSH_ID IN (5,9,17).
                                pUSHes = new RTWECHATPUSH(_Transaction).FillCollection($"WHERE RTWECHATPUSH_ID IN ({ids.Rows[0][0].ToString()})");
                            }

                            if (pUSHes.Count > 0)
                            {
                                // A missing AppletAppId is replaced by a fixed id before any send,
                                // and the new value is written back into the caller's model
                                // object.
                                if (string.IsNullOrWhiteSpace(weChatPushModel.AppletAppId))
                                {
                                    weChatPushModel.AppletAppId = "YOUR_WECHAT_APPLET_APPID";
                                }

                                foreach (RTWECHATPUSH pUSH in pUSHes)
                                {
                                    #region 推送事件
                                    // Every recipient gets a miniprogram jump built from
                                    // AppletAppId and JumpUrl, with a fixed count of 3 and an
                                    // empty page url. AddPushLog records status 1 for each
                                    // recipient.
                                    CommonHelper.StartToSend(pUSHMODULE.PUSHMODULE_CODE, _access_token, pUSH, groupPushDetail, 3, _APPID, _WECHAT_APPID, _WECHAT_APPSECRET, "", GetMiniprogramSet(weChatPushModel.AppletAppId, weChatPushModel.JumpUrl));

                                    //插入推送通知
                                    CommonHelper.AddPushLog(_Transaction, _Method, pUSH.WECHAT_OPENID, pUSH.USER_NAME, pUSH.MOBILEPHONE_NUMBER, 1, groupPushDetail.PUSH_SECONDCONTENT, _WECHAT_APPID);
                                    #endregion
                                }
                            }
                        }
                    }

                    _Result["Result_Code"] = 100;
                    _Result["Result_Desc"] = "推送完成！";
                }
                else
                {
                    _Result["Result_Code"] = 200;
                    _Result["Result_Desc"] = "推送失败，服务区信息不存在！";
                }
            }
            catch (Exception ex)
            {
                // The log file name is the current yyyyMMdd date plus a suffix, so errors collect
                // in one file per day.
                LogUtil.WriteLog(null, _Method + $"推送错误：{ex.Message}", $"{System.DateTime.Now.ToString("yyyyMMdd")}_WeChatPushMessage");

                _Result["Result_Code"] = 100;
                _Result["Result_Desc"] = "" + _Method + $"推送错误：{ex.Message}";
            }

            return _Result.ToString();
        }

        /// <summary>
        /// 增加一个推送主体
        /// </summary> 
        public static string WeChatPushMessageByPhone(Transaction _Transaction, WeChatPushModel weChatPushModel)
        {
            //返回值
            JObject _Result = new JObject();

            //方法名称
            string _Method = string.Empty;

            // Pushes to the subscribers bound to a comma-separated list of phone numbers, on the
            // account chosen by the request's province code. It reports, per number, which pushes
            // succeeded, which failed and which had no subscriber. Unlike WeChatPushMessage, it
            // takes the province code directly, uses the caller's PushLineLength and logs each
            // send's returned outcome. It returns 200 when the account or template is missing and
            // 999 on an exception.
            try
            {
                // Both guards return before any database access. An empty phone list, a missing
                // parameter object, or a province code of zero or less yields Result_Code 200.
                if (string.IsNullOrWhiteSpace(weChatPushModel.PushPhoneNum))
                {
                    _Result["Result_Code"] = 200;
                    _Result["Result_Desc"] = "推送失败，手机号码不存在！";

                    return _Result.ToString();
                }

                if (weChatPushModel.PushParameterObject == null || weChatPushModel.PushParameterObject.ProvinceCode <= 0)
                {
                    _Result["Result_Code"] = 200;
                    _Result["Result_Desc"] = "推送失败，业主信息不存在！";

                    return _Result.ToString();
                }

                // The account is again matched by substring on its code, with the first row taken.
                // For example, province code 33 would also match a code that contains 330.
                List<WECHATPUBLICSIGN> weChatPUBLICSIGN = new WECHATPUBLICSIGN(_Transaction).FillCollection($"WHERE WECHATPUBLICSIGN_CODE LIKE '%{weChatPushModel.PushParameterObject.ProvinceCode.ToString()}%'");
                if (weChatPUBLICSIGN.Count > 0)
                {
                    WECHATPUBLICSIGN _WECHATPUBLICSIGN = weChatPUBLICSIGN[0];

                    TextBoxEx _APPID = new TextBoxEx();
                    TextBoxEx _access_token = new TextBoxEx();

                    string _WECHATPUBLICSIGN_NAME = _WECHATPUBLICSIGN.WECHATPUBLICSIGN_NAME;
                    string _WECHATPUBLICSIGN_ID = _WECHATPUBLICSIGN.KeyID;
                    string _WECHAT_APPID = _WECHATPUBLICSIGN.WECHAT_APPID;
                    string _WECHAT_APPSECRET = _WECHATPUBLICSIGN.WECHAT_APPSECRET;

                    _access_token.Text = GetAccessToken(_APPID, _WECHAT_APPID, _WECHAT_APPSECRET);

                    PUSHMODULE pUSHMODULE = new PUSHMODULE(_Transaction);
                    pUSHMODULE.AddSearchParameter("WECHATPUBLICSIGN_ID", _WECHATPUBLICSIGN_ID);
                    pUSHMODULE.AddSearchParameter("PUSHMODULE_NUM", weChatPushModel.PushModule);
                    if (pUSHMODULE.Search())
                    {
                        _Method = pUSHMODULE.PUSHMODULE_NAME;

                        GROUPPUSHDETAIL groupPushDetail = new GROUPPUSHDETAIL(_Transaction);
                        groupPushDetail.PUSH_FIRSTCONTENT = weChatPushModel.PushContentObject.FisrtContent;
                        groupPushDetail.PUSH_SECONDCONTENT = weChatPushModel.PushContentObject.SecondContent;
                        groupPushDetail.PUSH_THIRDCONTENT = weChatPushModel.PushContentObject.ThirdContent;
                        groupPushDetail.PUSH_FOURTHCONTENT = weChatPushModel.PushContentObject.FourthContent;
                        groupPushDetail.PUSH_FIFTHCONTENT = weChatPushModel.PushContentObject.FifthContent;

                        // _Result1 collects numbers in three comma-joined strings: index 0 holds
                        // successes, index 1 failures, and index 2 numbers with no active
                        // subscriber. Each entry starts null, so the first append adds no leading
                        // comma.
                        string[] _Result1 = new string[3];

                        // phoneNumber starts with every requested number and loses one each time a
                        // recipient is found for it. Whatever remains afterwards are numbers that
                        // no active subscription uses. Remove drops one occurrence per matched
                        // record, so a number given twice but bound once is still left over once.
                        List<string> phoneNumber = new List<string>(weChatPushModel.PushPhoneNum.Split(','));

                        // Quotes are doubled first, then each comma becomes ',' so the list turns
                        // into SQL string literals: 138,139 yields IN ('138','139'). Only active
                        // subscriptions on this account are returned, and a number bound to
                        // several subscribers returns several rows.
                        string strWhere = $"WHERE RTWECHATPUSH_STATE = 1 AND WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN_ID} AND MOBILEPHONE_NUMBER IN ('{weChatPushModel.PushPhoneNum.Replace("'", "''").Replace(",", "','")}')";

                        List<RTWECHATPUSH> pUSHes = new RTWECHATPUSH(_Transaction).FillCollection(strWhere);

                        if (pUSHes.Count > 0)
                        {
                            // A default app id is stored into the model when none is supplied. It
                            // is read only by the miniprogram branch below.
                            if (string.IsNullOrWhiteSpace(weChatPushModel.AppletAppId))
                            {
                                weChatPushModel.AppletAppId = "YOUR_WECHAT_APP_APPID";
                            }

                            foreach (RTWECHATPUSH pUSH in pUSHes)
                            {
                                #region 推送事件

                                bool isSuccess;
                                // PushAppletApp picks the jump type. When true, a miniprogram
                                // setting is built from AppletAppId and JumpUrl and the page url
                                // is empty. When false, JumpUrl goes into the page-url argument
                                // and no miniprogram setting is sent.
                                if (weChatPushModel.PushAppletApp)
                                {
                                    isSuccess = CommonHelper.StartToSend(pUSHMODULE.PUSHMODULE_CODE, _access_token, pUSH, groupPushDetail, weChatPushModel.PushContentObject.PushLineLength, _APPID, _WECHAT_APPID, _WECHAT_APPSECRET, "", GetMiniprogramSet(weChatPushModel.AppletAppId, weChatPushModel.JumpUrl));
                                }
                                else
                                {
                                    isSuccess = CommonHelper.StartToSend(pUSHMODULE.PUSHMODULE_CODE, _access_token, pUSH, groupPushDetail, weChatPushModel.PushContentObject.PushLineLength, _APPID, _WECHAT_APPID, _WECHAT_APPSECRET, weChatPushModel.JumpUrl);
                                }

                                //插入推送通知
                                CommonHelper.AddPushLog(_Transaction, _Method, pUSH.WECHAT_OPENID, pUSH.USER_NAME, pUSH.MOBILEPHONE_NUMBER, isSuccess ? 1 : 0, groupPushDetail.PUSH_SECONDCONTENT, _WECHAT_APPID);

                                #endregion

                                // The number is removed whatever the send outcome, so a failed
                                // send is reported as failed rather than as not pushed.
                                phoneNumber.Remove(pUSH.MOBILEPHONE_NUMBER);

                                if (isSuccess)
                                {
                                    // For example, numbers 111,222,333, where 111 is sent, 222
                                    // fails and 333 has no record, end with index 0 '111', index 1
                                    // '222', and 333 still in phoneNumber.
                                    _Result1[0] += (string.IsNullOrWhiteSpace(_Result1[0]) ? "" : ",") + pUSH.MOBILEPHONE_NUMBER;
                                }
                                else
                                {
                                    _Result1[1] += (string.IsNullOrWhiteSpace(_Result1[1]) ? "" : ",") + pUSH.MOBILEPHONE_NUMBER;
                                }
                                LogUtil.WriteLog(null, _Method + $"推送{(pUSH.USER_NAME)}【{(pUSH.MOBILEPHONE_NUMBER)}】{(isSuccess ? "成功" : "失败")}", $"{System.DateTime.Now.ToString("yyyyMMdd")}_WeChatPushMessage");

                            }

                        }

                        // Each leftover number gets a push-log row with status -1 and an empty
                        // open id and name, beside the 1 or 0 statuses written for real sends. All
                        // leftovers also share one combined log line.
                        if (phoneNumber.Count > 0)
                        {
                            foreach (string phone in phoneNumber)
                            {
                                _Result1[2] += (string.IsNullOrWhiteSpace(_Result1[2]) ? "" : ",") + phone;
                                //插入推送通知
                                CommonHelper.AddPushLog(_Transaction, _Method, string.Empty, string.Empty, phone, -1, groupPushDetail.PUSH_SECONDCONTENT, _WECHAT_APPID);
                            }

                            LogUtil.WriteLog(null, $"{string.Join(",", phoneNumber)}未授权【{_Method}】的推送权限", $"{System.DateTime.Now.ToString("yyyyMMdd")}_WeChatPushMessage");
                        }

                        _Result["Result_Code"] = 100;
                        // Result_Desc joins only the non-empty parts, so the example above gives
                        // 111推送成功！222推送失败！333未推送！. Result_Code is 100 whenever the template was
                        // found, even if every send failed.
                        _Result["Result_Desc"] = (string.IsNullOrWhiteSpace(_Result1[0]) ? "" : $"{_Result1[0]}推送成功！") + (string.IsNullOrWhiteSpace(_Result1[1]) ? "" : $"{_Result1[1]}推送失败！") + $"{(string.IsNullOrWhiteSpace(_Result1[2]) ? "" : $"{_Result1[2]}未推送！")}";
                    }
                    else
                    {
                        _Result["Result_Code"] = 200;
                        // _Method is still empty on this path, because it is set only after the
                        // template is found.
                        _Result["Result_Desc"] = $"{_Method}推送失败，找不到推送模板信息！";
                    }
                }
                else
                {
                    _Result["Result_Code"] = 200;
                    _Result["Result_Desc"] = $"{_Method}推送失败，找不到公众号信息！";
                }
            }
            catch (Exception ex)
            {
                // An exception gives 999. _Method holds the template name only if the failure
                // happened after the template lookup.
                _Result["Result_Code"] = 999;
                _Result["Result_Desc"] = $"{_Method}推送错误：{ex.Message}";

                LogUtil.WriteLog(null, _Method + $"推送错误：{ex.Message}", $"{System.DateTime.Now.ToString("yyyyMMdd")}_WeChatPushMessage");
            }

            return _Result.ToString();
        }

        /// <summary>
        /// 增加一个推送主体
        /// </summary> 
        public static string WeChat_SendMessage(Transaction _Transaction, string SecondContent, string PushModule = "RunningBulletin", string PushUrl = "", string FirstContent = "收银数据传输系统")
        {
            //返回值
            JObject _Result = new JObject();

            // Sends a short alert to the account row with WECHATPUBLICSIGN_ID 3. The title slot is
            // FirstContent, the second slot is the alert text and the third is the current time.
            // Recipients are all active subscribers of that account whose active detail rows list
            // the module code, with no province or area filter.
            try
            {
                WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(_Transaction);
                _WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID = 3;
                if (_WECHATPUBLICSIGN.Select())
                {
                    TextBoxEx _APPID = new TextBoxEx();
                    TextBoxEx _access_token = new TextBoxEx();

                    string _WECHATPUBLICSIGN_NAME = _WECHATPUBLICSIGN.WECHATPUBLICSIGN_NAME;
                    string _WECHATPUBLICSIGN_ID = _WECHATPUBLICSIGN.KeyID;
                    string _WECHAT_APPID = _WECHATPUBLICSIGN.WECHAT_APPID;
                    string _WECHAT_APPSECRET = _WECHATPUBLICSIGN.WECHAT_APPSECRET;

                    _access_token.Text = GetAccessToken(_APPID, _WECHAT_APPID, _WECHAT_APPSECRET);

                    // An empty alert gets a fixed default text, which also feeds the default page
                    // url below.
                    if (string.IsNullOrEmpty(SecondContent))
                    {
                        SecondContent = "socket通讯出现异常";
                    }

                    PUSHMODULE _PUSHMODULE = new PUSHMODULE(_Transaction);
                    _PUSHMODULE.AddSearchParameter("WECHATPUBLICSIGN_ID", _WECHATPUBLICSIGN_ID);
                    _PUSHMODULE.AddSearchParameter("PUSHMODULE_NUM", PushModule);
                    if (_PUSHMODULE.Search())
                    {
                        GROUPPUSHDETAIL _GROUPPUSHDETAIL = new GROUPPUSHDETAIL(_Transaction);
                        _GROUPPUSHDETAIL.PUSH_FIRSTCONTENT = FirstContent;
                        // Texts over 30 characters are cut to 30 followed by '...', so a
                        // 35-character message shows its first 30 characters and the ellipsis.
                        // Texts of 30 or fewer pass unchanged. The untruncated text is still used
                        // in the default page url.
                        _GROUPPUSHDETAIL.PUSH_SECONDCONTENT = SecondContent.Length > 30 ? $"{SecondContent.Substring(0, 30)}..." : SecondContent;
                        _GROUPPUSHDETAIL.PUSH_THIRDCONTENT = System.DateTime.Now.ToString();

                        List<RTWECHATPUSH> pUSHes = new List<RTWECHATPUSH>();

                        // This is the same WM_CONCAT collection as in WeChatPushMessage. Here the
                        // detail table is named without the schema prefix, and only the detail
                        // state and module code are checked.
                        string strSQL = $@"
                            SELECT 
                                WM_CONCAT(RTWECHATPUSH_ID) AS RTWECHATPUSH_ID
                            FROM 
                                MOBILESERVICE_PLATFORM.T_RTWECHATPUSH A 
                            WHERE 
                                WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN_ID} AND RTWECHATPUSH_STATE = 1 AND 
                                EXISTS (SELECT 1 FROM T_RTWECAHTPUSHDTAIL B 
                                WHERE A.RTWECHATPUSH_ID = B.RTWECHATPUSH_ID AND 
                                    RTWECAHTPUSHDTAIL_STATE = 1 AND PUSH_MODULE LIKE '%{_PUSHMODULE.PUSHMODULE_CODE}%')";

                        DataTable ids = new RTWECHATPUSH(_Transaction).ExecuteDataTable(strSQL);

                        if (ids.Rows.Count > 0 && ids.Rows[0][0].ToString() != "")
                        {
                            pUSHes = new RTWECHATPUSH(_Transaction).FillCollection($"WHERE RTWECHATPUSH_ID IN ({ids.Rows[0][0].ToString()})");
                        }

                        if (pUSHes.Count > 0)
                        {
                            if (string.IsNullOrWhiteSpace(PushUrl))
                            {
                                // The default page url carries the full alert text, encoded with
                                // HttpUtility.UrlEncode so that spaces and non-ASCII text survive
                                // in the query string.
                                PushUrl = $"https://bulletin.example/Public/Bulletin/index.html?LogContent={HttpUtility.UrlEncode(SecondContent)}";
                            }

                            // This runs only when the module's code equals RunningBulletin. A
                            // second PUSHMODULE search then uses that code as PUSHMODULE_NUM on
                            // the same account and, when found, adopts that row's PUSHMODULE_CODE.
                            // Any other code keeps the first lookup's value.
                            if (_PUSHMODULE.PUSHMODULE_CODE == "RunningBulletin")
                            {
                                PUSHMODULE pUSHMODULE = new PUSHMODULE(_Transaction);
                                pUSHMODULE.AddSearchParameter("WECHATPUBLICSIGN_ID", _WECHATPUBLICSIGN_ID);
                                pUSHMODULE.AddSearchParameter("PUSHMODULE_NUM", _PUSHMODULE.PUSHMODULE_CODE);
                                if (pUSHMODULE.Search())
                                {
                                    _PUSHMODULE.PUSHMODULE_CODE = pUSHMODULE.PUSHMODULE_CODE;
                                }
                            }

                            foreach (RTWECHATPUSH pUSH in pUSHes)
                            {
                                #region 推送事件
                                // A fixed count of 3 and the page url are passed, with no
                                // miniprogram setting. Each recipient is logged with status 1
                                // under a name built from FirstContent.
                                CommonHelper.StartToSend(_PUSHMODULE.PUSHMODULE_CODE, _access_token, pUSH, _GROUPPUSHDETAIL, 3, _APPID, _WECHAT_APPID, _WECHAT_APPSECRET, PushUrl);

                                //插入推送通知
                                CommonHelper.AddPushLog(_Transaction, $"{FirstContent}异常预警", pUSH.WECHAT_OPENID, pUSH.USER_NAME, pUSH.MOBILEPHONE_NUMBER, 1, _GROUPPUSHDETAIL.PUSH_SECONDCONTENT, _WECHAT_APPID);
                                #endregion
                            }
                        }
                    }
                }

                _Result["Result_Code"] = 100;
                _Result["Result_Desc"] = "推送完成！";
            }
            catch (Exception ex)
            {
                // Errors go to a daily log file with the _RunningBulletin suffix.
                LogUtil.WriteLog(null, $"系统运行简报推送错误：{ex.Message}", $"{System.DateTime.Now.ToString("yyyyMMdd")}_RunningBulletin");

                _Result["Result_Code"] = 100;
                _Result["Result_Desc"] = $"系统运行简报推送错误：{ex.Message}";
            }

            return _Result.ToString();
        }

        /// <summary>
        /// 组合城jsonstring
        /// </summary>
        /// <param name="openid"></param>
        /// <param name="url"></param>
        /// <param name="TotalRowCount"></param>
        /// <returns></returns>
        public static string GetJsonString(string SendType, string openid, string url, string PushDetailList, int TotalRowCount, string miniprogram = "")
        {
            // Builds the template-message body by string concatenation: touser, template_id taken
            // from SendType, url, an optional miniprogram object, and data holding first, keyword1
            // up to the requested count, and remark. Only the first GROUPPUSHDETAIL parsed from
            // PushDetailList is used. Values are inserted without JSON escaping, so the texts must
            // not contain quotes or backslashes if the body is to stay valid JSON.
            string POST = string.Empty;
            string str = string.Empty;
            string last = string.Empty;

            //组合发送格式
            List<GROUPPUSHDETAIL> details = JsonHelper.JSONStringToListUTC<GROUPPUSHDETAIL>(PushDetailList);
            // With an empty list nothing is added before the closing braces, so the method returns
            // just "}}".
            if (details.Count > 0)
            {
                GROUPPUSHDETAIL groupPushDetail = details[0];

                #region 组合发送内容
                // first and remark are coloured #fc6e4b and each keyword #173177. Every entry
                // before remark is followed by a comma, and remark, which has none, ends the data
                // members.
                str += "\"first\": {\"value\":\"" + groupPushDetail.PUSH_TITLE + "\",\"color\":\"#fc6e4b\"},";

                // TotalRowCount sets how many keyword slots are written, in order. A count of 3
                // gives keyword1 to keyword3 from the first to third contents, and 0 leaves only
                // first and remark. Counts above 5 still stop at keyword5, because the switch has
                // no case past 4.
                for (int i = 0; i < TotalRowCount; i++)
                {
                    switch (i)
                    {
                        case 0:
                            str += "\"keyword1\": {\"value\":\"" + groupPushDetail.PUSH_FIRSTCONTENT + "\",\"color\":\"#173177\"},";
                            break;
                        case 1:
                            str += "\"keyword2\": {\"value\":\"" + groupPushDetail.PUSH_SECONDCONTENT + "\",\"color\":\"#173177\"},";
                            break;
                        case 2:
                            str += "\"keyword3\": {\"value\":\"" + groupPushDetail.PUSH_THIRDCONTENT + "\",\"color\":\"#173177\"},";
                            break;
                        case 3:
                            str += "\"keyword4\": {\"value\":\"" + groupPushDetail.PUSH_FOURTHCONTENT + "\",\"color\":\"#173177\"},";
                            break;
                        case 4:
                            str += "\"keyword5\": {\"value\":\"" + groupPushDetail.PUSH_FIFTHCONTENT + "\",\"color\":\"#173177\"},";
                            break;
                    }
                }

                // A null or empty PUSH_LASTCONTENT gives an empty remark value; the remark entry
                // is never omitted.
                if (!string.IsNullOrEmpty(groupPushDetail.PUSH_LASTCONTENT))
                {
                    last = groupPushDetail.PUSH_LASTCONTENT;
                }

                str += "\"remark\": {\"value\":\"" + last + "\",\"color\":\"#fc6e4b\"}";
                #endregion

                // miniprogram is embedded raw rather than quoted, so it must already be a JSON
                // object such as GetMiniprogramSet returns. An empty string leaves the key out.
                if (string.IsNullOrEmpty(miniprogram))
                {
                    POST += "{\"touser\":\"" + openid + "\",\"template_id\":\"" + SendType + "\",\"url\":\"" + url + "\",\"data\":{";
                }
                else
                {
                    POST += "{\"touser\":\"" + openid + "\",\"template_id\":\"" + SendType + "\",\"url\":\"" + url + "\",\"miniprogram\":" + miniprogram + ",\"data\":{";
                }
            }

            // For example, count 1 with title T, first content A and no last content gives touser,
            // template_id and url, then data with first T, keyword1 A and an empty remark, closed
            // by the two braces added here.
            POST += str + "}}";

            return POST;
        }

        public static string StartToSend(Transaction _Transaction, string SendType, string access_token, RTWECHATPUSH _RTWECHATPUSH, string PushDetailList, int TotalRowCount, string _AppID, string SendUrl, string miniprogram)
        {
            //返回值
            JObject _Result = new JObject();

            try
            {
                // Posts one template message for a recipient, using GetJsonString and the access
                // token in the query string. Result_Code 100 is set only for errcode 0. Errcode
                // 40001 makes the method fetch a new token through GetAccessToken(Transaction,
                // AppID) and call itself again with it. If that fetch fails, its JSON is returned
                // instead. Other non-zero errcodes leave _Result without members, so "{}" is
                // returned.
                string POST = string.Empty;

                POST = GetJsonString(SendType, _RTWECHATPUSH.WECHAT_OPENID, SendUrl, PushDetailList, TotalRowCount, miniprogram);

                //获取返回值
                JObject PushStatus = (JObject)JsonConvert.DeserializeObject(HttpUtil.HttpUrlPost(POST, "https://api.weixin.qq.com/cgi-bin/message/template/send?access_token=" + access_token, "application/x-www-form-urlencoded", 0, SecurityProtocolType.SystemDefault));

                if (PushStatus["errcode"].ToString() != "0")
                {
                    if (PushStatus["errcode"].ToString() == "40001")
                    {
                        string s = GetAccessToken(_Transaction, _AppID);

                        JObject aa = JObject.Parse(s);
                        if (aa["Result_Code"].ToString() == "100")
                        {
                            access_token = aa["Access_Token"].ToString();

                            StartToSend(_Transaction, SendType, access_token, _RTWECHATPUSH, PushDetailList, TotalRowCount, _AppID, SendUrl, miniprogram);
                        }
                        else
                        {
                            return s;
                        }
                    }
                }
                else
                {
                    _Result["Result_Code"] = 100;
                    _Result["Result_Desc"] = "推送成功！";
                }
            }
            catch (Exception ex)
            {
                // Any exception rolls back the caller's transaction before 999 is returned, so a
                // failed send also discards the caller's uncommitted database work.
                _Transaction.Rollback();

                ex = ex ?? ex.InnerException;

                _Result["Result_Code"] = 999;
                _Result["Result_Desc"] = $"推送失败！{ex.Message}";

                ErrorLogHelper.Write(ex, "StartToSend", _Result.ToString());
            }

            return _Result.ToString();
        }

        public static string GetAccessToken(TextBoxEx RefreshTime, string _WECHAT_APPID, string _WECHAT_APPSECRET, RedisHelper redisHelper = null)
        {
            // Returns the token cached in Redis under AccessTokenWithAPPID plus the app id, or
            // fetches one with CommonHelper.GetAccess and stores it under that key. A key that
            // holds an empty string counts as a miss. When no RedisHelper is passed, one is
            // created with the argument 7. Exceptions are logged, and the method returns whatever
            // token it has so far, which is empty if the failure came before a fetch.
            string access_Token = "";

            try
            {
                if (redisHelper == null)
                {
                    redisHelper = new RedisHelper(7);
                }

                if (redisHelper.KeyExists("AccessTokenWithAPPID" + _WECHAT_APPID))
                {
                    access_Token = redisHelper.StringGet("AccessTokenWithAPPID" + _WECHAT_APPID);

                    if (!string.IsNullOrEmpty(access_Token))
                    {
                        return access_Token;
                    }
                }

                access_Token = CommonHelper.GetAccess(RefreshTime, _WECHAT_APPID, _WECHAT_APPSECRET);

                // GetJsapiTicket writes to this same key when it refreshes a token, so both paths
                // share one cached token per app id.
                redisHelper.StringSet("AccessTokenWithAPPID" + _WECHAT_APPID, access_Token);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex, "", $"{DateTime.Now.ToString("yyyyMMdd")}_GetAccessToken");
            }

            return access_Token;
        }

        /// <summary>
        /// 获取 access_token
        /// </summary>
        /// <returns></returns>
        public static string GetAccessToken(Transaction transaction, RedisHelper redisHelper, string appId, string sourcePlatform)
        {
            // Looks up the app secret for appId, then reuses the cached-token overload above with
            // the caller's RedisHelper.
            string accessToken = "";

            // txtAccessTime only fills the RefreshTime argument of the overload above.
            TextBoxEx txtAccessTime = new TextBoxEx();

            // sourcePlatform is matched case-insensitively. minprogram reads the secret from
            // WECHATAPPSIGN and publicprogram reads it from WECHATPUBLICSIGN. Any other value, or
            // a missing row, returns an empty string.
            switch (sourcePlatform.ToLower())
            {
                //微信小程序
                case "minprogram":
                    WECHATAPPSIGN _WECHATAPPSIGN = new WECHATAPPSIGN(transaction);
                    _WECHATAPPSIGN.AddSearchParameter("WECHATAPP_APPID", appId);
                    if (_WECHATAPPSIGN.Search())
                    {
                        accessToken = GetAccessToken(txtAccessTime, appId, _WECHATAPPSIGN.WECHATAPP_APPSECRET, redisHelper);
                    }
                    break;
                //微信公众号
                case "publicprogram":
                    WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(transaction);
                    _WECHATPUBLICSIGN.AddSearchParameter("WECHAT_APPID", appId);
                    if (_WECHATPUBLICSIGN.Search())
                    {
                        accessToken = GetAccessToken(txtAccessTime, appId, _WECHATPUBLICSIGN.WECHAT_APPSECRET, redisHelper);
                    }
                    break;
                default:
                    break;
            }

            return accessToken;
        }

        public static string GetAccessToken(Transaction _Transaction, string AppID)
        {
            JObject _Result = new JObject();

            // Fetches a new token directly from the WeChat token endpoint with the account's
            // stored secret, without reading or writing the Redis cache. The outcome is wrapped as
            // JSON: 100 with Access_Token on success, the numeric errcode with errmsg on a WeChat
            // error, or 999 when the account is missing or an exception occurs.
            try
            {
                WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(_Transaction);
                _WECHATPUBLICSIGN.AddSearchParameter("WECHAT_APPID", AppID);
                if (_WECHATPUBLICSIGN.Search())
                {
                    #region 获取Access_Token
                    HttpWebRequest objHttpWebRequest = (HttpWebRequest)WebRequest.Create(
                        $"https://api.weixin.qq.com/cgi-bin/token?grant_type=client_credential&appid={_WECHATPUBLICSIGN.WECHAT_APPID}&secret={_WECHATPUBLICSIGN.WECHAT_APPSECRET}"
                        );
                    objHttpWebRequest.Method = "get";
                    // The response body is read in full and parsed as one JSON object.
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(((HttpWebResponse)objHttpWebRequest.GetResponse()).GetResponseStream()))
                    {
                        JObject aa = (JObject)JsonConvert.DeserializeObject(sr.ReadToEnd());

                        // Success means errcode parses to 0 through TryParseToDecimal; the error
                        // branch copies that parsed value into Result_Code.
                        if (((JObject)aa)["errcode"].TryParseToDecimal() == 0)
                        {
                            _Result["Result_Code"] = 100;
                            _Result["Result_Desc"] = "获取成功！";
                            _Result["Access_Token"] = aa["access_token"].ToString();
                        }
                        else
                        {
                            _Result["Result_Code"] = ((JObject)aa)["errcode"].TryParseToDecimal();
                            _Result["Result_Desc"] = "获取失败！" + aa["errmsg"].ToString();
                        }

                        sr.Close();
                    }
                    #endregion
                }
                else
                {
                    _Result["Result_Code"] = 999;
                    _Result["Result_Desc"] = $"获取失败，未找到相应公众号配置信息！";
                }
            }
            catch (Exception ex)
            {
                // An exception rolls back the caller's transaction, as in StartToSend.
                _Transaction.Rollback();

                ex = ex ?? ex.InnerException;

                _Result["Result_Code"] = 999;
                _Result["Result_Desc"] = $"获取access_token失败！{ex.Message}";

                ErrorLogHelper.Write(ex, "GetAccessToken", _Result.ToString());
            }

            return _Result.ToString();
        }

        /// <summary>
        /// 获取JSApi的ticket
        /// </summary>
        /// <returns></returns>
        public static string GetJsapiTicket(Transaction transaction, RedisHelper redisHelper, string appId, string accessToken, string sourcePlatform, bool fromRedis)
        {
            string ticket = "";

            try
            {
                // Returns a JS-API ticket. It reuses the ticket cached in Redis when fromRedis is
                // true and the ticket has not expired, and otherwise requests one with the given
                // access token. A successful reply is cached whole, with curTime added. Errcodes
                // 40001, 40014, 41001 and 42001 make it fetch a new access token for the platform,
                // store that token under the shared AccessTokenWithAPPID key and call itself with
                // fromRedis false. Any other outcome, or an exception, returns an empty string.
                string key = $"JsapiTicketWithAPPID{appId}";
                if (fromRedis && redisHelper.KeyExists(key))
                {
                    JObject param = JObject.Parse(redisHelper.StringGet(key));
                    DateTime curTime = Convert.ToDateTime(param["curTime"]);

                    // A cached ticket stays valid until curTime plus expires_in seconds. Saved at
                    // 10:00:00 with expires_in 7200, it is returned until 12:00:00, and after that
                    // a new one is requested. curTime is written with DateTime.ToString and read
                    // back with Convert.ToDateTime, so both use the current culture.
                    if (curTime.AddSeconds(param["expires_in"].TryParseToInt()) > DateTime.Now)
                    {
                        return param["ticket"].ToString();
                    }
                }
                string strRtn = HttpUtil.HttpUrlGet(
                    $"https://api.weixin.qq.com/cgi-bin/ticket/getticket?access_token={accessToken}&type=jsapi", "application/x-www-form-urlencoded", 0
                 );
                // The raw reply is logged with the ticket value replaced by *** through the regex,
                // so the log keeps errcode and expires_in but not the ticket.
                LogUtil.WriteLog(Regex.Replace(strRtn, "\"ticket\"\\s*:\\s*\"[^\"]*\"", "\"ticket\":\"***\""));

                JObject jObject = JObject.Parse(strRtn);

                if (jObject["errcode"].ToString() == "0")
                {
                    ticket = jObject["ticket"].ToString();
                    // curTime is added before caching so the expiry check above has a start time;
                    // expires_in comes from the WeChat reply itself.
                    jObject["curTime"] = DateTime.Now.ToString();
                    redisHelper.StringSet(key, jObject.ToString());
                }
                else if (jObject["errcode"].ToString() == "40001" || jObject["errcode"].ToString() == "40014" || jObject["errcode"].ToString() == "41001" || jObject["errcode"].ToString() == "42001")
                {
                    TextBoxEx txtAccessTime = new TextBoxEx();
                    switch (sourcePlatform.ToLower())
                    {
                        //微信小程序
                        case "minprogram":
                            WECHATAPPSIGN _WECHATAPPSIGN = new WECHATAPPSIGN(transaction);
                            _WECHATAPPSIGN.AddSearchParameter("WECHATAPP_APPID", appId);
                            if (_WECHATAPPSIGN.Search())
                            {
                                // The new token is fetched directly, not through the cache, and is
                                // then written to the cache so that GetAccessToken callers see it
                                // as well.
                                accessToken = CommonHelper.GetAccess(txtAccessTime, appId, _WECHATAPPSIGN.WECHATAPP_APPSECRET);

                                redisHelper.StringSet("AccessTokenWithAPPID" + appId, accessToken);

                                ticket = GetJsapiTicket(transaction, redisHelper, appId, accessToken, sourcePlatform, false);
                            }
                            break;
                        //微信公众号
                        case "publicprogram":
                            WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(transaction);
                            _WECHATPUBLICSIGN.AddSearchParameter("WECHAT_APPID", appId);
                            if (_WECHATPUBLICSIGN.Search())
                            {
                                accessToken = CommonHelper.GetAccess(txtAccessTime, appId, _WECHATPUBLICSIGN.WECHAT_APPSECRET);

                                // Same refresh as the miniprogram branch, with the secret taken
                                // from the public account row instead.
                                redisHelper.StringSet("AccessTokenWithAPPID" + appId, accessToken);

                                ticket = GetJsapiTicket(transaction, redisHelper, appId, accessToken, sourcePlatform, false);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex, "", $"{DateTime.Now.ToString("yyyyMMdd")}_GetJsapiTicket");
            }

            return ticket;
        }

        public static string GetConfigSignature(SignatureModel signatureModel)
        {
            #region 组合sha1加密字符串
            string sha1 = "";

            // Joins the non-empty fields as key=value pairs with &, in the fixed order
            // jsapi_ticket, noncestr, timestamp, url, and hashes the result with
            // SHA1Util.SHA1Signature. Empty fields are left out entirely rather than written with
            // an empty value. If an exception occurs before hashing finishes, the partly built,
            // unhashed string is returned.
            try
            {
                if (!string.IsNullOrWhiteSpace(signatureModel.jsapi_ticket))
                {
                    sha1 += (sha1 == "" ? "" : "&") + "jsapi_ticket=" + signatureModel.jsapi_ticket;
                }

                if (!string.IsNullOrWhiteSpace(signatureModel.noncestr))
                {
                    sha1 += (sha1 == "" ? "" : "&") + "noncestr=" + signatureModel.noncestr;
                }

                if (!string.IsNullOrWhiteSpace(signatureModel.timestamp))
                {
                    sha1 += (sha1 == "" ? "" : "&") + "timestamp=" + signatureModel.timestamp;
                }

                if (!string.IsNullOrWhiteSpace(signatureModel.url))
                {
                    // Only the part of the url before # is signed. Ticket t, noncestr n, timestamp
                    // 1 and url page?a=1#top give
                    // jsapi_ticket=t&noncestr=n&timestamp=1&url=page?a=1 before hashing.
                    sha1 += (sha1 == "" ? "" : "&") + "url=" + signatureModel.url.Split('#')[0]; ;
                }

                sha1 = SHA1Util.SHA1Signature(sha1);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex, "", $"{DateTime.Now.ToString("yyyyMMdd")}_GetConfigSignature");
            }
            #endregion

            return sha1;
        }

        /// <summary>
        /// C#生成RSA签名
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string GenerateSign(String parameters)
        {
            // Signs the parameters with the PEM key from AppSettings.PemPrivateKey and returns the
            // signature as Base64. The key is parsed again on every call.
            return Convert.ToBase64String(GenerateSignature(LoadPrivateKey(AppSettings.PemPrivateKey), parameters));
        }

        /// <summary>
        /// 用于加载密钥，BouncyCastle只能接受openssl来生成的rsa密钥，因此需要用openssl生成pcks1格式的rsa密钥
        /// </summary>
        /// <param name="pemKey"></param>
        /// <returns></returns>
        public static AsymmetricKeyParameter LoadPrivateKey(string pemKey)
        {
            // PemReader.ReadObject returns an AsymmetricCipherKeyPair for a PEM that holds a full
            // key pair, and its private half is returned. A PEM that decodes to a single
            // AsymmetricKeyParameter is returned as it is. Any other result, including null for
            // text without a PEM block, throws.
            using (StringReader sr = new StringReader(pemKey))
            {
                var pemReader = new PemReader(sr);

                var keyObj = pemReader.ReadObject();

                var keyPair = keyObj as AsymmetricCipherKeyPair; //openssl 生成的rsa密钥需要使用这种转换，否则会报无效密钥异常

                if (keyPair != null)
                {
                    return keyPair.Private;
                }

                var privateKey = keyObj as AsymmetricKeyParameter;//pkcs1 格式的密钥可以直接转换

                if (privateKey != null)
                {
                    return privateKey;
                }

                throw new Exception("Invalid private key format");
            }
        }

        public static byte[] GenerateSignature(AsymmetricKeyParameter privateKey, string data)
        {
            // The text is signed as UTF-8 bytes with SHA256withRSA. Init(true, ...) selects
            // signing, which requires a private key.
            var bytesToSign = UTF8Encoding.UTF8.GetBytes(data);

            var signer = SignerUtilities.GetSigner("SHA256withRSA");

            signer.Init(true, privateKey);

            signer.BlockUpdate(bytesToSign, 0, bytesToSign.Length);

            return signer.GenerateSignature();
        }

        /// <summary>
        /// 生成小程序跳转内容
        /// </summary>
        /// <param name="wechatappAppId"></param>
        /// <param name="wechatappPath"></param>
        /// <param name="CheckID"></param>
        /// <returns></returns>
        public static string GetMiniprogramSet(string wechatappAppId, string wechatappPath, string CheckID)
        {
            // Produces JSON with appid and a pagepath of the form path?id=CheckID. Callers pass a
            // CheckID that starts with &, so pages/orderDetail/main with
            // &orderInternal=12&type=0&propelling=1 becomes
            // pages/orderDetail/main?id=&orderInternal=12&type=0&propelling=1: an empty id
            // followed by the real parameters.
            string _wechatappPath = wechatappPath;
            JObject jObject = new JObject();
            jObject["appid"] = wechatappAppId;
            jObject["pagepath"] = _wechatappPath + "?id=" + CheckID;

            return jObject.ToString();
        }

        /// <summary>
        /// 生成小程序跳转内容
        /// </summary>
        /// <param name="wechatappAppId"></param>
        /// <param name="wechatappPath"></param>
        /// <returns></returns>
        public static string GetMiniprogramSet(string wechatappAppId, string wechatappPath)
        {
            // Same JSON without an added query string; pagepath is the given path unchanged, and
            // it may carry its own query.
            string _wechatappPath = wechatappPath;
            JObject jObject = new JObject();
            jObject["appid"] = wechatappAppId;
            jObject["pagepath"] = _wechatappPath;

            return jObject.ToString();
        }
        /// <summary>
        /// 推送新订单提醒
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="goodsdeliverModel"></param>
        public static void PushNewOrderMessage(Transaction transaction, GOODSDELIVERModel goodsdeliverModel, bool isTest = false)
        {
            // Notifies the supplier's subscribers of a new delivery order on account 3. The five
            // keyword slots hold staff name and phone, the amount in yuan, the delivery date, the
            // order code and a goods summary, and a miniprogram jump leads to the order detail
            // page. Failures are written to the daily _PushNewOrderMessage log and are not
            // rethrown.
            if (goodsdeliverModel == null)
            {
                LogUtil.WriteLog(null, $"新订单通知推送失败：订单信息缺失！", $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
                return;
            }
            try
            {
                LogUtil.WriteLog(null, $"新订单通知开始推送！", $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
                WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(transaction);
                _WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID = 3;
                if (_WECHATPUBLICSIGN.Select())
                {
                    TextBoxEx _APPID = new TextBoxEx();
                    TextBoxEx _access_token = new TextBoxEx();
                    // This token comes straight from CommonHelper.GetAccess on every call, without
                    // the Redis cache that GetAccessToken uses.
                    _access_token.Text = CommonHelper.GetAccess(_APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET);

                    DataTable pushModuleDt = new PUSHMODULE(transaction).FillDataTable($"WHERE WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                    DataTable goodsDetailDt = new GOODSDELIVERDETAIL(transaction).FillDataTable($"WHERE GOODSDELIVER_ID = {goodsdeliverModel.GOODSDELIVER_ID}");
                    // The NewOrder template must exist on the account. Otherwise DataTable.Select
                    // returns an empty array, [0] throws, and the catch logs a push failure.
                    string pushModuleCode = pushModuleDt.Select("PUSHMODULE_NUM = 'NewOrder'")[0]["PUSHMODULE_CODE"].ToString();

                    if (goodsDetailDt.Rows.Count > 0)
                    {
                        GROUPPUSHDETAIL _GROUPPUSHDETAIL = new GROUPPUSHDETAIL(transaction);
                        _GROUPPUSHDETAIL.PUSH_TITLE = $"您有一笔{goodsdeliverModel.SERVERPART_NAME}{goodsdeliverModel.SHOPNAME}新订单，请注意查收。";
                        _GROUPPUSHDETAIL.PUSH_FIRSTCONTENT = $"{goodsdeliverModel.GOODSDELIVER_STAFF}【{goodsdeliverModel.GOODSDELIVER_STAFFTEL}】";
                        _GROUPPUSHDETAIL.PUSH_SECONDCONTENT = $"{goodsdeliverModel.ACTUAL_TAXAMOUNT.ToString()}元";
                        _GROUPPUSHDETAIL.PUSH_THIRDCONTENT = goodsdeliverModel.DELIVER_DATE.ToString();
                        _GROUPPUSHDETAIL.PUSH_FOURTHCONTENT = goodsdeliverModel.GOODSDELIVER_CODE;
                        // With one detail row, the summary is name, count and unit run together,
                        // so Tea, 2 and box give Tea2box. With three rows, it is the first name
                        // plus 等共3种商品.
                        _GROUPPUSHDETAIL.PUSH_FIFTHCONTENT = goodsDetailDt.Rows.Count == 1 ? goodsDetailDt.Rows[0]["COMMODITY_NAME"] + goodsDetailDt.Rows[0]["DELIVER_TOTALCOUNT"].ToString() + goodsDetailDt.Rows[0]["COMMODITY_UNIT"] : goodsDetailDt.Rows[0]["COMMODITY_NAME"].ToString() + $"等共{goodsDetailDt.Rows.Count.ToString()}种商品";
                        string miniprogram = GetMiniprogramSet("YOUR_ORDER_APPLET_APPID", "pages/orderDetail/main", $"&orderInternal={goodsdeliverModel.GOODSDELIVER_ID.ToString()}&type=0&propelling=1");
                        LogUtil.WriteLog(null, miniprogram, $"{DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
                        // Recipients are subscribers with a detail row whose BUSINESS_NAME equals
                        // the supplier name (quotes doubled) and whose PUSH_MODULE contains the
                        // template code. isTest adds GROUP_TYPE = 9999 to the outer filter, so
                        // only those subscribers get the test push.
                        foreach (RTWECHATPUSH _RTWECHATPUSH in new RTWECHATPUSH(transaction).FillCollection($"WHERE RTWECHATPUSH_ID IN (SELECT RTWECHATPUSH_ID FROM T_RTWECAHTPUSHDTAIL WHERE BUSINESS_NAME = '{goodsdeliverModel.SUPPLIER_NAME?.Replace("'", "''")}' AND PUSH_MODULE LIKE '%{pushModuleCode}%'){(isTest ? " AND GROUP_TYPE = 9999" : "")}"))
                        {
                            // A count of 5 matches the five contents set above, and the log names
                            // each recipient by USER_NAME, or by NICK_NAME when USER_NAME is
                            // empty.
                            CommonHelper.StartToSend(pushModuleCode, _access_token, _RTWECHATPUSH, _GROUPPUSHDETAIL, 5, _APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET, "", miniprogram);
                            LogUtil.WriteLog(null, $"{(string.IsNullOrEmpty(_RTWECHATPUSH.USER_NAME) ? _RTWECHATPUSH.NICK_NAME : _RTWECHATPUSH.USER_NAME)}已推送！", $"{DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
                        }
                        LogUtil.WriteLog(null, $"新订单提醒【{goodsdeliverModel.GOODSDELIVER_CODE}】推送失败：没有接收人员！", $"{DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(null, $"新订单提醒【{goodsdeliverModel.GOODSDELIVER_CODE}】推送失败：" + ex.Message, $"{DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
            }

        }
        /// <summary>
        /// 推送催单提醒
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="salebillId"></param>
        public static void PushReminderOrderMessage(Transaction transaction, int salebillId, string pushContent = "", bool isTest = false)
        {
            // Loads the delivery order by salebillId, and stops with a log entry when the order or
            // its GOODSDELIVER_ID is missing.
            GOODSDELIVERModel goodsdeliverModel = GOODSDELIVERHelper.GetGOODSDELIVERDetail(transaction, salebillId);
            if (goodsdeliverModel == null || !goodsdeliverModel.GOODSDELIVER_ID.HasValue)
            {
                LogUtil.WriteLog(null, $"用户催单提醒推送失败：订单信息缺失！", $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
                return;
            }
            // proinstEnddate becomes keyword 2 and stays empty when no purchase record or
            // PURCHASE_ID is found.
            var proinstEnddate = "";
            PURCHASEModel purchaseModel = PURCHASEHelper.GetPURCHASEDetail(transaction, goodsdeliverModel.PURCHASE_ID.TryParseToInt());
            if (purchaseModel != null)
            {
                if (purchaseModel.PURCHASE_ID.HasValue)
                {
                    proinstEnddate = purchaseModel.PROINST_ENDDATE.TryParseToString();
                }
            }
            try
            {
                LogUtil.WriteLog(null, $"用户催单提醒开始推送！", $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushNewOrderMessage");
                WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(transaction);
                _WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID = 3;
                if (_WECHATPUBLICSIGN.Select())
                {
                    TextBoxEx _APPID = new TextBoxEx();
                    TextBoxEx _access_token = new TextBoxEx();
                    _access_token.Text = CommonHelper.GetAccess(_APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET);

                    DataTable pushModuleDt = new PUSHMODULE(transaction).FillDataTable($"WHERE WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                    DataTable goodsDetailDt = new GOODSDELIVERDETAIL(transaction).FillDataTable($"WHERE GOODSDELIVER_ID = {goodsdeliverModel.GOODSDELIVER_ID}");
                    // As in PushNewOrderMessage, a missing ReminderOrder template throws into the
                    // catch.
                    string pushModuleCode = pushModuleDt.Select("PUSHMODULE_NUM = 'ReminderOrder'")[0]["PUSHMODULE_CODE"].ToString();

                    if (goodsDetailDt.Rows.Count > 0)
                    {
                        GROUPPUSHDETAIL _GROUPPUSHDETAIL = new GROUPPUSHDETAIL(transaction);
                        _GROUPPUSHDETAIL.PUSH_TITLE = $"催单啦！催单啦！您有一笔{goodsdeliverModel.SERVERPART_NAME}{goodsdeliverModel.SHOPNAME}的订单，请及时处理。";
                        // The three slots are pushContent or a default reminder text, the purchase
                        // end date, and staff name with phone; a count of 3 is passed to match
                        // them.
                        _GROUPPUSHDETAIL.PUSH_FIRSTCONTENT = string.IsNullOrWhiteSpace(pushContent) ? "用户催单，请及时查看发货" : pushContent;
                        _GROUPPUSHDETAIL.PUSH_SECONDCONTENT = proinstEnddate;
                        _GROUPPUSHDETAIL.PUSH_THIRDCONTENT = $"{goodsdeliverModel.GOODSDELIVER_STAFF}【{goodsdeliverModel.GOODSDELIVER_STAFFTEL}】";
                        string miniprogram = GetMiniprogramSet("YOUR_ORDER_APPLET_APPID", "pages/orderDetail/main", $"&orderInternal={goodsdeliverModel.GOODSDELIVER_ID.ToString()}&type=0&propelling=1");
                        LogUtil.WriteLog(null, miniprogram, $"{DateTime.Now.ToString("yyyyMMdd")}_PushReminderOrderMessage");
                        // Uses the same recipient filter as PushNewOrderMessage, including the
                        // isTest restriction.
                        foreach (RTWECHATPUSH _RTWECHATPUSH in new RTWECHATPUSH(transaction).FillCollection($"WHERE RTWECHATPUSH_ID IN (SELECT RTWECHATPUSH_ID FROM T_RTWECAHTPUSHDTAIL WHERE BUSINESS_NAME = '{goodsdeliverModel.SUPPLIER_NAME?.Replace("'", "''")}' AND PUSH_MODULE LIKE '%{pushModuleCode}%'){(isTest ? " AND GROUP_TYPE = 9999" : "")}"))
                        {
                            CommonHelper.StartToSend(pushModuleCode, _access_token, _RTWECHATPUSH, _GROUPPUSHDETAIL, 3, _APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET, "", miniprogram);

                            LogUtil.WriteLog((string.IsNullOrEmpty(_RTWECHATPUSH.USER_NAME) ? _RTWECHATPUSH.NICK_NAME : _RTWECHATPUSH.USER_NAME) + "已推送！");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(null, $"用户催单提醒【{goodsdeliverModel.GOODSDELIVER_CODE}】推送失败：" + ex.Message, $"{DateTime.Now.ToString("yyyyMMdd")}_PushReminderOrderMessage");
            }
        }
        /// <summary>
        /// 推送订单发货提醒
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="goodsdeliverModel"></param>
        public static void PushDeliveryOrderMessage(Transaction transaction, string WeChat_AppId, GOODSDELIVERModel goodsdeliverModel)
        {
            // Tells the buyer that a delivery order has shipped. Only subscribers on account 3
            // bound to the phone of the member found by STAFF_ID are reached, with a jump into the
            // app given by WeChat_AppId.
            if (goodsdeliverModel == null)
            {
                LogUtil.WriteLog(null, $"订单推送失败：订单信息缺失！", $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushDeliveryOrderMessage");
                return;
            }
            try
            {
                LogUtil.WriteLog(null, $"订单发货开始推送！", $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushDeliveryOrderMessage");
                WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(transaction);
                _WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID = 3;
                if (_WECHATPUBLICSIGN.Select())
                {
                    TextBoxEx _APPID = new TextBoxEx();
                    TextBoxEx _access_token = new TextBoxEx();
                    _access_token.Text = CommonHelper.GetAccess(_APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET);

                    DataTable pushModuleDt = new PUSHMODULE(transaction).FillDataTable($"WHERE WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                    // A missing OrderDeliver template throws into the catch, as in the other order
                    // pushes.
                    string pushModuleCode = pushModuleDt.Select("PUSHMODULE_NUM = 'OrderDeliver'")[0]["PUSHMODULE_CODE"].ToString();

                    DataTable goodsDetailDt = new GOODSDELIVERDETAIL(transaction).FillDataTable($"WHERE GOODSDELIVER_ID = {goodsdeliverModel.GOODSDELIVER_ID}");

                    if (goodsDetailDt.Rows.Count > 0)
                    {
                        GROUPPUSHDETAIL _GROUPPUSHDETAIL = new GROUPPUSHDETAIL(transaction);
                        _GROUPPUSHDETAIL.PUSH_TITLE = $"您的订单已发货，请注意查收。";
                        _GROUPPUSHDETAIL.PUSH_FIRSTCONTENT = goodsdeliverModel.GOODSDELIVER_CODE;
                        _GROUPPUSHDETAIL.PUSH_SECONDCONTENT = goodsdeliverModel.DELIVER_DATE.ToString();
                        _GROUPPUSHDETAIL.PUSH_THIRDCONTENT = $"{goodsdeliverModel.ACTUAL_TAXAMOUNT.ToString()}元";
                        // The four slots are order code, delivery date, amount and goods summary,
                        // with the summary built as in PushNewOrderMessage; a count of 4 is
                        // passed.
                        _GROUPPUSHDETAIL.PUSH_FOURTHCONTENT = goodsDetailDt.Rows.Count == 1 ? goodsDetailDt.Rows[0]["COMMODITY_NAME"] + goodsDetailDt.Rows[0]["DELIVER_TOTALCOUNT"].ToString() + goodsDetailDt.Rows[0]["COMMODITY_UNIT"] : goodsDetailDt.Rows[0]["COMMODITY_NAME"].ToString() + $"等共{goodsDetailDt.Rows.Count.ToString()}种商品";

                        // STAFF_ID.Value throws when STAFF_ID is null, which ends in the catch
                        // log. A member without a WeChat_Phone gets no push and no log line.
                        RedisMember memberModel = Member.GetMemberById(transaction, goodsdeliverModel.STAFF_ID.Value);
                        if (memberModel != null && !string.IsNullOrWhiteSpace(memberModel.WeChat_Phone))
                        {
                            // The jump carries orderInternal, a fixed orderStatus value and
                            // propelling=1 after the empty id parameter (see GetMiniprogramSet).
                            string miniprogram = GetMiniprogramSet(WeChat_AppId, "pages/orders/buydetail/main", $"&orderInternal={goodsdeliverModel.GOODSDELIVER_ID.ToString()}&orderStatus=3050&propelling=1");
                            LogUtil.WriteLog(null, miniprogram, $"{DateTime.Now.ToString("yyyyMMdd")}_PushDeliveryOrderMessage");
                            foreach (RTWECHATPUSH _RTWECHATPUSH in new RTWECHATPUSH(transaction).FillCollection($"WHERE MOBILEPHONE_NUMBER = '{memberModel.WeChat_Phone.Replace("'", "''")}' AND WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}"))
                            {
                                CommonHelper.StartToSend(pushModuleCode, _access_token, _RTWECHATPUSH, _GROUPPUSHDETAIL, 4, _APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET, "", miniprogram);

                                LogUtil.WriteLog((string.IsNullOrEmpty(_RTWECHATPUSH.USER_NAME) ? _RTWECHATPUSH.NICK_NAME : _RTWECHATPUSH.USER_NAME) + "已推送！");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(null, $"核销订单【{goodsdeliverModel.GOODSDELIVER_CODE}】推送失败：" + ex.Message, $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushDeliveryOrderMessage");
            }
        }

        /// <summary>
        /// 推送订单验收提醒
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="memberShipId"></param>
        /// <param name="salebill"></param>
        public static void PushCheckOrderMessage(Transaction transaction, string memberShipId, SALEBILL salebill)
        {
            // Asks the buyer to accept a sale bill on account 3. Recipients are chosen by phone
            // first, then by the member's stored push ids, then by the bill's union id.
            if (salebill == null)
            {
                LogUtil.WriteLog(null, $"订单验收通知推送失败：订单信息缺失！", $"{DateTime.Now.ToString("yyyyMMdd")}_PushCheckOrderMessage");
                return;
            }
            try
            {
                LogUtil.WriteLog(null, $"订单验收通知开始推送！", $"{System.DateTime.Now.ToString("yyyyMMdd")}_PushCheckOrderMessage");
                WECHATPUBLICSIGN _WECHATPUBLICSIGN = new WECHATPUBLICSIGN(transaction);
                _WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID = 3;
                if (_WECHATPUBLICSIGN.Select())
                {
                    TextBoxEx _APPID = new TextBoxEx();
                    TextBoxEx _access_token = new TextBoxEx();
                    _access_token.Text = CommonHelper.GetAccess(_APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET);

                    DataTable pushModuleDt = new PUSHMODULE(transaction).FillDataTable($"WHERE WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                    // An aggregate query without GROUP BY always returns one row, so the row-count
                    // check below passes even when the bill has no details, and COMMODITY_NAME and
                    // ORDER_COUNT are then empty. MAX picks a single name, and SUM totals the item
                    // counts across lines.
                    DataTable goodsDetailDt = new SALEDETAIL(transaction).ExecuteDataTable($"SELECT MAX(COMMODITY_NAME) AS COMMODITY_NAME,SUM(ORDER_COUNT) AS ORDER_COUNT,\r\n                            SUM(ORDER_AMOUNT) AS ORDER_AMOUNT \r\n                        FROM MOBILESERVICE_PLATFORM.T_SALEDETAIL \r\n                        WHERE SALEBILL_ID = {salebill.SALEBILL_ID}");
                    string pushModuleCode = pushModuleDt.Select("PUSHMODULE_NUM = 'CheckOrder'")[0]["PUSHMODULE_CODE"].ToString();

                    if (goodsDetailDt.Rows.Count > 0)
                    {
                        DataRow dr = goodsDetailDt.Rows[0];

                        GROUPPUSHDETAIL _GROUPPUSHDETAIL = new GROUPPUSHDETAIL(transaction);
                        _GROUPPUSHDETAIL.PUSH_TITLE = $"您有一笔订单待验收，请及时处理。";
                        _GROUPPUSHDETAIL.PUSH_FIRSTCONTENT = salebill.SALEBILL_CODE;
                        // A total of exactly 1 shows the name alone, while a total of 4 shows the
                        // name plus 等共4件商品. The count is of items ordered, not of detail lines.
                        _GROUPPUSHDETAIL.PUSH_SECONDCONTENT = dr["ORDER_COUNT"].ToString() == "1" ? dr["COMMODITY_NAME"].ToString() : dr["COMMODITY_NAME"].ToString() + $"等共{dr["ORDER_COUNT"].ToString()}件商品";
                        _GROUPPUSHDETAIL.PUSH_THIRDCONTENT = System.DateTime.Now.ToString();
                        string miniprogram = GetMiniprogramSet("YOUR_CHECKORDER_APPLET_APPID", "pages/orders/buydetail/main", $"&sellchildid=0&orderInternal={salebill.KeyID}&propelling=1");
                        LogUtil.WriteLog(null, miniprogram, $"{DateTime.Now.ToString("yyyyMMdd")}_PushCheckOrderMessage");

                        // An empty memberShipId falls back to the bill's MEMBERSHIP_ID, encrypted
                        // to fit the MEMBERSHIP_ID_Encrypt lookup. Without a matching member,
                        // nothing is sent.
                        if (string.IsNullOrWhiteSpace(memberShipId))
                        {
                            memberShipId = salebill.MEMBERSHIP_ID.ToEncrypt();
                        }

                        MEMBERSHIP memberShip = new MEMBERSHIP(transaction);
                        memberShip.MEMBERSHIP_ID_Encrypt = memberShipId;
                        if (memberShip.Select())
                        {
                            List<RTWECHATPUSH> pushes = null;
                            //获取会员联系方式进行通知
                            if (!string.IsNullOrWhiteSpace(salebill.ORDER_PERSONTEL) || !string.IsNullOrWhiteSpace(memberShip.MEMBERSHIP_MOBILEPHONE))
                            {
                                // ORDER_PERSONTEL takes precedence over the member's mobile number
                                // when both are set.
                                string orderPersonTel = string.IsNullOrWhiteSpace(salebill.ORDER_PERSONTEL) ? memberShip.MEMBERSHIP_MOBILEPHONE : salebill.ORDER_PERSONTEL;
                                pushes = new RTWECHATPUSH(transaction).FillCollection($"WHERE MOBILEPHONE_NUMBER = '{orderPersonTel.Replace("'", "''")}' AND WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                            }
                            // The later sources are tried only when the phone step found nothing.
                            // First comes the member's RTWECHATPUSH_ID list, inserted raw into an
                            // IN list, so 5,9 gives IN (5,9). If that list is empty or finds no
                            // rows, subscribers whose VERIFICATION_CODE equals the bill's
                            // WECHAT_UNIONID are used.
                            if (pushes == null || pushes.Count == 0)
                            {
                                //获取公众号推送身份认证进行通知
                                if (!string.IsNullOrEmpty(memberShip.RTWECHATPUSH_ID))
                                {
                                    pushes = new RTWECHATPUSH(transaction).FillCollection($"WHERE RTWECHATPUSH_ID IN ({memberShip.RTWECHATPUSH_ID}) AND WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                                    //获取公众号推送身份认证进行通知
                                    if (pushes.Count == 0 && !string.IsNullOrWhiteSpace(salebill.WECHAT_UNIONID))
                                    {
                                        pushes = new RTWECHATPUSH(transaction).FillCollection($"WHERE VERIFICATION_CODE = '{salebill.WECHAT_UNIONID.Replace("'", "''")}' AND WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(salebill.WECHAT_UNIONID))
                                {
                                    //获取公众号推送身份认证进行通知
                                    pushes = new RTWECHATPUSH(transaction).FillCollection($"WHERE VERIFICATION_CODE = '{salebill.WECHAT_UNIONID.Replace("'", "''")}' AND WECHATPUBLICSIGN_ID = {_WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID.ToString()}");
                                }
                            }
                            // pushes stays null when no source applied, and then no send or log
                            // line happens.
                            if (pushes != null)
                            {
                                foreach (RTWECHATPUSH _RTWECHATPUSH in pushes)
                                {
                                    CommonHelper.StartToSend(pushModuleCode, _access_token, _RTWECHATPUSH, _GROUPPUSHDETAIL, 3, _APPID, _WECHATPUBLICSIGN.WECHAT_APPID, _WECHATPUBLICSIGN.WECHAT_APPSECRET, "", miniprogram);

                                    LogUtil.WriteLog((string.IsNullOrEmpty(_RTWECHATPUSH.USER_NAME) ? _RTWECHATPUSH.NICK_NAME : _RTWECHATPUSH.USER_NAME) + "已推送！");
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The failure log names the sale bill code, which is available because salebill
                // was checked for null before the try.
                LogUtil.WriteLog(null, $"订单验收通知【{salebill.SALEBILL_CODE}】推送失败：" + ex.Message, System.DateTime.Now.ToString("yyyyMMdd") + $"_PushCheckOrderMessage");
            }
        }
        #endregion
    }
}
