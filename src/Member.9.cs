/*
 * Static helpers on the partial Member class cover member data: receive addresses,
 * auto-registration of mini-program users, a shop payment check, daily sign-in records and a
 * weekly sign-in calendar, plus several report queries. Every method works inside the Transaction
 * its caller passes in. Each one either fills a business entity and calls Insert or Search, or
 * builds Oracle SQL text and runs it through ExecuteDataTable on an entity bound to that
 * transaction. Free-text inputs have single quotes doubled before they go into the SQL, sort
 * clauses go through OrderByPattern and id lists through ToNumberList. Paged queries turn a page
 * index and size into row bounds for CommonHelper.GetPageSql.
 */
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common
{
    public partial class Member
    {
        /// <summary>
        /// 添加收货地址
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId">会员ID</param>
        /// <param name="receiveProvince">地址所在省</param>
        /// <param name="receiveCity">地址所在市 </param>
        /// <param name="receiveCounty">收货地址所在县/区</param>
        /// <param name="receiveAddress">收货地址街道</param>
        /// <param name="receiveLinkerName">收货人</param>
        /// <param name="receiveLinkerSex">收货人性别</param>
        /// <param name="linkerMobilePhone">联系电话</param>
        /// <param name="isDefault">是否默认地址   是否有效(0:否；1:是)</param>
        /// <param name="targetType">目标类型（1:会员 2:商家 3:车主）</param>
        /// <returns></returns>
        public static SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERADDRESS AddReceiveAddress(SuperMap.RealEstate.ServiceModel.Transaction transaction, int membershipId,
            string receiveProvince, string receiveCity, string receiveCounty,
            string receiveAddress, string receiveLinkerName, int receiveLinkerSex, string linkerMobilePhone, int isDefault, int targetType)
        {
            // Builds one address row for the member and inserts it at once; the filled entity is
            // returned so the caller can read the stored values.
            MEMBERADDRESS meMbe = new MEMBERADDRESS(transaction);
            meMbe.RECEIVE_PROVINCE = receiveProvince;
            meMbe.RECEIVE_CITY = receiveCity;
            meMbe.RECEIVE_COUNTY = receiveCounty;
            // ADDRESS joins province, city and county with no separator, and the street part goes
            // only into DOORPLATE. For example "浙江省" + "杭州市" + "西湖区" becomes "浙江省杭州市西湖区".
            meMbe.ADDRESS = receiveProvince + receiveCity + receiveCounty;
            meMbe.DOORPLATE = receiveAddress;
            meMbe.ISDEFAULT = isDefault;
            // A new address is always stored as valid; isDefault is stored exactly as the caller
            // passes it.
            meMbe.ISVALID = 1;
            meMbe.TAGTYPE = targetType;
            meMbe.USER_NAME = receiveLinkerName;
            // The sex code is narrowed to short, so the caller must pass a value that fits in a
            // 16-bit field.
            meMbe.USER_SEX = (short)receiveLinkerSex;
            meMbe.MOBILEPHONE = linkerMobilePhone;
            meMbe.MEMBERSHIP_ID = membershipId;
            meMbe.Insert();
            return meMbe;
        }
        /// <summary>
        /// 开放微信小程序自动创建会员信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ownerUnit">业主单位</param>
        /// <param name="mobile">工号</param>
        /// <returns></returns>
        public static int OpenAddMember(Transaction transaction, Model.OwnerUnit ownerUnit, string mobile)
        {
            // Looks up an existing member by owner unit and mobile number; a new membership is
            // created only when the lookup returns null.
            var member = GetMemberByMobile(transaction, ownerUnit.ownerUnitId, mobile);
            // The cache key has the form "ownerUnitId:mobile", e.g. owner unit 12 and mobile
            // 13800000000 give "12:13800000000". It is written only on the create path.
            var key = ownerUnit.ownerUnitId + ":" + mobile;
            if (member == null)
            {
                // The mobile number is the first argument, and the owner unit's id, name and
                // province code tie the new membership to that unit.
                var memberShip = AlsaRen.Common.Member.AddMemberShip(transaction, mobile, "", "",
                    0, null, "", "Fabrikam通讯", "", ownerUnit.ownerUnitId, ownerUnit.ownerName, ownerUnit.provinceCode);

                member = new Model.MinProUserInfo
                {
                    WeChat_Phone = mobile,
                    WeChat_MemberName = memberShip.MEMBERSHIP_NAME,
                    WeChat_UserSex = memberShip.MEMBERSHIP_SEX,
                    WeChat_MemberId = memberShip.MEMBERSHIP_ID.TryParseToInt(0),
                    HasWallet = false,
                    RedisAddTime = DateTime.Now,
                };
                // Caches the new user under the MinPro cache type so later lookups can find it
                // without the database; the existing-member path writes nothing.
                Redis.StringSet(CacheType.MinPro, key, member);//放到Redis里面
            }
            // Returns the member id of either the found or the newly created user; an id that
            // cannot be parsed gives 0.
            return member.WeChat_MemberId.TryParseToInt(0);
        }
        /// <summary>
        /// 验证是否合作商户是否可以支付 先不验证order含有EnquireNo
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="companyId">公司Id</param>
        /// <param name="serverpartCode">服务区编码</param>
        /// <param name="serverpartShopCode">服务区商铺code</param>
        /// <returns></returns>
        public static bool CheckShopCanPay(Transaction transaction, int companyId, string serverpartCode, string serverpartShopCode)
        {

            // Looks for an authorization row for this company, serverpart and shop. A null code
            // becomes an empty string inside the quotes, so it only matches a stored empty code.
            var sql = $@"SELECT 1 FROM MEMBERSHIP_STORAGE.T_COMPANYAUTHORIZE 
                                WHERE COMPANY_ID = {companyId}  AND SERVERPART_CODE = '{serverpartCode?.Replace("'", "''")}' AND 
                                      SHOPCODE = '{serverpartShopCode?.Replace("'", "''")}'";
            var dtCount = new SuperMap.RealEstate.MemberShip.Storage.Business.MEMBERSHIP(transaction).ExecuteDataTable(sql);
            // Any matching row makes the method return false, and no match returns true. Callers
            // get "can pay" only when the company has no such row for the shop.
            if (dtCount.Rows.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 签到记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="Point">签到获得积分</param>
        /// <param name="membership">会员实体</param>
        /// <param name="wechatAppAppId">公众号Id</param>
        /// <param name="ownerUnitId">业主单位Id</param>
        /// <returns></returns>
        public static Result InsertMemberSignInfo(Transaction transaction, int Point, SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP membership, string wechatAppAppId = "", int? ownerUnitId = null)
        {
            // Everything runs in one try block, so a failure in the lookups or in Insert ends up
            // in the catch below.
            try
            {
                var memShipSign = new SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIPSIGN(transaction);
                // Without an app id, the WeChat app and owner unit fields stay unset and only the
                // member and point fields are written.
                if (!string.IsNullOrEmpty(wechatAppAppId))
                {
                    var wechatAppInfo = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
                    memShipSign.WECHATAPPSIGN_ID = wechatAppInfo.weChatAppSignId;
                    memShipSign.WECHATAPPSIGN_NAME = wechatAppInfo.weChatAppSignName;
                    memShipSign.WECHATAPP_APPID = wechatAppInfo.weChatAppSignAppId;
                    // An ownerUnitId passed by the caller wins over the one stored with the WeChat
                    // app; the app's value is used only when the argument is null.
                    ownerUnitId = ownerUnitId == null ? wechatAppInfo.ownerUnitId : ownerUnitId;
                    //业主单位信息
                    var ownerUnit = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt(0));
                    memShipSign.PROVINCE_CODE = ownerUnit.provinceCode;
                    memShipSign.OWNERUNIT_ID = ownerUnit.ownerUnitId;
                    memShipSign.OWNERUNIT_NAME = ownerUnit.ownerName;
                }
                memShipSign.MEMBERSHIP_ID = membership.MEMBERSHIP_ID;
                memShipSign.MEMBERSHIP_NAME = membership.MEMBERSHIP_NAME;
                memShipSign.BONUS_POINT = Point;
                // Records the member's point total as it is on the passed entity when the sign-in
                // happens; this method does not change the member's points.
                memShipSign.ACCUMULATED_POINT = membership.MEMBERSHIP_POINT;
                memShipSign.MEMBERSHIPSIGN_DATE = DateTime.Now;
                memShipSign.Insert();
                // The new sign-in id is read only after Insert. A null id throws in .Value, and
                // the catch below handles it.
                return new Result()
                {
                    BusinessTableID = memShipSign.MEMBERSHIPSIGN_ID.Value,
                    BonusPoint = Point
                };
            }
            catch (Exception ex)
            {
                ErrorLogHelper.Write(ex, "方法【InsertMemberSignInfo】错误:");
                // A failure rolls back the caller's whole transaction, not just this insert, and
                // returns null. Callers must check for null and must not keep using the
                // transaction.
                transaction.Rollback();
                return null;
            }

        }

        //获得本周签到记录
        public static List<Model.SignOfWeek> SignListOfWeek(Transaction transaction, int membershipId)
        {
            // DayOfWeek numbers Sunday as 0. It is remapped to 7 so Monday to Sunday run 1 to 7,
            // e.g. on a Wednesday nowWeekDay is 3 and on a Sunday it is 7.
            var nowWeekDay = Convert.ToInt32(DateTime.Now.DayOfWeek);//星期天为0
            nowWeekDay = nowWeekDay == 0 ? 7 : nowWeekDay;//将星期天(0转为7)

            // When Oracle's 'D' format numbers Sunday as 1, subtracting d gives Sunday 0 through
            // Saturday 6, the same numbering GetWeekDayName uses. The lower date bound subtracts
            // from SYSDATE the 'D' number of the day two days earlier.
            var d = 1;  //星期天为0所以设置为1，周一设置为2
            var f = 2;
            var sql = $@"
                                   SELECT 
                                       A.MEMBERSHIPSIGN_ID,A.BONUS_POINT,A.MEMBERSHIPSIGN_DATE,
                                       TO_CHAR(A.MEMBERSHIPSIGN_DATE, 'D')-{d} AS MEMBERSHIPSIGN_DAY
                                   FROM
                                       MOBILESERVICE_PLATFORM.T_MEMBERSHIPSIGN A 
                                   WHERE 
                                       A.MEMBERSHIPSIGN_DATE > SYSDATE - (TO_CHAR(SYSDATE - {f}, 'D')) AND 
                                       ROWNUM<=7 AND A.MEMBERSHIP_ID={membershipId} ";

            // ROWNUM<=7 caps the result at seven sign-in rows for this member, one per day of the
            // week at most.
            var dataTableSignMonth = new MEMBERSHIPSIGN(transaction).ExecuteDataTable(sql);
            var list = new List<Model.SignOfWeek>();
            // Always builds exactly seven entries, one per weekday number i from 0 (Sunday) to 6
            // (Saturday), whether or not rows were found.
            for (int i = 0; i < 7; i++)
            {
                Model.SignOfWeek SignOfWeek = new Model.SignOfWeek();
                // Sunday (i = 0) gets Id 7 so it sorts last and compares correctly with
                // nowWeekDay.
                SignOfWeek.Id = (i == 0) ? 7 : i;
                SignOfWeek.WeekName = GetWeekDayName(i);
                // A sign-in row for that weekday marks the day as signed (1). Otherwise a day
                // after today is "not yet" (0), and today or an earlier day is "missed" (2). On a
                // Wednesday with no rows, Monday gives 2 and Thursday gives 0.
                if (dataTableSignMonth.Select("MEMBERSHIPSIGN_DAY=" + i).Length > 0)
                    SignOfWeek.IsSign = 1;//1已签到
                else if (SignOfWeek.Id > nowWeekDay)
                    SignOfWeek.IsSign = 0;//0未到
                else
                    SignOfWeek.IsSign = 2;//2漏了

                list.Add(SignOfWeek);
            }

            // Sorting by Id puts the week in Monday-to-Sunday order.
            return list.OrderBy(items => items.Id).ToList();
        }

        /// <summary>
        /// 周日为0 依次类推
        /// </summary>
        /// <param name="WeekDay"></param>
        /// <returns></returns>
        public static string GetWeekDayName(int WeekDay)
        {
            // Maps 0 to 6 to the Chinese weekday names with Sunday as 0; any other number gives an
            // empty string.
            switch (WeekDay)
            {
                case 0:
                    return "周日";
                case 1:
                    return "周一";
                case 2:
                    return "周二";
                case 3:
                    return "周三";
                case 4:
                    return "周四";
                case 5:
                    return "周五";
                case 6:
                    return "周六";
                default: return "";

            }
        }

        /// <summary>
        /// 获取会员签到记录列表
        /// </summary>        
        /// <param name="membershipId">会员Id</param>
        /// <param name="starDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public static DataTable GetMemberSignInList(Transaction transaction, int? membershipId, string starDate = "", string endDate = "", string sortby = "A.MEMBERSHIPSIGN_DATE DESC", int pageSize = 10, int pageIndex = 1)
        {
            // Each filter adds an AND clause to the fixed join condition below, so leaving both
            // dates empty returns all sign-ins of the member.
            string Where = "";
            if (!string.IsNullOrEmpty(starDate))
            {
                Where = " AND MEMBERSHIPSIGN_DATE >= TO_DATE('" + starDate.Replace("'", "''") + "', 'YYYY/MM/DD')";
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                // Adding 1 to the end date moves the bound to the start of the next day, so every
                // sign-in on the end date itself is included.
                Where += " AND MEMBERSHIPSIGN_DATE < TO_DATE('" + endDate.Replace("'", "''") + "', 'YYYY/MM/DD') + 1";
            }
            string sql = $@"
                        SELECT 
                            A.MEMBERSHIP_ID,B.MEMBERSHIP_NAME,A.BONUS_POINT,A.ACCUMULATED_POINT,
                            TO_CHAR(A.MEMBERSHIPSIGN_DATE,'YYYY/MM/DD') AS MEMBERSHIPSIGN_DATE 
                        FROM 
                            MOBILESERVICE_PLATFORM.T_MEMBERSHIPSIGN A,
                            MOBILESERVICE_PLATFORM.T_MEMBERSHIP B 
                        WHERE A.MEMBERSHIP_ID = B.MEMBERSHIP_ID AND A.MEMBERSHIP_ID = {membershipId} {Where}
                        ORDER BY {ToOrderByClause(sortby, "A.MEMBERSHIPSIGN_DATE DESC")}";
            // Page bounds come from the 1-based page index, e.g. pageIndex 2 and pageSize 10 give
            // rows from 10 to 20.
            string pageSql = CommonHelper.GetPageSql(sql, (pageIndex - 1) * pageSize, pageIndex * pageSize);
            return new SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP(transaction).ExecuteDataTable(pageSql);
        }

        /// <summary>
        /// Accepts one or more comma-separated column names made of letters, digits, underscores
        /// and dots, not starting with a digit, each with an optional ASC or DESC in any case.
        /// "A.BONUS_POINT desc, A.MEMBERSHIP_ID" matches, while text with quotes, parentheses,
        /// semicolons or functions does not.
        /// </summary>
        private static readonly Regex OrderByPattern = new Regex(
            @"^\s*[A-Za-z_][A-Za-z0-9_.]*(\s+(ASC|DESC))?(\s*,\s*[A-Za-z_][A-Za-z0-9_.]*(\s+(ASC|DESC))?)*\s*$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static string ToOrderByClause(string sortby, string defaultSort)
        {
            // Null, blank or non-matching sort text falls back to defaultSort, so the ORDER BY
            // clause is never empty.
            return !string.IsNullOrWhiteSpace(sortby) && OrderByPattern.IsMatch(sortby) ? sortby : defaultSort;
        }

        private static string ToNumberList(string ids)
        {
            // Splits on commas, drops blank items and parses each item as a long with the
            // invariant culture. For example " 12, ,034" becomes "12,34". A non-numeric item
            // throws FormatException, an item beyond the long range throws OverflowException, and
            // null input throws, so callers check for blank first.
            return string.Join(",", ids.Split(',')
                .Where(s => !string.IsNullOrWhiteSpace(s))
                .Select(s => long.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }
        /// <summary>
        /// 获取会员积分变化记录列表
        /// </summary>        
        /// <param name="membershipId">会员Id</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>  
        /// <returns></returns>
        public static DataTable GetMemberPointChange(Transaction transaction, int membershipId, string startDate, string endDate)
        {
            string Where = "";
            string sql = "";
            // A membershipId of 0 means no member filter, so the query returns point changes for
            // all members in the date range.
            if (membershipId != 0)
            {
                Where += " AND MEMBERSHIP_ID =" + membershipId;
            }
            if (!string.IsNullOrEmpty(startDate))
            {
                // In Oracle format masks "mm" means month in any case. The start bound is
                // inclusive, and the end bound below gets one day added like the sign-in list
                // does.
                Where += " AND CREATE_DATE >= TO_DATE('" + startDate.Replace("'", "''") + "', 'YYYY/mm/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                Where += " AND CREATE_DATE < TO_DATE('" + endDate.Replace("'", "''") + "', 'YYYY/mm/DD HH24:MI:SS') + 1";
            }
            // "WHERE 1=1" lets every optional filter start with AND whether or not an earlier one
            // was added.
            sql = $@"
                SELECT BUSINESS_DESC, CREATE_DATE, CURRENT_POINT 
                FROM MOBILESERVICE_PLATFORM.T_POINTCHANGELOG
                WHERE 1=1 {Where} ";
            return new SuperMap.RealEstate.MobileServicePlatform.Business.POINTCHANGELOG(transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取会员消费记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId">会员Id</param>
        /// <param name="serverpartId">服务区Id</param>
        /// <param name="provinceCode">省份代码</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <returns></returns>
        public static DataTable GetMemberConsumption(Transaction transaction, int membershipId, int? serverpartId = null, string provinceCode = null, string startDate = "", string endDate = "", int pageSize = 20, int pageIndex = 1)
        {
            // The member filter is always present. The serverpartId argument is compared with the
            // SERVERPARTSHOP_ID column.
            string Where = " AND MEMBERSHIP_ID = " + membershipId;
            if (serverpartId != null)
            {
                Where += " AND SERVERPARTSHOP_ID = " + serverpartId;
            }
            if (!string.IsNullOrEmpty(provinceCode))
            {
                Where += " AND PROVINCE_CODE = '" + provinceCode.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(startDate))
            {
                Where += " AND CREATE_DATE >= TO_DATE('" + startDate.Replace("'", "''") + "', 'YYYY/mm/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                Where += " AND CREATE_DATE < TO_DATE('" + endDate.Replace("'", "''") + "', 'YYYY/mm/DD HH24:MI:SS') + 1";
            }
            // Only records with a state above 1005 and a positive paid amount are returned.
            var sql = $@" 
                SELECT CONSUMPTIONRECORD_DATE, PAY_AMOUNT ,CONSUMPTIONRECORD_TYPE,CONSUMPTIONRECORD_STATE,SHOPNAME
                FROM MOBILESERVICE_PLATFORM.T_CONSUMPTIONRECORD  
                WHERE CONSUMPTIONRECORD_STATE > 1005 
                    AND PAY_AMOUNT >0 {Where} ";
            //分页
            int upper = pageSize * pageIndex;
            // Converts the 1-based page into row bounds, e.g. pageIndex 3 and pageSize 20 give
            // lower 40 and upper 60.
            int lower = (pageIndex - 1) * pageSize;
            sql = CommonHelper.GetPageSql(sql, lower, upper);
            return new SuperMap.RealEstate.MobileServicePlatform.Business.CONSUMPTIONRECORD(transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取当前会员推荐的数量(包括已消费的)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId">推荐会员ID</param>
        /// <param name="firstRecCount">一级会员数量</param>
        /// <param name="secondRecCount">二级会员数量</param>
        /// <param name="doneCount">已消费会员数量</param>
        public static void GetMemberRecommendCount(Transaction transaction, int membershipId, ref int firstRecCount, ref int secondRecCount, ref int doneCount)
        {
            // Each inner query counts distinct recommended members at one level (1 or 2) and joins
            // their bills with a state from 1010 up to but not including 9000 and a type of 3000
            // or 3010. The LEFT JOIN keeps members without bills in the distinct count, and
            // COUNT(B.SALEBILL_ID) skips their null bill ids. The outer SUM adds the two levels'
            // rows together.
            var sql = $@"
                    SELECT  
                        SUM(DIST_COUNT_1) AS DIST_COUNT_1,SUM(DIST_COUNT_2) AS DIST_COUNT_2,
                        SUM(ORDER_AMOUNT_1) AS ORDER_AMOUNT_1,SUM(ORDER_AMOUNT_2) AS ORDER_AMOUNT_2,SUM(ORDER_AMOUNT_1)+SUM(ORDER_AMOUNT_2) AS ORDER_AMOUNT,SUM(ORDERCOUNT) AS ORDERCOUNT
                    FROM (
                        SELECT 
                            COUNT(DISTINCT A.MEMBERSHIP_ID) DIST_COUNT_1,0 DIST_COUNT_2,SUM(B.ORDER_AMOUNT) AS ORDER_AMOUNT_1,0 ORDER_AMOUNT_2,COUNT(B.SALEBILL_ID) ORDERCOUNT
                        FROM   
                            MOBILESERVICE_PLATFORM.T_MEMBERSHIPDIST A
                        LEFT JOIN MOBILESERVICE_PLATFORM.T_SALEBILL B ON A.MEMBERSHIP_ID = B.MEMBERSHIP_ID AND
                                  B.SALEBILL_STATE >= 1010 AND B.SALEBILL_STATE < 9000 AND B.SALEBILL_TYPE IN (3000,3010) 
                        WHERE 
                            A.MEMBERSHIPDIST_LEVEL = 1 AND A.RECOMMEND_ID = {membershipId}
                        GROUP BY A.RECOMMEND_ID
                        UNION ALL
                        SELECT 
                            0 DIST_COUNT_1, COUNT(DISTINCT A.MEMBERSHIP_ID) DIST_COUNT_2,0 AS ORDER_AMOUNT_1,SUM(B.ORDER_AMOUNT) ORDER_AMOUNT_2,COUNT(B.SALEBILL_ID) ORDERCOUNT
                        FROM   
                            MOBILESERVICE_PLATFORM.T_MEMBERSHIPDIST A
                        LEFT JOIN 
                            MOBILESERVICE_PLATFORM.T_SALEBILL B ON A.MEMBERSHIP_ID = B.MEMBERSHIP_ID AND
                                B.SALEBILL_STATE >= 1010 AND B.SALEBILL_STATE < 9000 AND B.SALEBILL_TYPE IN (3000,3010) 
                        WHERE A.MEMBERSHIPDIST_LEVEL = 2 AND A.RECOMMEND_ID = {membershipId}
                        GROUP BY A.RECOMMEND_ID
                        ) TB";
            // Because the outer query aggregates without GROUP BY, it returns one row even when
            // the member recommended nobody. In that case the sums are null.
            var dt = new SuperMap.RealEstate.MobileServicePlatform.Business.MEMBERSHIP(transaction).ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                // TryParseToInt(0) is given null sums when there is no data. doneCount gets the
                // number of joined bills across both levels.
                firstRecCount = row["DIST_COUNT_1"].TryParseToInt(0);
                secondRecCount = row["DIST_COUNT_2"].TryParseToInt(0);
                doneCount = row["ORDERCOUNT"].TryParseToInt(0);
            }
        }

        /// <summary>
        /// 取得会员身份证和会员名称
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="memberShipId"></param>
        /// <param name="provinceCode"></param>
        /// <returns></returns>
        public static RTPASSPORTINFO GetMemberPassportInfo(Transaction _Transaction, Int32 memberShipId, String provinceCode)
        {
            // Searches by member id and province code; the entity filled by a successful Search is
            // returned, and no match gives null.
            RTPASSPORTINFO rtPass = new RTPASSPORTINFO(_Transaction);
            rtPass.AddSearchParameter("MEMBERSHIP_ID", memberShipId);
            rtPass.AddSearchParameter("PROVINCE_CODE", provinceCode);
            if (rtPass.Search())
            {
                return rtPass;
            }
            return null;
        }
 
        public static DataTable GetShopGoodsInfoByID(SuperMap.RealEstate.ServiceModel.Transaction transaction,
         string ServerpartShopCode = "",
         string Commodity_ID = "",
         string UserDefinedType_Id = "",
         string Commodity_Name = "",
         string Upper_State = "")
        {
            // Reads the image URL prefix from the CoopMerchantUrls app setting. A missing key
            // makes ToString throw NullReferenceException before any query runs.
            var webUrl = System.Configuration.ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();
            var Condition = "";
            var table = new COMMODITY(transaction);
            if (!string.IsNullOrWhiteSpace(ServerpartShopCode))
            {
                // A comma list of serverpart-plus-shop codes becomes a quoted IN list matched
                // against the concatenated columns, e.g. "A01S1,A01S2" gives IN ('A01S1','A01S2').
                // Quotes are doubled before commas are replaced, so the added quotes stay intact.
                Condition += " AND B.SERVERPARTCODE || B.SHOPCODE IN ('" + ServerpartShopCode.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(Commodity_ID))
            {
                // Id lists are rebuilt from parsed numbers, so only digits and commas reach the IN
                // clause; a non-numeric id throws instead of returning rows.
                Condition += " AND B.COMMODITY_ID IN (" + ToNumberList(Commodity_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(UserDefinedType_Id))
            {
                Condition += " AND B.USERDEFINEDTYPE_ID IN (" + ToNumberList(UserDefinedType_Id) + ")";
            }
            if (!string.IsNullOrWhiteSpace(Commodity_Name))
            {
                Condition += " AND B.COMMODITY_NAME LIKE '%" + Commodity_Name.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrWhiteSpace(Upper_State))
            {
                Condition += " AND B.UPPER_STATE = '" + Upper_State.Replace("'", "''") + "'";
            }
            // Only commodities with state 1 and type '3000' in user-defined types marked
            // SCANCODE_ORDER = 1 are returned. Grouping merges the same commodity across shops
            // into one row and collects shop keys (province code plus shop id) and commodity ids
            // with WM_CONCAT. A null stock gives ISLIMITED 0, sale stock is stock minus
            // COMMODITY_NATURE, and a null UPPER_STATE reads as 1. Each stored image path gets the
            // configured prefix; MIN picks one path and WM_CONCAT lists all of them.
            var sql = $@"SELECT 
                    WM_CONCAT(DISTINCT C.PROVINCE_CODE || C.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_IDS,C.SHOPSHORTNAME,
	                A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_NAME,A.USERDEFINEDTYPE_INDEX,
	                B.COMMODITY_BARCODE,WM_CONCAT(DISTINCT B.COMMODITY_ID) AS COMMODITY_ID,
	                B.COMMODITY_NAME,B.COMMODITY_UNIT,B.COMMODITY_RULE,B.COMMODITY_STATE,
	                B.COMMODITY_RETAILPRICE,B.COMMODITY_PURCHASEPRICE,B.COMMODITY_MEMBERPRICE,
                    CASE WHEN B.COMMODITY_STOCK IS NULL THEN 0 ELSE 1 END AS ISLIMITED,
	                B.COMMODITY_STOCK,B.COMMODITY_STOCK - B.COMMODITY_NATURE AS COMMODITY_SALESTOCK,
                    B.COMMODITY_NATURE AS COMMODITY_SURPLUSSTOCK,B.UPPER_DATE,B.OFF_DATE,
                    NVL(B.UPPER_STATE,1) AS UPPER_STATE,D.IMAGE_CONTENT,D.TABLE_ID,
	                MIN(CASE WHEN D.IMAGE_PATH IS NOT NULL THEN '{webUrl}' || TO_CHAR(D.IMAGE_PATH) ELSE '' END) AS IMAGE_PATH,
                    WM_CONCAT(CASE WHEN D.IMAGE_PATH IS NOT NULL THEN '{webUrl}' || TO_CHAR(D.IMAGE_PATH) ELSE '' END) AS IMAGE_PATHS 
                FROM 
	                COOP_MERCHANT.T_USERDEFINEDTYPE A,
	                COOP_MERCHANT.T_COMMODITY B
                LEFT JOIN 
	                COOP_MERCHANT.T_IMAGE D 
                ON 
	                D.TABLE_NAME = 'T_COMMODITY' AND B.COMMODITY_ID = D.TABLE_ID,
	                T_SERVERPARTSHOP@MSPB C 
                WHERE A.USERDEFINEDTYPE_ID = B.USERDEFINEDTYPE_ID AND B.PROVINCE_CODE = C.PROVINCE_CODE AND 
	                B.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID AND A.SCANCODE_ORDER = 1 AND 
	                B.COMMODITY_STATE = 1 AND B.COMMODITY_TYPE = '3000'{Condition} 
                GROUP BY 
	                A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_NAME,A.USERDEFINEDTYPE_INDEX,C.SHOPSHORTNAME,
	                B.COMMODITY_NAME,B.COMMODITY_BARCODE,B.COMMODITY_UNIT,B.COMMODITY_RULE,
	                B.COMMODITY_RETAILPRICE,B.COMMODITY_PURCHASEPRICE,B.COMMODITY_MEMBERPRICE,
	                B.COMMODITY_STATE,B.COMMODITY_STOCK,B.COMMODITY_NATURE,
	                B.UPPER_DATE,B.OFF_DATE,NVL(B.UPPER_STATE,1),D.IMAGE_CONTENT,D.TABLE_ID";
            return table.ExecuteDataTable(sql);
        }
    }
}
