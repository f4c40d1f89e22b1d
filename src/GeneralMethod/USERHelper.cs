/*
 * Static helpers that read, write and grant rights to platform user records, using data-access
 * objects bound to a Transaction alongside hand-built SQL strings. Reads go from T_USER rows or a
 * selected USER object into USERModel through BindDataRowToModel or GetUSERDetail. Writes go the
 * other way through SynchroModelToObject, after which the role links and shop authorities are
 * deleted and inserted again. Password and phone changes are checked against either the stored
 * password or an SMS identity code from the last five minutes. AuthorAnalysis and AuthorPush load
 * the user with GetUSERDetail, log through RecordDataChangeLog, then create, update or remove
 * membership, module-authority and push-detail rows.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using USER = SuperMap.RealEstate.FrameWork.Platform.Business.USER;
using SERVERPART = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;
using AUTOTYPE = SuperMap.RealEstate.MobileServicePlatform.Business.AUTOTYPE;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// USERHelper 方法信息
    /// </summary>
    public class USERHelper
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit between quotes in a SQL literal,
            // e.g. O'Neil becomes O''Neil; a null value is turned into an empty string rather than
            // passed on, so callers never get null back.
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 获取USER List信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel">查询条件(传递页面数据)</param>
        /// <returns></returns>
        public static List<USERModel> GetUSERList(Transaction transaction, SearchModel<USERModel> searchModel)
        {
            // The count is a throwaway local; this overload exists for callers that want only the
            // page of users and not the total.
            int TotalCount = 0;
            // Delegates to the ref overload, which does the filtering, sorting and paging.
            return GetUSERList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取USER List信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">总条目</param>
        /// <param name="searchModel">查询条件(传递页面数据)</param>
        /// <returns></returns>
        public static List<USERModel> GetUSERList(Transaction transaction, ref int TotalCount, SearchModel<USERModel> searchModel)
        {
            // The list stays empty when nothing matches or the requested page lies past the end.
            List<USERModel> list = new List<USERModel>();
            // where stays empty when SearchParameter is null, and then the query below reads the
            // whole T_USER table.
            string where = "";
            // keywhere holds a DataView row-filter expression, not SQL; it is applied in memory
            // after the query.
            string keywhere = "";
            if (searchModel.SearchParameter != null)
            {
                where = OperationDataHelper<USERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "UserTypeIds", "ServerpartIds", 
                    "USER_IDS", "BUSINESSMAN_IDS", "SYSTEMROLE_IDS", "IDENTITY_CODE", "AnalysisPermission", "PushPermission", "ServerpartList", "ServerpartShopList","ShopNameList");
                // The WHERE prefix is added only when GetWhereSQL returned conditions, so every
                // clause below tests whether where is still empty to choose between " WHERE " and
                // " AND ".
                if (where != "")
                {
                    where = " WHERE " + where;
                }
                // A comma-separated list such as "1,3" is split into ["1","3"] and handed to
                // GetInString to form a condition on USERTYPE_ID.
                if (!String.IsNullOrWhiteSpace(searchModel.SearchParameter.UserTypeIds))
                {
                    where += (where == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("USERTYPE_ID", searchModel.SearchParameter.UserTypeIds.Split(',').ToList());
                }
                // Same pattern for explicit user IDs, restricting the result to the listed USER_ID
                // values.
                if (!String.IsNullOrWhiteSpace(searchModel.SearchParameter.USER_IDS))
                {
                    where += (where == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("USER_ID", searchModel.SearchParameter.USER_IDS.Split(',').ToList());
                }
                // Same pattern for BUSINESSMAN_ID; each of these ID filters is ANDed with all the
                // others.
                if (!String.IsNullOrWhiteSpace(searchModel.SearchParameter.BUSINESSMAN_IDS))
                {
                    where += (where == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("BUSINESSMAN_ID", searchModel.SearchParameter.BUSINESSMAN_IDS.Split(',').ToList());
                }
                // Role filter: a user qualifies if at least one T_USERSYSTEMROLE row links its
                // USER_ID to one of the listed SYSTEMROLE_ID values; A is the alias given to
                // T_USER in the query run below.
                if (!String.IsNullOrWhiteSpace(searchModel.SearchParameter.SYSTEMROLE_IDS))
                {
                    where += (where == "" ? " WHERE " : " AND ") +
                        "EXISTS (SELECT 1 FROM T_USERSYSTEMROLE C WHERE C.USER_ID = A.USER_ID AND " +
                        HZQR.Common.Common.Common.GetInString("SYSTEMROLE_ID", searchModel.SearchParameter.SYSTEMROLE_IDS.Split(',').ToList()) + ")";
                }
                // Users with USER_PATTERN 2000 are matched on shop authorities: an EXISTS over
                // T_USERAUTHORITY joined to T_SERVERPARTSHOP, narrowed by server part IDs and/or
                // shop IDs. For any other pattern, ServerpartIds is matched instead by testing
                // whether the user's USER_CITYAUTHORITY text contains the SERVERPART_CODE of any
                // listed server part.
                if (searchModel.SearchParameter.USER_PATTERN == 2000)
                {
                    // The EXISTS clause is added only when at least one of the two shop-side
                    // filters is present; otherwise the pattern-2000 search adds no server part
                    // restriction.
                    if (!String.IsNullOrWhiteSpace(searchModel.SearchParameter.ServerpartIds) || (searchModel.SearchParameter.ServerpartShopList != null && searchModel.SearchParameter.ServerpartShopList.Length > 0))
                    {
                        // join collects extra AND conditions on alias C; with both filters given,
                        // both are ANDed into the same subquery, so one shop row must satisfy
                        // both.
                        string join = "";
                        if (!String.IsNullOrWhiteSpace(searchModel.SearchParameter.ServerpartIds))
                        {
                            // ServerpartIds narrows by the server part of the authorised shop,
                            // e.g. "5,8" keeps users holding any shop in server part 5 or 8.
                            join += " AND " + HZQR.Common.Common.Common.GetInString("C.SERVERPART_ID", searchModel.SearchParameter.ServerpartIds.Split(',').ToList());
                        }
                        if (searchModel.SearchParameter.ServerpartShopList != null && searchModel.SearchParameter.ServerpartShopList.Length > 0)
                        {
                            // ServerpartShopList is an int array, so each ID is turned into a
                            // string before building the IN list.
                            join += " AND " + HZQR.Common.Common.Common.GetInString("C.SERVERPARTSHOP_ID",
                                searchModel.SearchParameter.ServerpartShopList.Select(o => o.ToString()).ToList());
                        }
                        where += (where == "" ? " WHERE " : " AND ") +
                        "EXISTS (SELECT 1 FROM PLATFORM_FRAMEWORK.T_USERAUTHORITY B,HIGHWAY_STORAGE.T_SERVERPARTSHOP C WHERE A.USER_ID = B.USER_ID AND B.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID"
                        + join + ")";
                    }
                }
                else if (searchModel.SearchParameter.ServerpartIds.TryParseToString() != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") +
                        "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART C WHERE A.USER_CITYAUTHORITY LIKE '%' || C.SERVERPART_CODE || '%' AND " +
                        HZQR.Common.Common.Common.GetInString("C.SERVERPART_ID", searchModel.SearchParameter.ServerpartIds.Split(',').ToList()) + ")";
                }
            }
            // All matching rows are read in one query; keyword filtering, sorting and paging below
            // happen on the DataTable in memory.
            var tempdt = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_USER A" + where, null, 0, 0);
            // Keyword search needs both a keyWord object and a non-blank Key; Key names the
            // columns to search.
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string m in searchModel.keyWord.Key.Split(','))
                {
                    // Builds an OR expression across the named columns, e.g. Key
                    // "USER_NAME,USER_PASSPORT" with Value "li" gives "USER_NAME like '%li%' or
                    // USER_PASSPORT like '%li%'".
                    keywhere += (keywhere == "" ? "" : " or ") + m + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (keywhere != "")
            {
                // RowFilter uses DataView expression syntax, so the names in Key must be columns
                // of T_USER as read above.
                tempdt.DefaultView.RowFilter = keywhere;
            }
            // SortStr is applied as a DataView sort expression; ToTable then copies out only the
            // filtered rows in sorted order.
            tempdt.DefaultView.Sort = searchModel.SortStr;
            tempdt = tempdt.DefaultView.ToTable();
            // TotalCount is taken after the keyword filter but before paging, so it is the number
            // of all matches, not the size of the returned page.
            TotalCount = tempdt.Rows.Count;
            // Only the rows of the requested PageSize/PageIndex are kept for mapping.
            tempdt = tempdt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drUSER in tempdt.Rows)
            {
                USERModel userModel = new USERModel();
                // Each row is mapped with the same routine used by the other list methods, so all
                // columns it reads must exist in the table.
                BindDataRowToModel(drUSER, userModel);
                list.Add(userModel);
            }
            return list;
        }

        /// <summary>
        /// 获取USER List信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PhoneNumber">手机号码</param>
        /// <param name="UserPattern">用户模式</param>
        /// <param name="UserStatus">账号状态</param>
        /// <returns></returns>
        public static List<USERModel> GetUserByPhoneNum(Transaction transaction, string PhoneNumber, int UserPattern, int UserStatus)
        {
            // Returns an empty list when no user has this phone, pattern and status; more than one
            // match is returned as more than one entry.
            List<USERModel> list = new List<USERModel>();
            // Only the phone number is text and goes through SqlText; pattern and status are
            // integers written straight into the SQL.
            string sql = "SELECT * FROM PLATFORM_FRAMEWORK.T_USER WHERE USER_MOBILEPHONE = '" + SqlText(PhoneNumber) + "' AND USER_PATTERN = " + UserPattern.ToString() + " AND USER_STATUS = " + UserStatus.ToString();
            // The USER object is used only to run the SQL on the given transaction.
            DataTable dt = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction).ExecuteDataTable(sql, null, 0, 0);
            foreach (DataRow drUSER in dt.Rows)
            {
                USERModel userModel = new USERModel();
                BindDataRowToModel(drUSER, userModel);
                list.Add(userModel);
            }
            return list;
        }

        /// <summary>
        /// USERMODEL赋值
        /// </summary>
        /// <param name="drUSER"></param>
        /// <param name="userModel"></param>
        public static void BindDataRowToModel(DataRow drUSER, USERModel userModel)
        {
            // The ID is stored both as a number and in its encrypted form, so callers can identify
            // the user either way.
            userModel.USER_ID = drUSER["USER_ID"].TryParseToInt();
            userModel.USER_ID_Encrypted = drUSER["USER_ID"].ToEncrypt();
            // For nullable columns the blank check leaves the model property untouched when the
            // cell is DBNull, because DBNull.ToString() returns an empty string.
            if (!String.IsNullOrWhiteSpace(drUSER["USERTYPE_ID"].ToString()))
            {
                userModel.USERTYPE_ID = drUSER["USERTYPE_ID"].TryParseToInt();
            }
            // Text columns are copied as-is; a DBNull cell becomes an empty string, not null.
            userModel.USER_NAME = drUSER["USER_NAME"].ToString();
            userModel.USER_PASSPORT = drUSER["USER_PASSPORT"].ToString();
            userModel.USER_PASSWORD = drUSER["USER_PASSWORD"].ToString();
            if (!String.IsNullOrWhiteSpace(drUSER["USER_TIMEOUT"].ToString()))
            {
                userModel.USER_TIMEOUT = drUSER["USER_TIMEOUT"].TryParseToInt();
            }
            if (!String.IsNullOrWhiteSpace(drUSER["USER_INDEX"].ToString()))
            {
                userModel.USER_INDEX = drUSER["USER_INDEX"].TryParseToInt();
            }
            if (!String.IsNullOrWhiteSpace(drUSER["USER_INDEFINIT"].ToString()))
            {
                userModel.USER_INDEFINIT = drUSER["USER_INDEFINIT"].TryParseToInt();
            }
            if (!String.IsNullOrWhiteSpace(drUSER["USER_EXPIRY"].ToString()))
            {
                // Dates are parsed only when the cell has text, so a null expiry stays unset on
                // the model.
                userModel.USER_EXPIRY = drUSER["USER_EXPIRY"].TryParseToDateTime();
            }
            // USER_CITYAUTHORITY stays one string here; only GetUSERDetail splits it into
            // ServerpartList.
            userModel.USER_CITYAUTHORITY = drUSER["USER_CITYAUTHORITY"].ToString();
            if (!String.IsNullOrWhiteSpace(drUSER["USER_REPEATLOGON"].ToString()))
            {
                userModel.USER_REPEATLOGON = drUSER["USER_REPEATLOGON"].TryParseToShort();
            }
            userModel.USER_MOBILEPHONE = drUSER["USER_MOBILEPHONE"].ToString();
            if (!String.IsNullOrWhiteSpace(drUSER["USER_PROVINCE"].ToString()))
            {
                userModel.USER_PROVINCE = drUSER["USER_PROVINCE"].TryParseToInt();
            }
            // Every column named in this method must be in the row, since the DataRow indexer
            // throws for a missing column; a narrower SELECT cannot be passed in.
            userModel.PROVINCE_UNIT = drUSER["PROVINCE_UNIT"].ToString();
            if (!String.IsNullOrWhiteSpace(drUSER["BUSINESSMAN_ID"].ToString()))
            {
                userModel.BUSINESSMAN_ID = drUSER["BUSINESSMAN_ID"].TryParseToInt();
            }
            userModel.BUSINESSMAN_NAME = drUSER["BUSINESSMAN_NAME"].ToString();
            if (!String.IsNullOrWhiteSpace(drUSER["USER_PATTERN"].ToString()))
            {
                userModel.USER_PATTERN = drUSER["USER_PATTERN"].TryParseToShort();
            }
            if (!String.IsNullOrWhiteSpace(drUSER["SUPER_ADMIN"].ToString()))
            {
                userModel.SUPER_ADMIN = drUSER["SUPER_ADMIN"].TryParseToShort();
            }
            // USER_STATUS is parsed straight away, without the blank check used for the other
            // numeric columns.
            userModel.USER_STATUS = drUSER["USER_STATUS"].TryParseToShort();
            if (!String.IsNullOrWhiteSpace(drUSER["STAFF_ID"].ToString()))
            {
                userModel.STAFF_ID = drUSER["STAFF_ID"].TryParseToInt();
            }
            userModel.STAFF_NAME = drUSER["STAFF_NAME"].ToString();
            if (!String.IsNullOrWhiteSpace(drUSER["OPERATE_DATE"].ToString()))
            {
                userModel.OPERATE_DATE = drUSER["OPERATE_DATE"].TryParseToDateTime();
            }
            userModel.USER_DESC = drUSER["USER_DESC"].ToString();
            // ServerpartList, SystemRoleList, ServerpartShopList and the push fields are not set
            // by this mapping; only GetUSERDetail fills them.
            userModel.USER_HEADIMGURL = drUSER["USER_HEADIMGURL"].ToString();
        }

        /// <summary>
        /// 获取USER Detail信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="USERId"></param>
        /// <returns></returns>
        public static USERModel GetUSERDetail(Transaction transaction, int USERId, bool ShowPush = true)
        {
            // When no row has this ID the model comes back empty with USER_ID unset;
            // AuthorAnalysis and AuthorPush test USER_ID for null to detect that.
            USERModel userModel = new USERModel();
            USER _USER = new USER(transaction) { USER_ID = USERId };
            // Select loads the row whose key was set in the initializer and reports whether it was
            // found.
            if (_USER.Select())
            {
                userModel.USER_ID = _USER.USER_ID;
                userModel.USER_ID_Encrypted = _USER.USER_ID_Encrypt;
                userModel.USERTYPE_ID = _USER.USERTYPE_ID;
                userModel.USER_NAME = _USER.USER_NAME;
                userModel.USER_PASSPORT = _USER.USER_PASSPORT;
                userModel.USER_PASSWORD = _USER.USER_PASSWORD;
                userModel.USER_TIMEOUT = _USER.USER_TIMEOUT;
                userModel.USER_INDEX = _USER.USER_INDEX;
                userModel.USER_INDEFINIT = _USER.USER_INDEFINIT;
                userModel.USER_EXPIRY = _USER.USER_EXPIRY;
                userModel.USER_CITYAUTHORITY = _USER.USER_CITYAUTHORITY;
                // USER_CITYAUTHORITY is split on single spaces, e.g. "A01 B02" gives
                // ["A01","B02"]; two spaces in a row produce an empty entry in the array.
                if (!String.IsNullOrWhiteSpace(_USER.USER_CITYAUTHORITY))
                {
                    // The string is split again for the size, the loop bound and each element; all
                    // give the same array, so the copy keeps the order of the codes.
                    userModel.ServerpartList = new string[_USER.USER_CITYAUTHORITY.Split(' ').Length];
                    for (int i = 0; i < _USER.USER_CITYAUTHORITY.Split(' ').Length; i++)
                    {
                        userModel.ServerpartList[i] = _USER.USER_CITYAUTHORITY.Split(' ')[i];
                    }
                }
                else
                {
                    // When found, ServerpartList is an empty array rather than null, so AuthorPush
                    // can read its Length.
                    userModel.ServerpartList = new string[] { };
                }
                userModel.USER_REPEATLOGON = _USER.USER_REPEATLOGON;
                userModel.USER_MOBILEPHONE = _USER.USER_MOBILEPHONE;
                userModel.USER_PROVINCE = _USER.USER_PROVINCE;
                userModel.PROVINCE_UNIT = _USER.PROVINCE_UNIT;
                userModel.BUSINESSMAN_ID = _USER.BUSINESSMAN_ID;
                userModel.BUSINESSMAN_NAME = _USER.BUSINESSMAN_NAME;
                userModel.USER_PATTERN = _USER.USER_PATTERN;
                userModel.SUPER_ADMIN = _USER.SUPER_ADMIN;
                userModel.USER_STATUS = _USER.USER_STATUS;
                userModel.STAFF_ID = _USER.STAFF_ID;
                userModel.STAFF_NAME = _USER.STAFF_NAME;
                userModel.OPERATE_DATE = _USER.OPERATE_DATE;
                userModel.USER_DESC = _USER.USER_DESC;
                userModel.USER_HEADIMGURL = _USER.USER_HEADIMGURL;
                //角色信息
                DataTable dt = SYSTEMROLEHelper.GetUserRoles(transaction, USERId, 1000);
                if (dt.Rows.Count > 0)
                {
                    userModel.SystemRoleList = new int[dt.Rows.Count];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        userModel.SystemRoleList[i] = dt.Rows[i]["SYSTEMROLE_ID"].TryParseToInt();
                    }
                }
                else
                {
                    // An empty array here means the user has no roles of that type; passing it
                    // back into SynchroUSER would clear every role link.
                    userModel.SystemRoleList = new int[] { };
                }
                //用户权限信息
                DataTable dtAuthor = new USERAUTHORITY(transaction).FillDataTable("WHERE USER_ID = " + USERId.ToString());
                if (dtAuthor.Rows.Count > 0)
                {
                    userModel.ServerpartShopList = new int[dtAuthor.Rows.Count];
                    for (int i = 0; i < dtAuthor.Rows.Count; i++)
                    {
                        userModel.ServerpartShopList[i] = dtAuthor.Rows[i]["SERVERPARTSHOP_ID"].TryParseToInt();
                    }
                }
                else
                {
                    // As with roles, an empty array is set rather than null, so a save of this
                    // model leaves no authorities behind.
                    userModel.ServerpartShopList = new int[] { };
                }
                //推送权限
                if (ShowPush)
                {
                    // Both permission checks key on the mobile phone and the province, so a user
                    // missing either keeps AnalysisPermission and PushPermission at their default.
                    if (_USER.USER_PROVINCE != null && !String.IsNullOrWhiteSpace(_USER.USER_MOBILEPHONE))
                    {
                        // AnalysisPermission is granted when a membership with this phone, under
                        // owner unit 249, holds an authority on the module with the fixed
                        // MODULE_GUID.
                        string sql = string.Format(@"SELECT 
                            C.MEMBERSHIP_ID,C.MEMBERSHIP_NAME  
                        FROM 
                            MOBILESERVICE_PLATFORM.T_MODULE A,
                            MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY B,
                            MOBILESERVICE_PLATFORM.T_MEMBERSHIP C 
                        WHERE 
                            A.MODULE_ID = B.MODULE_ID AND B.MEMBERSHIP_ID = C.MEMBERSHIP_ID AND 
                            A.MODULE_GUID = '89a1f248-2113-4d57-84b1-c2e6edb9e8ee' AND 
                            C.OWNERUNIT_ID = 249 AND C.MEMBERSHIP_MOBILEPHONE = '{0}'", SqlText(_USER.USER_MOBILEPHONE));
                        // The WECHATAPPSIGN object is used only to run the SQL; any matching row
                        // is enough.
                        if (new WECHATAPPSIGN(transaction).ExecuteDataTable(sql, null, 0, 0).Rows.Count > 0)
                        {
                            userModel.AnalysisPermission = true;
                        }

                        // Finds push details whose PUSH_MODULE text contains the code of the push
                        // module numbered RevenueSend, for this phone and province; the last
                        // placeholder picks "=" for pattern 2000 and "<>" otherwise, e.g. pattern
                        // 2000 gives "B.GROUP_TYPE = 2000".
                        sql = string.Format(@"SELECT 
                            A.RTWECHATPUSH_ID,A.NICK_NAME,D.WECHATPUBLICSIGN_NAME,
                            B.GROUP_TYPE,B.PROVINCE_CODE,B.SERVERPART_IDS 
                        FROM 
                            MOBILESERVICE_PLATFORM.T_RTWECHATPUSH A,
                            MOBILESERVICE_PLATFORM.T_RTWECAHTPUSHDTAIL B,
                            MOBILESERVICE_PLATFORM.T_PUSHMODULE C,
                            MOBILESERVICE_PLATFORM.T_WECHATPUBLICSIGN D 
                        WHERE 
                            A.RTWECHATPUSH_ID = B.RTWECHATPUSH_ID AND 
                            A.WECHATPUBLICSIGN_ID = C.WECHATPUBLICSIGN_ID AND 
                            A.WECHATPUBLICSIGN_ID = D.WECHATPUBLICSIGN_ID AND 
                            B.PUSH_MODULE LIKE '%' || C.PUSHMODULE_CODE || '%' AND 
                            C.PUSHMODULE_NUM = 'RevenueSend' AND A.MOBILEPHONE_NUMBER = '{0}' AND 
                            B.PROVINCE_CODE = {1} AND B.GROUP_TYPE {2} 2000", SqlText(_USER.USER_MOBILEPHONE),
                            _USER.USER_PROVINCE, _USER.USER_PATTERN == 2000 ? "=" : "<>");
                        // The rows found here drive PushPermission and PushList; with no rows both
                        // keep their defaults.
                        DataTable dtPush = new WECHATAPPSIGN(transaction).ExecuteDataTable(sql, null, 0, 0);
                        if (dtPush.Rows.Count > 0)
                        {
                            userModel.PushPermission = true;
                            userModel.PushList = new List<CommonTypeModel>();
                            // DataTable.Select with an empty filter and a sort returns all rows
                            // ordered by RTWECHATPUSH_ID.
                            foreach (DataRow drTemp in dtPush.Select("", "RTWECHATPUSH_ID"))
                            {
                                // Each entry shows the public sign name as label, the province
                                // code as value and the group type as type; key is filled from the
                                // server part IDs.
                                CommonTypeModel model = new CommonTypeModel
                                {
                                    label = drTemp["WECHATPUBLICSIGN_NAME"].ToString(),
                                    value = drTemp["PROVINCE_CODE"].TryParseToInt(),
                                    key = "",
                                    type = drTemp["GROUP_TYPE"].TryParseToInt(),
                                };
                                // SERVERPART_IDS "12,15" becomes key "1-12,1-15": each ID gets the
                                // "1-" prefix and the parts are joined with commas.
                                if (drTemp["SERVERPART_IDS"].ToString() != "")
                                {
                                    foreach (string k in drTemp["SERVERPART_IDS"].ToString().Split(','))
                                    {
                                        model.key += (model.key == "" ? "" : ",") + "1-" + k;
                                    }
                                }
                                userModel.PushList.Add(model);
                            }
                        }
                    }
                }
            }
            return userModel;
        }
        /// <summary>
        /// 同步用户
        /// </summary>
        /// <param name="userModel"></param>
        /// <returns></returns>
        public static bool SynchroUSER(Transaction transaction, USERModel userModel, ref string FailureString)
        {
            // isSuccess turns false only when an update targets a missing user; an existing
            // passport returns false at once.
            bool isSuccess = true;
            USER _USER = new USER(transaction);
            // A model without USER_ID is treated as a new user, and a new user is rejected when
            // the lower-cased passport already exists.
            if (userModel.USER_ID == null)
            {
                if (_USER.GetCount("WHERE USER_PASSPORT = '" + SqlText(userModel.USER_PASSPORT.ToLower()) + "'") > 0)
                {
                    FailureString = "同步失败，账号已存在！";
                    return false;
                }
            }
            // With an ID the stored row is loaded and overwritten; without one a new row is
            // inserted.
            if (userModel.USER_ID != null)
            {
                _USER.USER_ID = userModel.USER_ID;
                if (_USER.Select())
                {
                    // SynchroModelToObject copies every field, so null fields in the model clear
                    // the stored values except where it supplies defaults.
                    SynchroModelToObject(_USER, userModel);
                    _USER.Update();
                }
                else
                {
                    isSuccess = false;
                    // FailureString is filled only on failure; the caller's value is otherwise
                    // left as it was.
                    FailureString = "更新失败，数据不存在！";
                }
            }
            else
            {
                SynchroModelToObject(_USER, userModel);
                _USER.Insert();
                // The key that Insert leaves on the object is copied back, so the caller sees the
                // new ID and the link rows below use it.
                userModel.USER_ID = _USER.USER_ID;
            }
            //同步对用数据表
            if (userModel.SystemRoleList != null)
            {
                // Roles are replaced, not merged: every link of this user is deleted first and the
                // listed roles are then written again.
                string sql = "DELETE FROM T_USERSYSTEMROLE WHERE USER_ID = " + _USER.USER_ID.ToString();
                _USER.ExecuteNonQuery(sql, null);
                if (userModel.SystemRoleList.Length > 0)
                {
                    foreach (int roleId in userModel.SystemRoleList)
                    {
                        // Each link is saved with role type 1000 and the current time through
                        // USERSYSTEMROLEHelper.
                        USERSYSTEMROLEHelper.SynchroUSERSYSTEMROLE(transaction, new USERSYSTEMROLEModel
                        {
                            USER_ID = _USER.USER_ID,
                            SYSTEMROLE_ID = roleId,
                            OPERATE_DATE = DateTime.Now,
                            SYSTEMROLE_TYPE = 1000,
                        });
                    }
                }
            }
            // Shop authorities follow the same rule: null keeps them, an array replaces them all.
            if (userModel.ServerpartShopList != null)
            {
                string sql = "DELETE FROM T_USERAUTHORITY WHERE USER_ID = " + _USER.USER_ID.ToString();
                _USER.ExecuteNonQuery(sql, null); 
                if (userModel.ServerpartShopList.Length > 0)
                {
                    foreach (int shopId in userModel.ServerpartShopList)
                    {
                        // Each authority row records the user's province as OWNERUNIT_ID, so the
                        // province must be set before saving if that column matters.
                        new USERAUTHORITY(_USER)
                        {
                            USER_ID = _USER.USER_ID,
                            OWNERUNIT_ID = _USER.USER_PROVINCE,
                            SERVERPARTSHOP_ID = shopId,
                            OPERATE_DATE = DateTime.Now,
                        }.Insert();
                    }
                }
            }
            // true means the user row was written; the role and authority writes do not change
            // this value.
            return isSuccess;
        }
        /// <summary>
        /// USER赋值
        /// </summary>
        /// <param name="_USER"></param>
        /// <param name="userModel"></param>
        public static void SynchroModelToObject(USER _USER, USERModel userModel)
        {
            // Copies the model onto the USER object field by field, filling defaults where the
            // model leaves a value empty: blank password, USER_INDEFINIT, USER_PATTERN,
            // SUPER_ADMIN, USER_STATUS and OPERATE_DATE.
            _USER.USERTYPE_ID = userModel.USERTYPE_ID;
            _USER.USER_NAME = userModel.USER_NAME;
            _USER.USER_PASSPORT = userModel.USER_PASSPORT;
            if (String.IsNullOrWhiteSpace(userModel.USER_PASSWORD))
            {
                // With no password given, the encrypted passport becomes the password, the same
                // rule CreateUserPassword applies to old rows.
                _USER.USER_PASSWORD = _USER.USER_PASSPORT.ToEncrypt();
            }
            else
            {
                // A given password is stored as passed in, without ToEncrypt; ModifyUserInfo, by
                // contrast, encrypts the value before storing it.
                _USER.USER_PASSWORD = userModel.USER_PASSWORD;
            }
            _USER.USER_TIMEOUT = userModel.USER_TIMEOUT;
            _USER.USER_INDEX = userModel.USER_INDEX;
            if (userModel.USER_INDEFINIT == null)
            {
                // A null USER_INDEFINIT becomes 1.
                _USER.USER_INDEFINIT = 1;
            }
            else
            {
                _USER.USER_INDEFINIT = userModel.USER_INDEFINIT;
            }
            _USER.USER_EXPIRY = userModel.USER_EXPIRY;
            _USER.USER_CITYAUTHORITY = userModel.USER_CITYAUTHORITY;
            _USER.USER_REPEATLOGON = userModel.USER_REPEATLOGON;
            _USER.USER_MOBILEPHONE = userModel.USER_MOBILEPHONE;
            _USER.USER_PROVINCE = userModel.USER_PROVINCE;
            _USER.PROVINCE_UNIT = userModel.PROVINCE_UNIT;
            _USER.BUSINESSMAN_ID = userModel.BUSINESSMAN_ID;
            _USER.BUSINESSMAN_NAME = userModel.BUSINESSMAN_NAME;
            if (userModel.USER_PATTERN == null)
            {
                // A null pattern becomes 1000, which later sends AuthorPush into its
                // province-based branch.
                _USER.USER_PATTERN = (short)1000;
            }
            else
            {
                _USER.USER_PATTERN = userModel.USER_PATTERN;
            }
            if (userModel.SUPER_ADMIN == null)
            {
                // A null SUPER_ADMIN becomes 0 and a null USER_STATUS becomes 1, the status that
                // ModifyUserPassword searches for.
                _USER.SUPER_ADMIN = (short)0;
            }
            else
            {
                _USER.SUPER_ADMIN = userModel.SUPER_ADMIN;
            }
            if (userModel.USER_STATUS == null)
            {
                _USER.USER_STATUS = (short)1;
            }
            else
            {
                _USER.USER_STATUS = userModel.USER_STATUS;
            }
            _USER.STAFF_ID = userModel.STAFF_ID;
            _USER.STAFF_NAME = userModel.STAFF_NAME;
            if (userModel.OPERATE_DATE == null)
            {
                // OPERATE_DATE falls back to the current server time when the model carries none.
                _USER.OPERATE_DATE = DateTime.Now;
            }
            else
            {
                _USER.OPERATE_DATE = userModel.OPERATE_DATE;
            }
            _USER.USER_DESC = userModel.USER_DESC;
            _USER.USER_HEADIMGURL = userModel.USER_HEADIMGURL;
        }

        /// <summary>
        /// 删除USER信息
        /// </summary>
        /// <param name="transaction">数据库访问事务处理对象</param>
        /// <param name="USERId">用户id</param>
        /// <returns></returns>
        public static bool DeleteUSER(Transaction transaction, int? USERId)
        {
            // Returns false when the ID is null or no row exists; otherwise it returns the result
            // of Update.
            bool isSuccess = false;
            if (USERId != null)
            {
                USER _USER = new USER(transaction) { USER_ID = USERId };
                if (_USER.Select())
                {
                    // Deletion is a status change to 0; the row and its role and authority links
                    // stay in place.
                    _USER.USER_STATUS = (short)0;
                    isSuccess = _USER.Update();
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 获取User List
        /// </summary>
        /// <param name="UserTypeId">类型，1：运营人员  0：外联人员</param>
        /// <param name="dtUser"></param>
        /// <returns></returns>
        public static List<USERModel> GetUserList(int UserTypeId, DataTable dtUser)
        {
            // Works on a DataTable the caller already loaded, so it makes no database call.
            List<USERModel> list = new List<USERModel>();
            // DataTable.Select keeps rows with the given USERTYPE_ID and orders them by
            // USER_INDEX, then USER_ID; the table needs every column BindDataRowToModel reads.
            foreach (DataRow drUser in dtUser.Select("USERTYPE_ID = " + UserTypeId.ToString(), "USER_INDEX,USER_ID"))
            {
                USERModel objUser = new USERModel();
                BindDataRowToModel(drUser, objUser);
                list.Add(objUser);
            }
            return list;
        }

        /// <summary>
        /// 获取User List
        /// </summary>
        /// <param name="UserTypeId">类型，1：运营人员  0：外联人员</param>
        /// <param name="dtUser"></param>
        /// <returns></returns>
        public static List<CommonTypeModel> GetUserTree(int UserTypeId, DataTable dtUser)
        {
            // Builds flat tree nodes for users of one type, with the same filter and order as
            // GetUserList.
            List<CommonTypeModel> list = new List<CommonTypeModel>();
            foreach (DataRow drUser in dtUser.Select("USERTYPE_ID = " + UserTypeId.ToString(), "USER_INDEX,USER_ID"))
            {
                CommonTypeModel objUser = new CommonTypeModel();
                // The node value is the user ID, parsed with TryParseToInt(0).
                objUser.value = drUser["USER_ID"].TryParseToInt(0);
                objUser.label = drUser["USER_NAME"].ToString();
                objUser.type = 2;
                // Node type is fixed at 2 and the key is type plus ID, e.g. user 57 gives key
                // "2-57".
                objUser.key = objUser.type + "-" + objUser.value.ToString();
                list.Add(objUser);
            }
            return list;
        }

        /// <summary>
        /// 保存角色被授权用户
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="userModel"></param>
        /// <param name="SYSTEMROLEList"></param>
        /// <returns></returns>
        public static bool SaveUserSystemRoles(Transaction transaction, USERModel userModel, List<SYSTEMROLEModel> SYSTEMROLEList)
        {
            // Same save flow as SynchroUSER but without the passport check; role links are
            // rewritten only when the user row was found or inserted.
            bool isSuccess = true;
            USER _USER = new USER(transaction);
            if (userModel.USER_ID != null)
            {
                _USER.USER_ID = userModel.USER_ID;
                if (_USER.Select())
                {
                    SynchroModelToObject(_USER, userModel);
                    _USER.Update();
                }
                else
                {
                    isSuccess = false;
                }
            }
            else
            {
                SynchroModelToObject(_USER, userModel);
                _USER.Insert();
                // The new ID is copied back to the model, because the DELETE below and each role
                // link read userModel.USER_ID.
                userModel.USER_ID = _USER.USER_ID;
            }
            // A null SYSTEMROLEList keeps existing links; an empty list removes all of them.
            if (isSuccess && SYSTEMROLEList != null)
            {
                string sql = "DELETE FROM T_USERSYSTEMROLE WHERE USER_ID = " + userModel.USER_ID.ToString();
                _USER.ExecuteNonQuery(sql, null);
                //同步对应用户表
                if (SYSTEMROLEList.Count > 0)
                {
                    foreach (SYSTEMROLEModel role in SYSTEMROLEList)
                    {
                        // Links are inserted directly as USERSYSTEMROLE objects; no
                        // SYSTEMROLE_TYPE is set here, unlike the links written by SynchroUSER.
                        USERSYSTEMROLE _USERSYSTEMROLE = new USERSYSTEMROLE(transaction);
                        _USERSYSTEMROLE.USER_ID = userModel.USER_ID;
                        _USERSYSTEMROLE.SYSTEMROLE_ID = role.SYSTEMROLE_ID;
                        _USERSYSTEMROLE.OPERATE_DATE = System.DateTime.Now;
                        _USERSYSTEMROLE.Insert();
                    }
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// 登录账号显示用户信息的修改
        /// </summary>
        /// <param name="userModel"></param>
        /// <returns></returns>
        public static bool ModifyUserInfo(Transaction transaction, USERModel userModel)
        {
            // Updates only the profile fields the user may change themselves; other columns keep
            // their stored values.
            bool isSuccess = true;
            USER _USER = new USER(transaction);
            // The user is found by plain ID when present, else by its encrypted ID.
            if (userModel.USER_ID != null)
            {
                _USER.USER_ID = userModel.USER_ID;
            }
            else
            {
                _USER.USER_ID_Encrypt = userModel.USER_ID_Encrypted;
            }
            if (_USER.Select())
            {
                // Blank or null fields in the model leave the stored value as it is, so partial
                // models are allowed.
                if (!String.IsNullOrWhiteSpace(userModel.USER_NAME))
                {
                    _USER.USER_NAME = userModel.USER_NAME;
                }
                if (!String.IsNullOrWhiteSpace(userModel.USER_PASSWORD))
                {
                    // The new password is encrypted before it is stored.
                    _USER.USER_PASSWORD = userModel.USER_PASSWORD.ToEncrypt();
                }
                if (!String.IsNullOrWhiteSpace(userModel.USER_MOBILEPHONE))
                {
                    _USER.USER_MOBILEPHONE = userModel.USER_MOBILEPHONE;
                }
                if (userModel.STAFF_ID != null)
                {
                    _USER.STAFF_ID = userModel.STAFF_ID;
                }
                if (!String.IsNullOrWhiteSpace(userModel.STAFF_NAME))
                {
                    _USER.STAFF_NAME = userModel.STAFF_NAME;
                }
                // OPERATE_DATE is always rewritten, to the model's value or to the current time.
                if (userModel.OPERATE_DATE == null)
                {
                    _USER.OPERATE_DATE = DateTime.Now;
                }
                else
                {
                    _USER.OPERATE_DATE = userModel.OPERATE_DATE;
                }
                if (!String.IsNullOrWhiteSpace(userModel.USER_DESC))
                {
                    _USER.USER_DESC = userModel.USER_DESC;
                }
                _USER.Update();
            }
            else
            {
                // false means no user matched the plain or encrypted ID.
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// 修改用户手机号
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="userModel"></param>
        /// <returns></returns>
        public static bool ModifyUserMobilePhone(Transaction transaction, USERModel userModel, ref string FailureString)
        {
            bool isSuccess = true;
            // The code is valid when T_SMSIDENTITY holds a row for this phone and code dated after
            // now minus five minutes, e.g. at 10:30:00 the cutoff is 10:25:00; the cutoff text
            // comes from DateTime.ToString under the current culture and must fit the 'YYYY/MM/DD
            // HH24:MI:SS' pattern to convert.
            string sql = "SELECT * FROM HIGHWAY_EXCHANGE.T_SMSIDENTITY WHERE CELLPHONE_NUMBER = '" + SqlText(userModel.USER_MOBILEPHONE) + "' AND IDENTITY_CODE = '" + SqlText(userModel.IDENTITY_CODE) + "' AND IDENTITY_DATE > TO_DATE('" + DateTime.Now.AddMinutes(-5).ToString() + "','YYYY/MM/DD HH24:MI:SS')";
            // The AUTOTYPE object serves only to run the check; at least one matching row is
            // enough.
            if (new AUTOTYPE(transaction).ExecuteDataTable(sql, null, 0, 0).Rows.Count == 0)
            {
                FailureString = "验证码不正确！";
                isSuccess = false;
            }
            else
            {
                USER _USER = new USER(transaction);
                // Like ModifyUserInfo, the user is found by plain ID when present, else by
                // encrypted ID.
                if (userModel.USER_ID != null)
                {
                    _USER.USER_ID = userModel.USER_ID;
                }
                else
                {
                    _USER.USER_ID_Encrypt = userModel.USER_ID_Encrypted;
                }
                if (_USER.Select())
                {
                    // Only the phone is changed; OPERATE_DATE and the other fields stay as loaded.
                    _USER.USER_MOBILEPHONE = userModel.USER_MOBILEPHONE;
                    _USER.Update();
                }
                else
                {
                    FailureString = "用户信息不存在！";
                    isSuccess = false;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 修改用户头像
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="User_Id_Encrypted"></param>
        /// <returns></returns>
        public static PictureModel ChangeUserHeadImg(Transaction transaction, string User_Id_Encrypted)
        {
            // Returns an empty PictureModel and saves no file when no user has this encrypted ID.
            PictureModel pictureModel = new PictureModel();
            USER _USER = new USER(transaction) { USER_ID_Encrypt = User_Id_Encrypted };
            if (_USER.Select())
            {
                //获取上传文件流
                pictureModel = PictureHelper.SaveImgFile("/UploadImageDir/User/", AppSettings.AlsaRenApiMainUrls, "");
                _USER.USER_HEADIMGURL = pictureModel.ImageUrl;
                // The user row is updated only after the file has been saved, so a failed save
                // leaves the old URL.
                _USER.Update();
            }
            return pictureModel;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="userPassword"></param>
        /// <returns></returns>
        public static bool ModifyUserPassword(Transaction transaction, UserPassword userPassword, ref string FailureString)
        {
            // Starts as false; only a completed update sets it to true, and every failure path
            // sets FailureString.
            bool isSuccess = false;
            USER _USER = new USER(transaction);
            // DataType 1000 changes the password by checking the old one; any other value uses the
            // SMS identity code and the phone number.
            if (userPassword.DataType == 1000)
            {
                _USER.USER_ID_Encrypt = userPassword.User_Id_Encrypted;
                // The old password is checked by encrypting the given one and comparing it to the
                // stored value; a missing user and a wrong password give the same message.
                if (_USER.Select() && _USER.USER_PASSWORD == userPassword.OriginPassword.ToEncrypt())
                {
                    _USER.USER_PASSWORD = userPassword.NewPassword.ToEncrypt();
                    _USER.OPERATE_DATE = DateTime.Now;
                    _USER.Update();
                    isSuccess = true;
                }
                else
                {
                    FailureString = "更新失败，账号或密码不正确！";
                }
            }
            else
            {
                // Same five-minute identity-code check as ModifyUserMobilePhone, but against the
                // phone number given in the request.
                string sql = "SELECT 1 FROM HIGHWAY_EXCHANGE.T_SMSIDENTITY WHERE CELLPHONE_NUMBER = '" + SqlText(userPassword.UserMobilephone) + "' AND IDENTITY_CODE = '" + SqlText(userPassword.IdentityCode) + "' AND IDENTITY_DATE > TO_DATE('" + DateTime.Now.AddMinutes(-5).ToString() + "','YYYY/MM/DD HH24:MI:SS')";
                if (new AUTOTYPE(transaction).ExecuteDataTable(sql, null, 0, 0).Rows.Count == 0)
                {
                    FailureString = "验证码不正确！";
                }
                else
                {
                    // The user is searched by phone and USER_STATUS 1, so users soft-deleted by
                    // DeleteUSER (status 0) cannot reset their password this way.
                    _USER.AddSearchParameter("USER_MOBILEPHONE", userPassword.UserMobilephone);
                    _USER.AddSearchParameter("USER_STATUS", 1);
                    if (_USER.Search())
                    {
                        // Both paths store the new password encrypted and stamp OPERATE_DATE.
                        _USER.USER_PASSWORD = userPassword.NewPassword.ToEncrypt();
                        _USER.OPERATE_DATE = DateTime.Now;
                        _USER.Update();
                        isSuccess = true;
                    }
                    else
                    {
                        FailureString = "更新失败，手机号码不存在！";
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 根据登录号更新密码
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool CreateUserPassword(Transaction transaction)
        {
            bool isSuccess = true;
            // Fills in every null password with the encrypted passport, the same default
            // SynchroModelToObject uses; rows that already have a password are untouched.
            List<USER> list = new USER(transaction).FillCollection("WHERE USER_PASSWORD IS NULL");
            foreach (USER _USER in list)
            {
                _USER.USER_PASSWORD = _USER.USER_PASSPORT.ToEncrypt();
                _USER.Update();
            }
            // Always returns true.
            return isSuccess;
        }

        /// <summary>
        /// 记录日志信息（T_DATACHANGE）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="TableID"></param>
        /// <param name="TableName"></param>
        /// <param name="OwnerName"></param>
        /// <param name="OperateUserID"></param>
        /// <param name="OperateUserName"></param>
        /// <param name="OperateDesc"></param>
        public static void RecordDataChangeLog(Transaction _Transaction, int TableID, string TableName, string OwnerName, int? OperateUserID, string OperateUserName, string OperateDesc)
        {
            // The key comes from SEQ_DATACHANGE.NEXTVAL and the time from SYSDATE, so the database
            // clock is used; text values go through SqlText and a null operator ID is written as
            // the literal NULL, e.g. 12 gives 12 and null gives NULL.
            string sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_DATACHANGE (
                    DATACHANGE_ID,TABLE_ID,TABLE_NAME,OWNER_NAME,
                    STAFF_ID,STAFF_NAME,OPERATE_DATE,OPERATE_DESC) 
                VALUES (PLATFORM_FRAMEWORK.SEQ_DATACHANGE.NEXTVAL,
                    {0},'{1}','{2}',{3},'{4}',SYSDATE,'{5}')", TableID, SqlText(TableName), SqlText(OwnerName), OperateUserID == null ? "NULL" : OperateUserID.ToString(),
                    SqlText(OperateUserName), SqlText(OperateDesc));
            // The insert runs on the caller's transaction, so it is kept or dropped together with
            // the change it describes.
            new USER(_Transaction).ExecuteNonQuery(sql, null);
        }

        /// <summary>
        /// 授权看板权限
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="userId"></param>
        /// <param name="AuthorType"></param>
        /// <param name="OperateUser"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool AuthorAnalysis(Transaction transaction, int userId, bool AuthorType, string OperateUser, ref string errorMsg)
        {
            // The user is loaded without push data; an empty model (USER_ID null) means no such
            // user.
            USERModel userModel = GetUSERDetail(transaction, userId, false);
            if (userModel == null || userModel.USER_ID == null)
            {
                errorMsg = "用户信息不存在！";
                return false;
            }
            else if (String.IsNullOrWhiteSpace(userModel.USER_MOBILEPHONE))
            {
                errorMsg = "请填写正确的手机号码！";
                return false;
            }
            // The change is logged before anything else, in both the grant and revoke cases.
            RecordDataChangeLog(transaction, (int)userId, "T_USER", "PLATFORM_FRAMEWORK", null, OperateUser,
                OperateUser + "于" + DateTime.Now.ToString() + (AuthorType ? "授权" : "取消") + "用户" + userModel.USER_NAME + "【" + userModel.USER_PASSPORT + "】云途看板权限");
            // The membership is matched by phone, MEMBERSHIP_STATE 1000 and owner unit 249; these
            // same values are written when one is created below.
            MEMBERSHIP _MEMBERSHIP = new MEMBERSHIP(transaction);
            _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_MOBILEPHONE", userModel.USER_MOBILEPHONE);
            _MEMBERSHIP.AddSearchParameter("MEMBERSHIP_STATE", 1000);
            _MEMBERSHIP.AddSearchParameter("OWNERUNIT_ID", 249);
            if (AuthorType)
            {
                // Granting gives authority on modules 205 and 209.
                int[] ModuleIds = new int[] { 205, 209 };
                if (!_MEMBERSHIP.Search())
                {
                    // No membership matched, so the object is reset and filled as a new membership
                    // for the user's phone, name, province and province unit.
                    _MEMBERSHIP.ResetProperty();
                    _MEMBERSHIP.PROVINCE_CODE = userModel.USER_PROVINCE;
                    _MEMBERSHIP.MEMBERSHIP_TYPE = 1000;
                    _MEMBERSHIP.MEMBERSHIP_NAME = userModel.USER_NAME;
                    _MEMBERSHIP.MEMBERSHIP_MOBILEPHONE = userModel.USER_MOBILEPHONE;
                    _MEMBERSHIP.OWNERUNIT_ID = 249;
                    _MEMBERSHIP.OWNERUNIT_NAME = userModel.PROVINCE_UNIT;
                    _MEMBERSHIP.MEMBERSHIP_STATE = (short)1000;
                    _MEMBERSHIP.ADDTIME = DateTime.Now;
                    _MEMBERSHIP.STAFF_NAME = "平台授权";
                    _MEMBERSHIP.OPERATE_DATE = DateTime.Now;
                    _MEMBERSHIP.Insert();

                    // A new RTPASSPORTINFO row links the user and the new membership, using the
                    // MEMBERSHIP_ID the insert left on the object.
                    RTPASSPORTINFO _RTPASSPORTINFO = new RTPASSPORTINFO(transaction);
                    _RTPASSPORTINFO.PROVINCE_CODE = userModel.USER_PROVINCE;
                    _RTPASSPORTINFO.USER_ID = userModel.USER_ID;
                    _RTPASSPORTINFO.MEMBERSHIP_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                    _RTPASSPORTINFO.Insert();

                    // Both module authorities are inserted with state 1 for the new membership.
                    foreach (int ModuleId in ModuleIds)
                    {
                        MODULEAUTHORITY _MODULEAUTHORITY = new MODULEAUTHORITY(transaction);
                        _MODULEAUTHORITY.MEMBERSHIP_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                        _MODULEAUTHORITY.MODULE_ID = ModuleId;
                        _MODULEAUTHORITY.MODULEAUTHORITY_STATE = 1;
                        _MODULEAUTHORITY.ADDTIME = DateTime.Now;
                        _MODULEAUTHORITY.OPERATE_DATE = DateTime.Now;
                        _MODULEAUTHORITY.Insert();
                    }
                }
                else
                {
                    // For an existing membership, the link row is added only when none matches
                    // province, user and membership, so granting twice creates no duplicate.
                    RTPASSPORTINFO _RTPASSPORTINFO = new RTPASSPORTINFO(transaction);
                    _RTPASSPORTINFO.AddSearchParameter("PROVINCE_CODE", userModel.USER_PROVINCE);
                    _RTPASSPORTINFO.AddSearchParameter("USER_ID", userModel.USER_ID);
                    _RTPASSPORTINFO.AddSearchParameter("MEMBERSHIP_ID", _MEMBERSHIP.MEMBERSHIP_ID);
                    if (!_RTPASSPORTINFO.Search())
                    {
                        _RTPASSPORTINFO.ResetProperty();
                        _RTPASSPORTINFO.PROVINCE_CODE = userModel.USER_PROVINCE;
                        _RTPASSPORTINFO.USER_ID = userModel.USER_ID;
                        _RTPASSPORTINFO.MEMBERSHIP_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                        _RTPASSPORTINFO.Insert();
                    }
                    // Existing authorities are loaded once, and only modules not yet present are
                    // inserted; e.g. if 205 exists, only 209 is added.
                    List<MODULEAUTHORITY> list = new MODULEAUTHORITY(transaction).FillCollection("WHERE MEMBERSHIP_ID = " + _MEMBERSHIP.MEMBERSHIP_ID.ToString());
                    foreach (int ModuleId in ModuleIds)
                    {
                        if (!list.Exists(o => o.MODULE_ID == ModuleId))
                        {
                            MODULEAUTHORITY _MODULEAUTHORITY = new MODULEAUTHORITY(transaction);
                            _MODULEAUTHORITY.MEMBERSHIP_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                            _MODULEAUTHORITY.MODULE_ID = ModuleId;
                            _MODULEAUTHORITY.MODULEAUTHORITY_STATE = 1;
                            _MODULEAUTHORITY.ADDTIME = DateTime.Now;
                            _MODULEAUTHORITY.OPERATE_DATE = DateTime.Now;
                            _MODULEAUTHORITY.Insert();
                        }
                    }
                }
            }
            else if (_MEMBERSHIP.Search())
            {
                // Revoking removes only the module 205 authority; the module 209 authority, the
                // membership and the link row stay. When no membership is found nothing is removed
                // and the method still returns true.
                _MEMBERSHIP.ExecuteNonQuery("DELETE FROM MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY WHERE MODULE_ID = 205 AND MEMBERSHIP_ID = " + _MEMBERSHIP.KeyID, null);
            }
            return true;
        }
        /// <summary>
        /// 授权推送
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="userId"></param>
        /// <param name="AuthorType"></param>
        /// <param name="OperateUser"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool AuthorPush(Transaction transaction, int userId, bool AuthorType, string OperateUser, int? GroupType, string ServerpartIds, ref string errorMsg)
        {
            // Same checks as AuthorAnalysis, plus: a pattern-1000 user must have a province, since
            // that branch matches public signs and details by province.
            USERModel userModel = GetUSERDetail(transaction, userId, false);
            if (userModel == null || userModel.USER_ID == null)
            {
                errorMsg = "用户信息不存在！";
                return false;
            }
            else if (String.IsNullOrWhiteSpace(userModel.USER_MOBILEPHONE))
            {
                errorMsg = "请填写正确的手机号码！";
                return false;
            }
            else if (userModel.USER_PATTERN == 1000 && userModel.USER_PROVINCE == null)
            {
                errorMsg = "请先选择业主所在省份！";
                return false;
            }
            // The change is logged before any push rows are touched.
            RecordDataChangeLog(transaction, (int)userId, "T_USER", "PLATFORM_FRAMEWORK", null, OperateUser,
                OperateUser + "于" + DateTime.Now.ToString() + (AuthorType ? "授权" : "取消") + "用户" + userModel.USER_NAME + "【" + userModel.USER_PASSPORT + "】微信推送权限");
            // Only patterns 1000 and 2000 have branches; for any other pattern nothing is changed
            // and the method returns true after logging.
            switch (userModel.USER_PATTERN)
            {
                case 1000:
                    {
                        // Public signs are matched by a code that contains the province value as
                        // text, e.g. province 3 matches any code with "3" in it.
                        List<WECHATPUBLICSIGN> listPubilcsign = new WECHATPUBLICSIGN(transaction).FillCollection("WHERE WECHATPUBLICSIGN_CODE LIKE '%"
                            + userModel.USER_PROVINCE + "%'");
                        if (listPubilcsign.Count == 0)
                        {
                            errorMsg = "当前业主没有关联的公众号信息！";
                            return false;
                        }
                        // Each matching sign is handled separately; an error return part-way
                        // through leaves the changes already made to earlier signs in the
                        // transaction.
                        foreach (WECHATPUBLICSIGN _WECHATPUBLICSIGN in listPubilcsign)
                        {
                            PUSHMODULE _PUSHMODULE = new PUSHMODULE(transaction);
                            _PUSHMODULE.AddSearchParameter("WECHATPUBLICSIGN_ID", _WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID);
                            _PUSHMODULE.AddSearchParameter("PUSHMODULE_NUM", "RevenueSend");
                            // Only signs that have a push module numbered RevenueSend are handled;
                            // when granting, a sign without one ends the method with an error.
                            if (_PUSHMODULE.Search())
                            {
                                RTWECHATPUSH _RTWECHATPUSH = new RTWECHATPUSH(transaction);
                                _RTWECHATPUSH.AddSearchParameter("WECHATPUBLICSIGN_ID", _WECHATPUBLICSIGN.WECHATPUBLICSIGN_ID);
                                _RTWECHATPUSH.AddSearchParameter("MOBILEPHONE_NUMBER", userModel.USER_MOBILEPHONE);
                                if (AuthorType)
                                {
                                    // The user's push master row for this sign is matched by
                                    // phone; the detail rows loaded are those for this module and
                                    // province with GROUP_TYPE other than 2000.
                                    if (_RTWECHATPUSH.Search())
                                    {
                                        RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAILQuery = new RTWECAHTPUSHDTAIL(transaction);
                                        List<RTWECAHTPUSHDTAIL> listDetail = _RTWECAHTPUSHDTAILQuery.FillCollection("WHERE GROUP_TYPE <> 2000 AND PUSH_MODULE LIKE '%"
                                            + _PUSHMODULE.PUSHMODULE_CODE + "%' AND RTWECHATPUSH_ID = " + _RTWECHATPUSH.RTWECHATPUSH_ID + " AND PROVINCE_CODE = " + userModel.USER_PROVINCE.ToString());
                                        // With no GroupType, an existing detail is kept as it is;
                                        // a new one is made only when none exists.
                                        if (GroupType == null)
                                        {
                                            if (listDetail.Count == 0)
                                            {
                                                // Without a GroupType the server parts come from the
                                                // user's city authority codes, so at least one code
                                                // is required.
                                                if (userModel.ServerpartList.Length == 0)
                                                {
                                                    errorMsg = "用户未授权服务区权限！";
                                                    return false;
                                                }
                                                else
                                                {
                                                    // The codes are turned into a single comma-separated
                                                    // string of SERVERPART_ID values by the aggregate in
                                                    // one query.
                                                    DataTable dtServerpart = new SERVERPART(transaction).ExecuteDataTable(@"
                                                    SELECT WM_CONCAT(SERVERPART_ID) FROM HIGHWAY_STORAGE.T_SERVERPART WHERE " + HZQR.Common.Common.Common.GetInString("SERVERPART_CODE", userModel.ServerpartList.ToList()), null, 0, 0);
                                                    // An empty aggregate means none of the codes matched
                                                    // a server part, and the grant is refused.
                                                    if (dtServerpart.Rows.Count == 0 || dtServerpart.Rows[0][0].ToString() == "")
                                                    {
                                                        errorMsg = "用户未授权有效服务区权限！";
                                                        return false;
                                                    }

                                                    // The new detail uses group type 1010, the derived
                                                    // server part IDs, the module code and state 1, and
                                                    // copies the OPENID from the push master.
                                                    RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAILNew = new RTWECAHTPUSHDTAIL(transaction);
                                                    _RTWECAHTPUSHDTAILNew.RTWECHATPUSH_ID = _RTWECHATPUSH.RTWECHATPUSH_ID;
                                                    _RTWECAHTPUSHDTAILNew.WECHAT_OPENID = _RTWECHATPUSH.WECHAT_OPENID;
                                                    _RTWECAHTPUSHDTAILNew.PROVINCE_CODE = userModel.USER_PROVINCE;
                                                    _RTWECAHTPUSHDTAILNew.GROUP_TYPE = 1010;
                                                    _RTWECAHTPUSHDTAILNew.SERVERPART_IDS = dtServerpart.Rows[0][0].ToString();
                                                    _RTWECAHTPUSHDTAILNew.PUSH_MODULE = _PUSHMODULE.PUSHMODULE_CODE;
                                                    _RTWECAHTPUSHDTAILNew.RTWECAHTPUSHDTAIL_STATE = (short)1;
                                                    _RTWECAHTPUSHDTAILNew.STAFF_NAME = OperateUser;
                                                    _RTWECAHTPUSHDTAILNew.ADDTIME = DateTime.Now;
                                                    _RTWECAHTPUSHDTAILNew.OPERATE_DATE = DateTime.Now;
                                                    _RTWECAHTPUSHDTAILNew.Insert();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With a GroupType and no detail yet, a detail is
                                            // inserted with the caller's ServerpartIds; it still
                                            // gets GROUP_TYPE 1010.
                                            if (listDetail.Count == 0)
                                            {
                                                RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAILNew = new RTWECAHTPUSHDTAIL(transaction);
                                                _RTWECAHTPUSHDTAILNew.RTWECHATPUSH_ID = _RTWECHATPUSH.RTWECHATPUSH_ID;
                                                _RTWECAHTPUSHDTAILNew.WECHAT_OPENID = _RTWECHATPUSH.WECHAT_OPENID;
                                                _RTWECAHTPUSHDTAILNew.PROVINCE_CODE = userModel.USER_PROVINCE;
                                                _RTWECAHTPUSHDTAILNew.GROUP_TYPE = 1010;
                                                _RTWECAHTPUSHDTAILNew.SERVERPART_IDS = ServerpartIds;
                                                _RTWECAHTPUSHDTAILNew.PUSH_MODULE = _PUSHMODULE.PUSHMODULE_CODE;
                                                _RTWECAHTPUSHDTAILNew.RTWECAHTPUSHDTAIL_STATE = (short)1;
                                                _RTWECAHTPUSHDTAILNew.STAFF_NAME = OperateUser;
                                                _RTWECAHTPUSHDTAILNew.ADDTIME = DateTime.Now;
                                                _RTWECAHTPUSHDTAILNew.OPERATE_DATE = DateTime.Now;
                                                _RTWECAHTPUSHDTAILNew.Insert();
                                            }
                                            else if (listDetail.Exists(o => o.GROUP_TYPE == GroupType))
                                            {
                                                foreach (RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAIL in listDetail)
                                                {
                                                    if (_RTWECAHTPUSHDTAIL.GROUP_TYPE == GroupType)
                                                    {
                                                        _RTWECAHTPUSHDTAIL.GROUP_TYPE = GroupType;
                                                        _RTWECAHTPUSHDTAIL.SERVERPART_IDS = ServerpartIds;
                                                        _RTWECAHTPUSHDTAIL.STAFF_NAME = OperateUser;
                                                        _RTWECAHTPUSHDTAIL.OPERATE_DATE = DateTime.Now;
                                                        _RTWECAHTPUSHDTAIL.Update();
                                                    }
                                                    else if (_RTWECAHTPUSHDTAIL.PUSH_MODULE == _PUSHMODULE.PUSHMODULE_CODE)
                                                    {
                                                        // A detail whose PUSH_MODULE is exactly this module
                                                        // code is deleted.
                                                        _RTWECAHTPUSHDTAIL.Delete();
                                                    }
                                                    else
                                                    {
                                                        // Otherwise the code is cut out of the list, e.g.
                                                        // "A,B,C" without B becomes "A,,C", trims to "A,,C",
                                                        // and the ",," replacement gives "A,C"; "B,C"
                                                        // becomes ",C" and trims to "C".
                                                        _RTWECAHTPUSHDTAIL.PUSH_MODULE = _RTWECAHTPUSHDTAIL.PUSH_MODULE.Replace(_PUSHMODULE.PUSHMODULE_CODE, "")
                                                            .Trim(',').Replace(",,", ",");
                                                        _RTWECAHTPUSHDTAIL.STAFF_NAME = OperateUser;
                                                        _RTWECAHTPUSHDTAIL.OPERATE_DATE = DateTime.Now;
                                                        _RTWECAHTPUSHDTAIL.Update();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // No detail has the requested group type, so the
                                                // first detail is rewritten to it and the rest give
                                                // up this module; either way one detail per module
                                                // is left to carry the push.
                                                bool isupdate = false;
                                                foreach (RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAIL in listDetail)
                                                {
                                                    if (isupdate)
                                                    {
                                                        if (_RTWECAHTPUSHDTAIL.PUSH_MODULE == _PUSHMODULE.PUSHMODULE_CODE)
                                                        {
                                                            _RTWECAHTPUSHDTAIL.Delete();
                                                        }
                                                        else
                                                        {
                                                            _RTWECAHTPUSHDTAIL.PUSH_MODULE = _RTWECAHTPUSHDTAIL.PUSH_MODULE.Replace(_PUSHMODULE.PUSHMODULE_CODE, "")
                                                                .Trim(',').Replace(",,", ",");
                                                            _RTWECAHTPUSHDTAIL.STAFF_NAME = OperateUser;
                                                            _RTWECAHTPUSHDTAIL.OPERATE_DATE = DateTime.Now;
                                                            _RTWECAHTPUSHDTAIL.Update();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _RTWECAHTPUSHDTAIL.GROUP_TYPE = GroupType;
                                                        _RTWECAHTPUSHDTAIL.SERVERPART_IDS = ServerpartIds;
                                                        _RTWECAHTPUSHDTAIL.STAFF_NAME = OperateUser;
                                                        _RTWECAHTPUSHDTAIL.OPERATE_DATE = DateTime.Now;
                                                        _RTWECAHTPUSHDTAIL.Update();
                                                        isupdate = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else 
                                    {
                                        // With no push master for this phone, a business log of
                                        // type 15 is written and an error returned only when no
                                        // such log exists yet for the user; later calls skip the
                                        // sign and carry on.
                                        if (BusinessLogHelper.GetBusinessLogList(transaction, 15, userId, "0", "", "", "").Count == 0)
                                        {
                                            BusinessLogHelper.RecordBusinessLog(transaction, 15, (int)userModel.USER_ID, "T_USER", "PLATFORM_FRAMEWORK", "用户【" + userModel.USER_NAME + "】未绑定云程科技公众号", 0, 0, GroupType, ServerpartIds);
                                            errorMsg = "用户未绑定云程科技公众号！";
                                            return false;
                                        }
                                    }
                                }
                                else if (_RTWECHATPUSH.Search())
                                {
                                    // Revoking removes this module from every non-2000 detail for
                                    // the user's province, deleting details that held only this
                                    // module.
                                    RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAIL = new RTWECAHTPUSHDTAIL(transaction);
                                    List<RTWECAHTPUSHDTAIL> listDetail = _RTWECAHTPUSHDTAIL.FillCollection("WHERE GROUP_TYPE <> 2000 AND PUSH_MODULE LIKE '%"
                                            + _PUSHMODULE.PUSHMODULE_CODE + "%' AND RTWECHATPUSH_ID = " + _RTWECHATPUSH.RTWECHATPUSH_ID + " AND PROVINCE_CODE = " + userModel.USER_PROVINCE.ToString());
                                    foreach (RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAILDel in listDetail)
                                    {
                                        if (_RTWECAHTPUSHDTAILDel.PUSH_MODULE == _PUSHMODULE.PUSHMODULE_CODE)
                                        {
                                            _RTWECAHTPUSHDTAILDel.Delete();
                                        }
                                        else
                                        {
                                            _RTWECAHTPUSHDTAILDel.PUSH_MODULE = _RTWECAHTPUSHDTAILDel.PUSH_MODULE.Replace(_PUSHMODULE.PUSHMODULE_CODE, "")
                                                .Trim(',').Replace(",,", ",");
                                            _RTWECAHTPUSHDTAILDel.STAFF_NAME = OperateUser;
                                            _RTWECAHTPUSHDTAILDel.OPERATE_DATE = DateTime.Now;
                                            _RTWECAHTPUSHDTAILDel.Update();
                                        }
                                    }
                                }
                            }
                            else if (AuthorType)
                            {
                                errorMsg = "微信公众号未授权营收推送功能！";
                                return false;
                            }
                        }
                        break;
                    }
                case 2000:
                    {
                        // Pattern 2000 users always use the public sign with ID 3, not a province
                        // lookup.
                        RTWECHATPUSH _RTWECHATPUSH = new RTWECHATPUSH(transaction);
                        _RTWECHATPUSH.AddSearchParameter("WECHATPUBLICSIGN_ID", 3);
                        _RTWECHATPUSH.AddSearchParameter("MOBILEPHONE_NUMBER", userModel.USER_MOBILEPHONE);
                        if (AuthorType)
                        {
                            if (_RTWECHATPUSH.Search())
                            {
                                // Looks for the user's group-2000 details whose PUSH_MODULE
                                // contains the RevenueSend module code, along with their state.
                                string sql = string.Format(@"SELECT 
                                    B.RTWECAHTPUSHDTAIL_ID,B.RTWECAHTPUSHDTAIL_STATE 
                                FROM 
                                    MOBILESERVICE_PLATFORM.T_RTWECAHTPUSHDTAIL B,
                                    MOBILESERVICE_PLATFORM.T_PUSHMODULE C 
                                WHERE 
                                    B.PUSH_MODULE LIKE '%' || C.PUSHMODULE_CODE || '%' AND 
                                    B.GROUP_TYPE = 2000 AND C.PUSHMODULE_NUM = 'RevenueSend' AND 
                                    B.RTWECHATPUSH_ID = {0}", _RTWECHATPUSH.RTWECHATPUSH_ID);
                                DataTable dtDetail = new RTWECHATPUSH(transaction).ExecuteDataTable(sql, null, 0, 0);
                                // With no such detail, a new one is added only if sign 3 has a
                                // RevenueSend push module; otherwise nothing is written and the
                                // method still returns true.
                                if (dtDetail.Rows.Count == 0)
                                {
                                    //先判断是否已经存在推送点了
                                    PUSHMODULE _PUSHMODULE = new PUSHMODULE(transaction);
                                    _PUSHMODULE.AddSearchParameter("WECHATPUBLICSIGN_ID", 3);
                                    _PUSHMODULE.AddSearchParameter("PUSHMODULE_NUM", "RevenueSend");
                                    if (_PUSHMODULE.Search())
                                    {
                                        // Group-2000 details get no province code or server part
                                        // IDs, only the module code and state 1.
                                        RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAIL = new RTWECAHTPUSHDTAIL(transaction);
                                        _RTWECAHTPUSHDTAIL.RTWECHATPUSH_ID = _RTWECHATPUSH.RTWECHATPUSH_ID;
                                        _RTWECAHTPUSHDTAIL.WECHAT_OPENID = _RTWECHATPUSH.WECHAT_OPENID;
                                        _RTWECAHTPUSHDTAIL.GROUP_TYPE = 2000;
                                        _RTWECAHTPUSHDTAIL.PUSH_MODULE = _PUSHMODULE.PUSHMODULE_CODE;
                                        _RTWECAHTPUSHDTAIL.RTWECAHTPUSHDTAIL_STATE = (short)1;
                                        _RTWECAHTPUSHDTAIL.STAFF_NAME = OperateUser;
                                        _RTWECAHTPUSHDTAIL.ADDTIME = DateTime.Now;
                                        _RTWECAHTPUSHDTAIL.OPERATE_DATE = DateTime.Now;
                                        _RTWECAHTPUSHDTAIL.Insert();
                                    }
                                }
                                else if (dtDetail.Select("RTWECAHTPUSHDTAIL_STATE = 1").Length == 0)
                                {
                                    // Details exist but none has state 1, so the first one is
                                    // loaded through its encrypted ID and reactivated.
                                    RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAIL = new RTWECAHTPUSHDTAIL(transaction) { RTWECAHTPUSHDTAIL_ID_Encrypt = dtDetail.Rows[0]["RTWECAHTPUSHDTAIL_ID"].ToEncrypt() };
                                    if (_RTWECAHTPUSHDTAIL.Select())
                                    {
                                        _RTWECAHTPUSHDTAIL.RTWECAHTPUSHDTAIL_STATE = (short)1;
                                        _RTWECAHTPUSHDTAIL.STAFF_NAME = OperateUser;
                                        _RTWECAHTPUSHDTAIL.OPERATE_DATE = DateTime.Now;
                                        _RTWECAHTPUSHDTAIL.Update();
                                    }
                                }
                            }
                            else if (BusinessLogHelper.GetBusinessLogList(transaction, 15, userId, "0", "", "", "").Count == 0)
                            {
                                // As in the pattern-1000 branch, a missing push master is logged
                                // and reported as an error only when no earlier type-15 log exists
                                // for the user.
                                BusinessLogHelper.RecordBusinessLog(transaction, 15, (int)userModel.USER_ID, "T_USER", "PLATFORM_FRAMEWORK", "用户【" + userModel.USER_NAME + "】未绑定云程科技公众号", 0, 0, 2000, "");
                                errorMsg = "用户未绑定云程科技公众号！";
                                return false;
                            }
                        }
                        else
                        {
                            // Revoking removes the RevenueSend module from every group-2000 detail
                            // of the user, deleting details that held only that module.
                            if (_RTWECHATPUSH.Search())
                            {
                                PUSHMODULE _PUSHMODULE = new PUSHMODULE(transaction);
                                _PUSHMODULE.AddSearchParameter("WECHATPUBLICSIGN_ID", 3);
                                _PUSHMODULE.AddSearchParameter("PUSHMODULE_NUM", "RevenueSend");
                                if (_PUSHMODULE.Search())
                                {
                                    RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAIL = new RTWECAHTPUSHDTAIL(transaction);
                                    List<RTWECAHTPUSHDTAIL> listDetail = _RTWECAHTPUSHDTAIL.FillCollection("WHERE GROUP_TYPE = 2000 AND PUSH_MODULE LIKE '%"
                                            + _PUSHMODULE.PUSHMODULE_CODE + "%' AND RTWECHATPUSH_ID = " + _RTWECHATPUSH.RTWECHATPUSH_ID);
                                    foreach (RTWECAHTPUSHDTAIL _RTWECAHTPUSHDTAILDel in listDetail)
                                    {
                                        if (_RTWECAHTPUSHDTAILDel.PUSH_MODULE == _PUSHMODULE.PUSHMODULE_CODE)
                                        {
                                            _RTWECAHTPUSHDTAILDel.Delete();
                                        }
                                        else
                                        {
                                            _RTWECAHTPUSHDTAILDel.PUSH_MODULE = _RTWECAHTPUSHDTAILDel.PUSH_MODULE.Replace(_PUSHMODULE.PUSHMODULE_CODE, "")
                                                .Trim(',').Replace(",,", ",");
                                            _RTWECAHTPUSHDTAILDel.STAFF_NAME = OperateUser;
                                            _RTWECAHTPUSHDTAILDel.OPERATE_DATE = DateTime.Now;
                                            _RTWECAHTPUSHDTAILDel.Update();
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
            }
            // Reached by every path that did not return an error, including revokes that found
            // nothing to remove.
            return true;
        }
    }
}
