/*
 * Looks up, creates and links partner-merchant (BUSINESSMAN) records, their platform users, owner
 * units, payment codes and shop permissions, with Redis acting as a cache in front of the
 * database. Every method is static and works inside the caller's Transaction. The mobile lookup
 * checks Redis database 1, then database 2, and only then queries the table, caching what it finds
 * in database 2. For shop permissions, GetUserServerPartShop fills the "MemberShipShop" hash in
 * database 5 on a miss by calling GetShopPermission and AddShopPermissionToRedis. It then reads
 * the comma-joined codes back, in the same server-part-code-plus-shop-code form that
 * GetMerchantCodeList accepts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using RedisHelp;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;


namespace AlsaRen.Common
{
    public class BusinessMan
    {
        /// <summary>
        /// 获取合作商Model
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ownerUnitId"></param>
        /// <param name="businessManPhone"></param>
        /// <returns></returns>
        public static MinProUserInfo GetBusinessManByMobile(Transaction transaction, int ownerUnitId, string businessManPhone)
        {
            // The cache key joins the owner unit id and phone with a colon; for example, unit 7
            // and phone "P" give "7:P".
            var key = ownerUnitId + ":" + businessManPhone;
            var data = Redis.StringGet<MinProUserInfo>(1, key);
            if (data == null)
            {
                // Database 2 is checked after database 1, and it is also the only place this
                // method writes to.
                data = Redis.StringGet<MinProUserInfo>(2, key);
            }

            if (data == null)
            {
                var businessMan = new BUSINESSMAN(transaction);
                // The database lookup matches on the mobile phone column alone.
                businessMan.AddSearchParameter("BUSINESSMAN_MOBILEPHONE", businessManPhone);
                if (businessMan.Select())
                {
                    data = new MinProUserInfo();
                    data.WeChat_Phone = businessManPhone;
                    data.WeChat_MemberName = businessMan.BUSINESSMAN_NAME;
                    // A non-numeric or empty BUSINESSMAN_ID becomes 0 through TryParseToInt's
                    // default.
                    data.WeChat_MemberId = businessMan.BUSINESSMAN_ID.TryParseToInt(0);
                    data.HasWallet = false;
                    data.RedisAddTime = DateTime.Now;
                    // Only a found merchant is cached, so a phone with no matching row goes to the
                    // database on every call.
                    Redis.StringSet(2, key, data);
                }
            }

            return data;
        }


        /// <summary>
        /// 合作商新增
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="mobile"></param>
        /// <param name="membershipName"></param>
        /// <param name="wechatUserId"></param>
        /// <returns></returns>
        public static BUSINESSMAN AddMemberShip(Transaction transaction, string mobile, string membershipName = "", int? wechatUserId = null, string staffName = "", int? ownerUnitId = null, string ownerName = "")
        {
            var businessMan = new BUSINESSMAN(transaction);
            businessMan.RTWECHATAPP_ID = wechatUserId;
            businessMan.BUSINESSMAN_NAME = membershipName;
            businessMan.BUSINESSMAN_MOBILEPHONE = mobile;
            // The new record is inserted with state 1000 and with both ADDTIME and OPERATE_DATE
            // set to the current time.
            businessMan.BUSINESSMAN_STATE = (short)1000;
            businessMan.ADDTIME = DateTime.Now;
            businessMan.STAFF_NAME = staffName;
            businessMan.OPERATE_DATE = DateTime.Now;
            businessMan.OWNERUNIT_ID = ownerUnitId;
            businessMan.OWNERUNIT_NAME = ownerName;
            // Insert runs at once, and the populated entity is returned for the caller to use.
            businessMan.Insert();
            return businessMan;
        }


        /// <summary>
        /// 根据合作商id获取会员对象
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="memberShipId"></param>
        /// <returns></returns>
        public static BUSINESSMAN GetBusinessManModelById(Transaction transaction, int memberShipId)
        {
            var businessMan = new BUSINESSMAN(transaction);
            businessMan.BUSINESSMAN_ID = memberShipId;
            // The boolean from Select is not checked, so the object is returned whether or not a
            // row was found.
            businessMan.Select();
            return businessMan;
        }


        /// <summary>
        /// 根据合作商手机号和店铺Id查询Model
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="mobile"></param>
        /// <param name="ownerUnitId"></param>
        /// <returns></returns>
        public static BUSINESSMAN GetBusinessManModelByMobile(Transaction transaction, string mobile, int ownerUnitId)
        {
            var businessMan = new BUSINESSMAN(transaction);
            businessMan.AddSearchParameter("MEMBERSHIP_MOBILEPHONE", mobile);
            businessMan.AddSearchParameter("OWNERUNIT_ID", ownerUnitId);
            // Search's result is ignored here too, so callers must check the returned entity's
            // fields themselves.
            businessMan.Search();
            return businessMan;
        }


        /// <summary>
        /// 获取会员对应的员工信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="memberShipId"></param>
        /// <returns></returns>
        public static Result GetUserByBusinessMember(Transaction transaction, int memberShipId)
        {
            var result = new Result();
            var businessMan = new BUSINESSMAN(transaction);
            businessMan.BUSINESSMAN_ID = memberShipId;
            // Result code 101 marks every failure in this method, and 100 marks success.
            if (businessMan.Select() == false)
            {
                result.Result_Code = 101;
                result.Result_Desc = "会员信息有误";
                return result;
            }

            int? userId;
            // When the merchant has no USER_ID yet, it is resolved once from the platform user
            // with the same mobile phone and then saved. Later calls then take the else branch
            // without searching.
            if (!businessMan.USER_ID.HasValue)
            {
                var user = new User(businessMan);
                user.AddSearchParameter("USER_MOBILEPHONE", businessMan.BUSINESSMAN_MOBILEPHONE);
                if (user.Search() == false)
                {
                    result.Result_Code = 101;
                    result.Result_Desc = "您的手机号" + businessMan.BUSINESSMAN_MOBILEPHONE + "未找到合作商户平台账号";
                    return result;
                }

                userId = user.User_ID;
                // The merchant's own name is overwritten with the platform user's name.
                businessMan.BUSINESSMAN_NAME = user.User_Name;
                businessMan.USER_ID = user.User_ID;
                businessMan.USER_NAME = user.User_Name;

                //获取员工所属机构
                var ownerUnit = GetUserOwnerUnit(transaction, user.User_ID.Value);
                // The owner unit is copied only if GetUserOwnerUnit's search finds one; otherwise
                // the existing owner unit fields are left as they were.
                if (ownerUnit.Search())
                {
                    businessMan.OWNERUNIT_ID = ownerUnit.OWNERUNIT_ID.Value;
                    businessMan.OWNERUNIT_NAME = ownerUnit.OWNERUNIT_NAME;
                }

                // Update saves the linked user and owner unit in one write, within the caller's
                // transaction.
                businessMan.Update();
            }
            else
            {
                userId = businessMan.USER_ID;
            }

            result.Result_Code = 100;
            result.Result_Desc = "查询成功";
            result.UserId = userId;
            return result;
        }


        /// <summary>
        /// 获取支付码信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="serverpartShopCodes"></param>
        /// <returns></returns>
        public static List<BusinessShopCode> GetMerchantCodeList(Transaction _Transaction, string serverpartShopCodes)
        {
            // Null, empty or whitespace input returns an empty list without a query.
            if (string.IsNullOrWhiteSpace(serverpartShopCodes))
            {
                return new List<BusinessShopCode>();
            }

            var list = new List<BusinessShopCode>();
            BUSINESSSHOPCODE obj = new BUSINESSSHOPCODE(_Transaction);
            // The comma-separated codes become a quoted IN list. Embedded single quotes are
            // doubled and each comma becomes "','", so "A1,B2" turns into IN ('A1','B2'). These
            // are matched against the server part code concatenated with the shop code.
            DataTable dt = obj.FillDataTable("WHERE SERVERPART_CODE || SERVERPARTSHOP_CODE IN ('" + serverpartShopCodes.Replace("'", "''").Replace(",", "','") + "')", null);
            // Setting the sort on DefaultView alone does not reorder dt.Rows. ToTable is used
            // below so the loop sees rows ordered by province, shop id, payment channel and
            // operate date.
            dt.DefaultView.Sort = "PROVINCE_CODE,SERVERPARTSHOP_ID,PAYMENT_CHANNEL,OPERATE_DATE";
            foreach (DataRow dr in dt.DefaultView.ToTable().Rows)
            {
                var item = new BusinessShopCode();
                item.Province_Code = dr["PROVINCE_CODE"].TryParseToInt(0);
                item.Serverpart_Name = dr["SERVERPART_NAME"].ToString();
                item.ServerpartShop_Name = dr["SERVERPARTSHOP_NAME"].ToString();
                item.ServerpartShop_ID = dr["SERVERPARTSHOP_ID"].TryParseToInt(0);
                // The code is rebuilt by the same concatenation used in the WHERE clause, so it
                // matches one of the input codes.
                item.ServerpartShop_Code = dr["SERVERPART_CODE"].ToString() + dr["SERVERPARTSHOP_CODE"].ToString();
                item.Transaction_Trench = dr["PAYMENT_CHANNEL"].TryParseToInt(0);
                item.Business_Code = dr["BUSINESS_CODE"].ToString();
                item.Business_Key = dr["BUSINESS_KEY"].ToString();
                item.Bank_Name = dr["BANK_NAME"].ToString();
                item.Bank_Account = dr["BANK_ACCOUNT"].ToString();
                list.Add(item);
            }

            return list;
        }


        /// <summary>
        /// 根据用户Id查询机构
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static RTOWNERUNIT GetUserOwnerUnit(Transaction transaction, int UserId)
        {
            var ownerUnit = new RTOWNERUNIT(transaction);
            ownerUnit.AddSearchParameter("USER_ID", UserId);
            // Besides the user id, the search is also restricted to PROVINCE_CODE 0.
            ownerUnit.AddSearchParameter("PROVINCE_CODE", 0);
            ownerUnit.Search();
            return ownerUnit;
        }


        /// <summary>
        /// 获取用户店铺权限，如果redis里面没有，会先从数据库拉取数据并缓存到redis里面
        /// </summary>
        /// <param name="membershipId"></param>
        /// <param name="_Transaction"></param>
        /// <param name="provinceCodes"></param>
        /// <param name="serverpartShopCodes"></param>
        public static void GetUserServerPartShop(int membershipId, Transaction _Transaction, ref string provinceCodes, ref string serverpartShopCodes)
        {
            // Both outputs are reset first, so callers get empty strings when no permission data
            // can be found or cached.
            provinceCodes = "";
            serverpartShopCodes = "";
            var rf = new RedisHelper(5);

            #region 对登录用户信息进行redis缓存

            var cacheId = membershipId.ToString();
            // Permissions are cached per membership id as a field of the "MemberShipShop" hash in
            // Redis database 5. Only a missing field triggers a rebuild.
            if (!rf.HashExists("MemberShipShop", cacheId))
            {
                var redishelper = new RedisHelper(3);
                var userInfo = new BusinessUserInfo();
                // Redis database 3 may hold a BusinessUserInfo under the plain membership id,
                // which saves a database read for the user id.
                if (redishelper.KeyExists(membershipId.ToString()))
                {
                    userInfo = redishelper.StringGet<BusinessUserInfo>(membershipId.ToString());
                }
                else
                {
                    var businessMan = new BUSINESSMAN(_Transaction);
                    businessMan.BUSINESSMAN_ID = membershipId;
                    if (businessMan.Select())
                    {
                        // The user id comes from the merchant's USER_ID, which
                        // GetUserByBusinessMember fills in when it first links a platform user.
                        userInfo.UserId = businessMan.USER_ID.Value;
                    }
                }

                //获取用户店铺权限
                DataTable dt = null;
                if (userInfo.UserId.HasValue)
                {
                    dt = GetShopPermission(_Transaction, userInfo.UserId.Value);
                }

                // With no user id nothing is written, so the HashGet below finds no field and the
                // outputs stay empty.
                if (dt != null)
                {
                    AddShopPermissionToRedis(dt, membershipId);
                }
            }

            // This is read after any rebuild, so a freshly cached entry is returned on the same
            // call.
            var businessManInfo = rf.HashGet("MemberShipShop", cacheId);
            if (businessManInfo != null)
            {
                // The stored value is the JSON object written by AddShopPermissionToRedis, with
                // "provinceCodes" and "serverpartShopCodes" string properties.
                var obj = JObject.Parse(businessManInfo);
                provinceCodes = obj["provinceCodes"].ToString();
                serverpartShopCodes = obj["serverpartShopCodes"].ToString();
            }

            #endregion
        }


        /// <summary>
        /// 根据UserId获取店铺权限信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static DataTable GetShopPermission(Transaction transaction, int userId)
        {
            // Returns one row per distinct combination of server part, shop and bank-account
            // details the user holds through T_RTAUTOTYPE. The left join keeps shops that have no
            // payment-code row, leaving their bank columns empty. GROUP BY over all selected
            // columns removes duplicate rows.
            var sql = $@"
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
                    B.SERVERPART_ID = C.SERVERPART_ID AND B.PROVINCE_CODE = C.PROVINCE_CODE AND A.USER_ID = {userId} 
               GROUP BY  
                    C.PROVINCE_CODE,C.SERVERPART_ID,C.SERVERPART_CODE,C.SERVERPART_NAME,
                    B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPNAME,B.SHOPSHORTNAME,B.SHOPREGION,
                    D.RECKONER_NAME,D.BANK_NAME,D.BANK_ACCOUNT";
            var dt = new RTAUTOTYPE(transaction).ExecuteDataTable(sql);
            dt.DefaultView.Sort = "PROVINCE_CODE,SERVERPART_CODE,SHOPSHORTNAME,SHOPREGION";
            // ToTable returns a new table in the view's sort order, so callers iterating Rows see
            // shops sorted by province, server part code, short name and region.
            return dt.DefaultView.ToTable();
        }


        /// <summary>
        /// 添加合作商权限信息到redis里面
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="memberShipId"></param>
        public static void AddShopPermissionToRedis(DataTable dt, int memberShipId)
        {
            var provinceCodes = "";
            var serverpartShopCodes = "";
            foreach (DataRow row in dt.Rows)
            {
                // Province codes are deduplicated by a substring check against the list built so
                // far. Shop codes are appended for every row.
                if (!provinceCodes.Contains(row["PROVINCE_CODE"].ToString()))
                {
                    provinceCodes += row["PROVINCE_CODE"].ToString() + ",";
                }

                // Each shop code is the server part code followed by the shop code, the form
                // GetMerchantCodeList splits and matches on.
                serverpartShopCodes += row["SERVERPART_CODE"].ToString() + row["SHOPCODE"].ToString() + ",";
            }

            // The trailing comma is removed, so "A,B," becomes "A,B". With no rows, both values
            // stay empty strings.
            provinceCodes = provinceCodes.TrimEnd(',');
            serverpartShopCodes = serverpartShopCodes.TrimEnd(',');
            var jsonObj = new JObject();
            jsonObj["provinceCodes"] = provinceCodes;
            jsonObj["serverpartShopCodes"] = serverpartShopCodes;

            var rh1 = new RedisHelper(5);
            rh1.HashSet("MemberShipShop", memberShipId.ToString(), jsonObj.ToString());
            // The 12-hour expiry applies to the whole hash key, not to this field alone. Each
            // write resets the timer for every cached member, and they all disappear together when
            // it lapses.
            rh1.KeyExpire("MemberShipShop", new TimeSpan(12, 0, 0));
        }
    }
}
