/*
 * Authenticates users against the USER table, counts failed logins in Redis, builds a PassportInfo
 * for the session and issues encrypted JSON access tokens. UserLogin checks a Redis lockout record
 * keyed "login:" plus the lowercased passport before it touches the database, then checks the
 * password and the account status; each outcome goes through DealLoginEvent, which updates or
 * clears that record and writes an operation log through RecordLoging. GetPassportInfo is shared
 * by login, lookup by encrypted id and lookup by token; it fills the passport from the user row
 * and related tables and finishes by issuing a fresh token. Tokens carry their LoggingTime, which
 * GetPassportInfoByToken limits to one hour and CheckSession to two hours.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.References;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.References;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using HZQR.Common;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers with no fields; all state lives in the database reached through the passed
    /// Transaction and in Redis.
    /// </summary>
    public class LoggingHelper
    {
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="UserPassport"></param>
        /// <param name="UserPassWord"></param>
        /// <param name="FailureString"></param>
        /// <returns></returns>
        public static bool UserLogin(Transaction transaction
            , string UserPassport, string UserPassWord
            , ref PassportInfo passportInfo, ref string FailureString
            , RedisHelp.RedisHelper redisHelper, string LoginIP, string LoginPlace, string BrowserVersion, string OSVersion
            )
        {
            JObject keyValuePairs = null;
            // The lockout check runs first, so a locked account is refused without a password
            // check. keyValuePairs carries the loaded error record, or null when there is none or
            // it has expired, into every DealLoginEvent call below.
            if (!CheckLoginError(redisHelper, "login:" + UserPassport.ToLower(), ref keyValuePairs))
            {
                // Event 3 only logs and does not bump the counter, so the ten-minute lock keeps
                // counting from the time of the fifth failure.
                DealLoginEvent(transaction, redisHelper, keyValuePairs, ref FailureString, 3, UserPassport, null, null, LoginIP, LoginPlace, BrowserVersion, OSVersion);
                return false;
            }
            DataTable dtLoggingUser = GetLoggingUserInfo(transaction, UserPassport, UserPassWord);
            // GetLoggingUserInfo returns an empty table both for an unknown passport and for a
            // wrong password, so both count as event 1.
            if (dtLoggingUser.Rows.Count == 0)//用户密码错误
            {
                DealLoginEvent(transaction, redisHelper, keyValuePairs, ref FailureString, 1, UserPassport, null, null, LoginIP, LoginPlace, BrowserVersion, OSVersion);
                return false;
            }
            // The status is compared as the string form of the enum's integer value. A disabled
            // account is event 2, which also raises the failure counter.
            if (dtLoggingUser.Rows[0]["USER_STATUS"].ToString() == ((int)USER_STATUS.禁用).ToString())
            {
                DealLoginEvent(transaction, redisHelper, keyValuePairs, ref FailureString, 2, UserPassport, null, null, LoginIP, LoginPlace, BrowserVersion, OSVersion);
                return false;
            }

            // The passport object passed by ref is filled in place, including UserToken, so the
            // caller must supply a non-null instance.
            GetPassportInfo(transaction, passportInfo, dtLoggingUser.Rows[0]);

            // Success is event 0 with FailureString left as the caller passed it; RecordLoging
            // logs a blank string as a success. UserID and UserName are passed null, so that log
            // row records only the passport.
            DealLoginEvent(transaction, redisHelper, keyValuePairs, ref FailureString, 0, UserPassport,
                null, null, LoginIP, LoginPlace, BrowserVersion, OSVersion);


            // ID.Value requires that USER_ID parsed to an int in GetPassportInfo.
            passportInfo.UserModuleList = SYSTEMMENUHelper.GetUserModuleList(transaction, passportInfo.ID.Value);
            return true;
        }

        /// <summary>
        /// 退出平台
        /// </summary>
        /// <param name="redisHelper"></param>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        public static bool LogoutPlatform(RedisHelp.RedisHelper redisHelper, string accessToken)
        {
            bool IsSuccess = true;

            string RedisTable = "accessToken";
            // The delete is attempted only when the token is in the hash, so an unknown or already
            // removed token still returns true.
            if (redisHelper.HashExists(RedisTable, accessToken))
            {
                if (!redisHelper.HashDelete(RedisTable, accessToken))
                {
                    IsSuccess = false;
                    HZQR.Common.LogUtil.WriteLog("redis数据库删除失败！删除的内容：redis表名【" + RedisTable + "】，hash键值【" + accessToken + "】");
                }
            }

            return IsSuccess;
        }
        /// <summary>
        /// 根据UserId获取passportInfo
        /// </summary>
        /// <param name="UserIdEncrypted"></param>
        /// <returns></returns>
        public static PassportInfo GetPassportInfoById(Transaction transaction, string UserIdEncrypted)
        {
            PassportInfo passportInfo = new PassportInfo();

            // The decrypted id is parsed as a long by GetUserInfoById. Rows[0] is read without a
            // count check, so the id must resolve to an existing user.
            DataTable dt = GetUserInfoById(transaction, UserIdEncrypted.ToDecrypt());
            GetPassportInfo(transaction, passportInfo, dt.Rows[0]);

            return passportInfo;
        }

        /// <summary>
        /// 根据别人传过来token获取passportInfo
        /// </summary>
        /// <param name="token"></param>
        /// <param name="passportInfo"></param>
        /// <param name="FailureString"></param>
        /// <returns></returns>
        public static bool GetPassportInfoByToken(Transaction transaction, string token, ref PassportInfo passportInfo, ref string FailureString)
        {
            // The token is the encrypted JSON that CreateAccessToken produces; decrypting and
            // deserializing reverses it.
            AccessToken accessToken = JsonConvert.DeserializeObject<AccessToken>(token.ToDecrypt());

            // Example: a token issued at 09:00 and checked at 10:01 has LoggingTime earlier than
            // 09:01 and is refused.
            if (accessToken.LoggingTime < DateTime.Now.AddHours(-1))//1小时后，旧token登录超时
            {
                FailureString = "登录超时，请重新登录！";
                return false;
            }

            // UserID is a nullable int; with no value its ToString is empty, TryParse fails and
            // the empty table leads to the not-found message.
            DataTable dt = GetUserInfoById(transaction, accessToken.UserID.ToString());
            if (dt.Rows.Count == 0)
            {
                FailureString = "获取失败，用户信息不存在！";
                return false;
            }


            GetPassportInfo(transaction, passportInfo, dt.Rows[0]);

            return true;
        }

        /// <summary>
        /// 获取登录账户用户信息
        /// </summary>
        /// <param name="UserPassport"></param>
        /// <returns></returns>
        public static DataTable GetLoggingUserInfo(Transaction transaction, string UserPassport, string UserPassWord)
        {
            // The passport is lowercased and its single quotes doubled before it is placed in the
            // SQL literal, so rows match only when USER_PASSPORT equals the lowercased input.
            string strWhere = "WHERE USER_PASSPORT = '" + UserPassport.ToLower().Replace("'", "''") + "'";

            var dtLoggingUser = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction).FillDataTable(strWhere);
            if (dtLoggingUser.Rows.Count > 0)
            {
                // The expected value is the MD5 of the decrypted stored password joined with the
                // passport as typed, not lowercased, and it is compared to the submitted value
                // without regard to case. Only the first matching row is checked.
                if (MD5Util.GetMD5(dtLoggingUser.Rows[0]["USER_PASSWORD"].ToString().ToDecrypt() + UserPassport).ToLower() != UserPassWord.ToLower())
                {
                    // A new table with no columns replaces the result, so callers may rely only on
                    // Rows.Count.
                    dtLoggingUser = new DataTable();//清空数据
                }
            }
            return dtLoggingUser;
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static DataTable GetUserInfoById(Transaction transaction, string UserId)
        {
            long userId;
            // A non-numeric or empty id returns an empty table with no columns instead of
            // querying, and only the parsed number enters the WHERE text.
            if (!long.TryParse(UserId, out userId))
            {
                return new DataTable();
            }
            DataTable dtUser = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction).FillDataTable("WHERE USER_ID = " + userId);

            return dtUser;
        }

        /// <summary>
        /// 获取passportInfo信息
        /// </summary>
        /// <param name="passportInfo"></param>
        /// <param name="drUser"></param>
        public static void GetPassportInfo(Transaction transaction, PassportInfo passportInfo, DataRow drUser)
        {
            // Both the plain id and its encrypted form are kept; GetPassportInfoById takes the
            // encrypted form back.
            passportInfo.ID = drUser["USER_ID"].TryParseToInt();
            passportInfo.ID_Encrypted = drUser["USER_ID"].ToEncrypt();
            passportInfo.Name = drUser["USER_NAME"].ToString();
            passportInfo.UserName = drUser["USER_PASSPORT"].ToString();
            passportInfo.UserPassWord = drUser["USER_PASSWORD"].ToString();
            passportInfo.HeadImgUrl = drUser["USER_HEADIMGURL"].ToString();
            passportInfo.UserPattern = drUser["USER_PATTERN"].TryParseToShort();
            // For 服务商类型, USER_CITYAUTHORITY holds serverpart ids. Example: " 12 34 " becomes
            // ",12,34," and is trimmed to "12,34"; a double space would leave an empty entry such
            // as "12,,34". Other patterns treat the field as city authority and have SERVERPART
            // resolve the serverpart ids from it.
            if (passportInfo.UserPattern == (int)USERPattern.服务商类型)
            {
                passportInfo.ServerpartIds = drUser["USER_CITYAUTHORITY"].ToString().Replace(" ", ",").Trim(',');
                passportInfo.CityAuthority = "";
            }
            else
            {
                passportInfo.ServerpartIds = new SERVERPART(transaction).GetPassportServerPartID(drUser["USER_CITYAUTHORITY"].ToString());
                passportInfo.CityAuthority = drUser["USER_CITYAUTHORITY"].ToString().Replace(" ", ",").Trim(',');
            }
            passportInfo.SuperAdmin = drUser["SUPER_ADMIN"].TryParseToShort();
            // Repeat logon is enabled only when USER_REPEATLOGON equals the string form of 启用's
            // integer value.
            passportInfo.EnabledRepeat = (drUser["USER_REPEATLOGON"].ToString() == ((int)USER_REPEATLOGON.启用).ToString());
            passportInfo.UserMobilephone = drUser["USER_MOBILEPHONE"].ToString();
            passportInfo.ProvinceCode = drUser["USER_PROVINCE"].ToString();
            passportInfo.ProvinceUnit = drUser["PROVINCE_UNIT"].ToString();

            // The owner unit is looked up only when a province is set, and kept only when the
            // lookup loaded an object with an id; the warehouse lookup below depends on it.
            if (!string.IsNullOrWhiteSpace(passportInfo.ProvinceCode))
            {
                OWNERUNIT ownerunit = OWNERUNIT.GetOwnerUnitByProvinceCode(transaction, passportInfo.ProvinceCode);
                if (ownerunit.PropertyObject != null && ownerunit.OWNERUNIT_ID != null)
                {
                    passportInfo.OwnerUnitId = ownerunit.OWNERUNIT_ID;
                    passportInfo.OwnerUnitName = ownerunit.OWNERUNIT_NAME;
                }


            }

            // BUSINESSMAN_ID and BUSINESSMAN_NAME go to the BusinessMan fields for 服务商类型 and to
            // the Supplier fields for 供应商类型; other patterns leave both unset.
            if (!string.IsNullOrWhiteSpace(drUser["BUSINESSMAN_ID"].ToString()))
            {
                if (passportInfo.UserPattern == (int)USERPattern.服务商类型)
                {
                    passportInfo.BusinessManID = drUser["BUSINESSMAN_ID"].TryParseToInt();
                    passportInfo.BusinessManName = drUser["BUSINESSMAN_NAME"].ToString();
                }
                else if (passportInfo.UserPattern == (int)USERPattern.供应商类型)
                {
                    passportInfo.SupplierID = drUser["BUSINESSMAN_ID"].TryParseToInt();
                    passportInfo.SupplierName = drUser["BUSINESSMAN_NAME"].ToString();
                }
            }

            #region 部门名称

            if (!string.IsNullOrWhiteSpace(drUser["USERTYPE_ID"].ToString()))
            {
                // USERTYPE is selected by its encrypted id; when Select returns false,
                // DepartmentName stays unset.
                var usertype = new USERTYPE(transaction) { USERTYPE_ID_Encrypt = drUser["USERTYPE_ID"].ToEncrypt() };
                if (usertype.Select())
                {
                    passportInfo.DepartmentName = usertype.USERTYPE_NAME;
                }
            }

            #endregion
            #region 门店权限

            if (passportInfo.UserPattern == (int)USERPattern.服务商类型)
            {
                string strWhere = "WHERE USER_ID = " + passportInfo.ID;
                // Shop ids are joined from the USERAUTHORITY rows, and only for 服务商类型; with no
                // rows ServerpartShopIds stays unset.
                DataTable dtUSERAUTHORITY = new USERAUTHORITY(transaction).FillDataTable(strWhere);
                if (dtUSERAUTHORITY.Rows.Count > 0)
                {
                    passportInfo.ServerpartShopIds = CommonHelper.JoinStrFromDataTable(dtUSERAUTHORITY, "SERVERPARTSHOP_ID");
                }
            }

            #endregion
            #region 仓库（为了生成提货单用）

            if (passportInfo.OwnerUnitId != null)
            {
                // GOODSDELIVER serves here only to run raw SQL. The first query takes SELLER_ID
                // from the first row for this owner unit and user.
                string strWhere = "SELECT SELLER_ID FROM SELLER_STORAGE.T_RTSELLERPASSPORT WHERE OWNERUNIT_ID = " + passportInfo.OwnerUnitId + " AND USER_ID = " + passportInfo.ID;
                var gd = new GOODSDELIVER(transaction);
                DataTable dt = gd.ExecuteDataTable(strWhere);
                if (dt.Rows.Count > 0)
                {
                    passportInfo.SellerId = dt.Rows[0]["SELLER_ID"].TryParseToInt();
                    if (passportInfo.SellerId != null)
                    {
                        // The second query takes WAREHOUSE_ID from the first row with STATE = 1
                        // for the user and seller, without filtering by owner unit.
                        strWhere = "SELECT WAREHOUSE_ID FROM SELLER_STORAGE.T_RTSELLERPASSPORT "
                            + string.Format("WHERE STATE = 1 AND USER_ID = {0} AND SELLER_ID = {1}", passportInfo.ID, passportInfo.SellerId.Value);
                        DataTable dt2 = new GOODSDELIVER(transaction).ExecuteDataTable(strWhere);

                        if (dt2.Rows.Count > 0)
                            passportInfo.WarehouseId = dt2.Rows[0]["WAREHOUSE_ID"].ToString();
                    }

                }
            }

            #endregion

            #region top角色Id
            if (passportInfo.SuperAdmin == (int)USER_SUPERADMIN.是)
            {
                // Super admins get -1 instead of a looked-up root role.
                passportInfo.TopSystemRoleId = -1;
            }
            else
            {
                SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMROLE systemrole = new SuperMap.RealEstate.FrameWork.Platform.Business.SYSTEMROLE(transaction);
                // The root role is the one with SYSTEMROLE_PID -1, matched by province for 业管类型 or
                // by pattern when a BusinessManID was set, which happens only for 服务商类型. If Search
                // finds nothing, TopSystemRoleId is not assigned.
                if (passportInfo.UserPattern == (int)USERPattern.业管类型)
                {
                    systemrole.AddSearchParameter("SYSTEMROLE_PROVINCE", passportInfo.ProvinceCode);
                    systemrole.AddSearchParameter("SYSTEMROLE_PID", -1);
                    if (systemrole.Search())
                    {
                        passportInfo.TopSystemRoleId = systemrole.SYSTEMROLE_ID;
                    }
                }
                else if (passportInfo.BusinessManID != null)
                {
                    systemrole.AddSearchParameter("SYSTEMROLE_PATTERN", passportInfo.UserPattern);
                    systemrole.AddSearchParameter("SYSTEMROLE_PID", -1);
                    if (systemrole.Search())
                    {
                        passportInfo.TopSystemRoleId = systemrole.SYSTEMROLE_ID;
                    }
                }
            }
            #endregion

            #region UserToken

            MESSAGE message = new MESSAGE(transaction);

            // totalCount counts every message for this recipient; unreadCount filters the same
            // rows in memory for MESSAGE_STATE 1.
            DataTable dtmessage = message.FillDataTable("WHERE RECSTAFF_ID = " + passportInfo.ID);

            passportInfo.totalCount = dtmessage.Rows.Count;
            passportInfo.unreadCount = dtmessage.Select("MESSAGE_STATE = 1").Length;

            // The token must be created after SellerId and WarehouseId are set, because it embeds
            // them; moved earlier, it would carry their unset values.
            passportInfo.UserToken = CreateAccessToken(passportInfo.ID, passportInfo.Name, DateTime.Now, passportInfo.SellerId, passportInfo.WarehouseId);

            #endregion
        }

        /// <summary>
        /// 创建AccessToken
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="UserName"></param>
        /// <param name="LoggingTime"></param>
        /// <returns></returns>
        public static string CreateAccessToken(int? UserID, string UserName, DateTime? LoggingTime, int? sellerId, string warehouseId)
        {
            AccessToken accessToken = new AccessToken();
            accessToken.UserID = UserID;
            accessToken.UserName = UserName;
            // A null LoggingTime becomes the current time, so every token carries a timestamp for
            // the expiry checks.
            accessToken.LoggingTime = LoggingTime ?? DateTime.Now;
            accessToken.SellerId = sellerId;
            accessToken.WarehouseId = warehouseId;
            // The JSON is encrypted so it can be handed to clients as an opaque string.
            return JsonConvert.SerializeObject(accessToken).ToEncrypt();
        }

        /// <summary>
        /// （防止重复提交）核实会话
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns>会话已存在返回false</returns>
        public static bool CheckSession(string accessToken)
        {
            AccessToken _accessToken = JsonConvert.DeserializeObject<AccessToken>(accessToken.ToDecrypt());
            // LoggingTime.Value needs a set timestamp, which tokens from CreateAccessToken always
            // have.
            TimeSpan timeSpan = DateTime.Now - _accessToken.LoggingTime.Value;
            // The limit is 7200 seconds; a token aged 1h59m passes and one aged exactly 2h is
            // refused.
            if (timeSpan.TotalSeconds >= 2 * 60 * 60)//会话保存时间:2个小时
                return false;
            return true;
        }

        /// <summary>
        /// 检查登录失败次数
        /// </summary>
        /// <param name="redisHelper">redis组件</param>
        /// <param name="key">错误用户键</param>
        /// <param name="keyValuePairs">错误信息</param>
        /// <returns>true,可以登录</returns>
        public static bool CheckLoginError(RedisHelp.RedisHelper redisHelper, string key, ref JObject keyValuePairs)
        {
            // The stored value is a JSON object with errorCounts and errorTime, written by
            // DealLoginEvent.
            string _loginError = redisHelper.StringGet(key);
            if (!string.IsNullOrWhiteSpace(_loginError))
            {
                keyValuePairs = JObject.Parse(_loginError);
                // The lock applies only when the count is exactly 5 and the last failure lies
                // within the past ten minutes.
                if (((object)keyValuePairs["errorCounts"]).TryParseToInt() == 5)
                {
                    var time = ((object)keyValuePairs["errorTime"]).TryParseToDateTime();
                    if (time > DateTime.Now.AddMinutes(-10))
                        return false;
                    // An expired lock drops the loaded record, so the next failure restarts the
                    // count at 1; the Redis key itself stays until it is overwritten or deleted.
                    keyValuePairs = null;
                }
                else if (((object)keyValuePairs["errorTime"]).TryParseToDateTime() < DateTime.Now.AddMinutes(-10))
                {
                    keyValuePairs = null;
                }
            }
            return true;
        }

        /// <summary>
        /// 处理登录事件
        /// </summary>
        /// <param name="redisHelper"></param>
        /// <param name="keyValuePairs">登录错误信息</param>
        /// <param name="FailureString">消息</param>
        /// <param name="EventType">事件类型</param>
        public static void DealLoginEvent(Transaction transaction, RedisHelp.RedisHelper redisHelper, JObject keyValuePairs, ref string FailureString, int EventType, string UserPassport, int? UserID, string UserName, string LoginIP, string LoginPlace, string BrowserVersion, string OSVersion)
        {
            // The key must match the one UserLogin passes to CheckLoginError.
            string key = "login:" + UserPassport.ToLower();
            switch (EventType)
            {
                case 1://密码错误
                case 2://状态禁用
                    // With no live record the count starts at 1; otherwise it is increased and
                    // errorTime refreshed, so each failure restarts the ten-minute window.
                    if (keyValuePairs == null)
                    {
                        keyValuePairs = new JObject()
                        {
                            ["errorCounts"] = 1,
                            ["errorTime"] = DateTime.Now
                        };
                    }
                    else
                    {
                        keyValuePairs["errorCounts"] = ((object)keyValuePairs["errorCounts"]).TryParseToInt() + 1;
                        keyValuePairs["errorTime"] = DateTime.Now;
                    }
                    // The whole record is overwritten with the updated JSON.
                    redisHelper.StringSet(key, keyValuePairs.ToString());
                    if (EventType == 1)
                    {
                        // The message includes the count, so a third failure reports 3.
                        FailureString = "登录账户或密码输入错误" + keyValuePairs["errorCounts"] + "次！";
                    }
                    else
                    {
                        FailureString = "账户已失效！";
                    }
                    // Failure logs carry no user id or name, only the passport.
                    RecordLoging(transaction, FailureString, UserPassport, default(int?), null, LoginIP, LoginPlace, BrowserVersion, OSVersion);
                    break;
                case 3://超过错误次数
                    FailureString = "账户登录失败超过5次，系统将锁定10分钟！";
                    RecordLoging(transaction, FailureString, UserPassport, default(int?), null, LoginIP, LoginPlace, BrowserVersion, OSVersion);
                    break;
                // The default branch covers 0 and any value other than 1 to 3. The Redis key is
                // deleted only when a record was loaded, so an expired one dropped by
                // CheckLoginError stays in Redis.
                default://成功
                    if (keyValuePairs != null)
                    {
                        redisHelper.KeyDelete(key);
                    }
                    // FailureString is passed through unchanged; a blank one makes RecordLoging
                    // log a success.
                    RecordLoging(transaction, FailureString, UserPassport, UserID, UserName, LoginIP, LoginPlace, BrowserVersion, OSVersion);
                    break;
            }
        }
        /// <summary>
        /// 记录登录日志
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FailureString"></param>
        /// <param name="UserPassport"></param>
        /// <param name="UserID"></param>
        /// <param name="UserName"></param>
        /// <param name="LoginIP"></param>
        /// <param name="LoginPlace"></param>
        /// <param name="BrowserVersion"></param>
        /// <param name="OSVersion"></param>
        public static void RecordLoging(Transaction transaction, string FailureString, string UserPassport, int? UserID, string UserName, string LoginIP, string LoginPlace, string BrowserVersion, string OSVersion)
        {
            OPERATELOGModel logModel = new OPERATELOGModel()
            {
                OPERATELOG_TYPE = string.IsNullOrWhiteSpace(FailureString) ? 1000 : 1001,//操作执行成功 1000,操作执行失败 1001,操作撤销成功 1002,操作撤销失败 1003,
                USER_ID = UserID,
                USER_NAME = UserName,
                USER_PASSPORT = UserPassport,
                MODULE_NAME = "用户登录",
                OPERATE_DATE = DateTime.Now.ToString(),
                USER_LOGINIP = LoginIP,
                USER_LOGINPLACE = LoginPlace,
                BROWSER_VERSION = BrowserVersion,
                OPERATING_SYSTEM = OSVersion,
                OPERATELOG_DESC = string.IsNullOrWhiteSpace(FailureString) ? "登录成功" : FailureString
            };
            // The log is written through the same Transaction as the login queries.
            OPERATELOGHelper.SynchroOPERATELOG(transaction, logModel);
        }
    }
}
