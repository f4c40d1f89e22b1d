/*
 * Validates, redeems, reverses, lists, counts and issues coupons, and keeps two kinds of rows
 * apart: COUPON is the coupon template and COUPON_SEND is one copy issued to a member. Redemption
 * takes two steps. CouponCheck finds the issued copy by its code, checks it and fills a Result.
 * CouponWriteOffRecord then takes that Result, works out the discount, adds a COUPONRECORD ledger
 * row and switches the issued copy between unused and used. To claim a coupon, call
 * CouponSendCheck first; it returns the template by ref, and CouponSend then builds the issued
 * copy from it. Every database call runs on the caller's Transaction, and only
 * CouponWriteOffRecord rolls it back, on failure.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace AlsaRen.Common
{
    public class Coupon
    {
        /// <summary>
        /// Read once, when the class is first used, and placed in front of relative image paths
        /// inside the SQL of CounponList and ConponListByMemberShipId. The CoopMerchantUrls key
        /// must exist, because ToString on a missing setting throws during type initialization.
        /// </summary>
        protected static string _CoopMerchantUrl = ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles every single quote so the value can go inside a SQL string literal: O'Neil
            // becomes O''Neil. Null is passed through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 逗号分隔的值转换为SQL IN 列表
        /// </summary>
        private static string ToSqlInList(string values)
        {
            // Splits on commas, trims spaces and then any quotes around each item, escapes it and
            // quotes it again. For example "0, '1'" becomes "'0','1'". Callers only pass non-empty
            // strings.
            return string.Join(",", values.Split(',').Select(v => "'" + EscapeSqlText(v.Trim().Trim('\'')) + "'"));
        }

        /// <summary>
        /// 排序字段校验，格式不符时使用默认排序
        /// </summary>
        private static string ToOrderByClause(string sorts, string defaultSorts)
        {
            // A null or blank sort string falls back to the default clause.
            if (string.IsNullOrWhiteSpace(sorts))
            {
                return defaultSorts;
            }
            // Each term must be an identifier, optionally qualified by one dot, then optional ASC
            // or DESC, then optional NULLS FIRST or NULLS LAST. Case is ignored.
            Regex term = new Regex(@"^\s*[A-Za-z_][A-Za-z0-9_$#]*(\.[A-Za-z_][A-Za-z0-9_$#]*)?(\s+(ASC|DESC))?(\s+NULLS\s+(FIRST|LAST))?\s*$", RegexOptions.IgnoreCase);
            // All or nothing: "COUPON_INDEX DESC, END_TIME" passes unchanged, while "END_TIME(1)"
            // fails the pattern, so the whole string is replaced by the default.
            return sorts.Split(',').All(o => term.IsMatch(o)) ? sorts : defaultSorts;
        }

        /// <summary>
        /// 优惠券码查询验证
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="couponCode">优惠券码</param>
        /// <param name="payAmount">成交金额</param>
        /// <param name="membershipID">会员ID</param>
        /// <param name="serverpartCode">服务代码</param>
        /// <param name="shopCode">门店编码</param>
        /// <returns></returns>
        public static Result CouponCheck(Transaction transaction, string couponCode, double payAmount, int? membershipID = null, string serverpartCode = null, string shopCode = null, string memberPhone = "")
        {
            // Runs the checks in a fixed order and returns at the first failure: 208 for an
            // unknown code, 101 for a non-unused state or a missing template, 102 for a start date
            // still in the future, 104 for a shop or permission refusal, 103 for an amount below
            // the threshold. couponCode must be at least three characters long.
            Result _Result = new Result();
            // A leading "000" is removed before the lookup, so "000123456" is searched as
            // "123456".
            if (couponCode.Substring(0, 3) == "000")
            {
                couponCode = couponCode.Substring(3, couponCode.Length - 3);
            }
            var _COUPON_SEND = new COUPON_SEND(transaction);
            _COUPON_SEND.AddSearchParameter("COUPON_CODE", couponCode); //核销码
            // Search loads the matching issued row into _COUPON_SEND and returns false when no row
            // matches.
            if (!_COUPON_SEND.Search()) //不能查询到核销码
            {
                _Result.Result_Code = 208;
                _Result.Result_Desc = "优惠券码错误!";
                return _Result;
            }
            // Per the comment, 0 means unused; any other state rejects the code.
            if (_COUPON_SEND.COUPON_STATE != 0)//优惠券状态不是【未使用】
            {
                _Result.Result_Code = 101;
                _Result.Result_Desc = "此优惠券已失效!";
                return _Result;
            }
            // Compares calendar days only, so a coupon that starts today can be used at any time
            // today.
            if (_COUPON_SEND.VALID_START_TIME != null)
            {
                if (_COUPON_SEND.VALID_START_TIME.Value.Date > DateTime.Now.Date)
                {
                    _Result.Result_Code = 102;
                    _Result.Result_Desc = "此优惠券未生效，无法使用!";
                    return _Result;
                }
            }
            // Loads the template of the issued copy, which supplies the threshold, type and amount
            // used below.
            COUPON _COUPON = new COUPON(transaction);
            _COUPON.COUPON_ID = _COUPON_SEND.COUPON_ID;
            if (!_COUPON.Select()) //优惠券类型错误
            {
                _Result.Result_Code = 101;
                _Result.Result_Desc = "此优惠券无效!";
                return _Result;
            }
            // The shop rule only applies when the template has a positive rule id. The lookup
            // itself uses the rule id that CouponSend copied onto the issued row.
            if (_COUPON.COOPSHOP_RULE_ID > 0)  //判断使用门店规则
            {
                // With no member (null or 0), the service area and shop code pair must appear
                // among the rule's items.
                if (membershipID == null || membershipID == 0)
                {
                    var _COOPSHOP_RULE_ITEM = new COOPSHOP_RULE_ITEM(transaction);
                    _COOPSHOP_RULE_ITEM.AddSearchParameter("COOPSHOP_RULE_ID", _COUPON_SEND.COOPSHOP_RULE_ID);//门店规则方案ID
                    _COOPSHOP_RULE_ITEM.AddSearchParameter("SERVERPART_CODE", serverpartCode);
                    _COOPSHOP_RULE_ITEM.AddSearchParameter("SHOPCODE", shopCode);
                    if (!_COOPSHOP_RULE_ITEM.Search())
                    {
                        _Result.Result_Code = 104;
                        _Result.Result_Desc = "此优惠券不能在此门店使用!";
                        return _Result;
                    }
                }
                else if (membershipID != null)
                {
                    // With a member, the WriteOffPhone setting must contain memberPhone as a
                    // substring. A blank setting always refuses, and an empty memberPhone matches
                    // any non-blank setting.
                    string writeOffPhone = ConfigurationManager.AppSettings["WriteOffPhone"];
                    if (string.IsNullOrWhiteSpace(writeOffPhone) || !writeOffPhone.Contains(memberPhone))
                    {
                        _Result.Result_Code = 104;
                        _Result.Result_Desc = "您无权核销该优惠券!";
                        return _Result;
                    }
                }
            }
            // A threshold equal to the amount passes: a threshold of 50 with payAmount 50 goes on,
            // while 49.9 returns 103.
            if (_COUPON.WITH_AMOUNT > payAmount)
            {
                _Result.Result_Code = 103;
                _Result.Result_Desc = "此订单金额未满" + _COUPON.WITH_AMOUNT + "元!";
                return _Result;
            }
            // On success these fields are copied for CouponWriteOffRecord, which uses CouponType
            // and UsedAmount to work out the discount and CouponSend_ID to find the row again.
            _Result.CouponMember_ID = _COUPON_SEND.MEMBERSHIP_ID;
            _Result.Coupon_ID = _COUPON.COUPON_ID;
            _Result.Coupon_Name = _COUPON.COUPON_NAME;
            _Result.CouponType = _COUPON.COUPON_TYPE;
            _Result.UsedAmount = _COUPON.USED_AMOUNT;
            _Result.CouponSend_ID = _COUPON_SEND.COUPON_SEND_ID;
            _Result.OwnerUnitId = _COUPON.OWNERUNIT_ID.TryParseToInt();
            return _Result;
        }

        /// <summary>
        /// 优惠券使用处理
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="couponSend_ID">优惠券发送ID</param>
        /// <param name="conponPrice">抵扣金额</param>
        /// <param name="payAmount">成交金额[传入现押金价]价格</param>
        /// <param name="membershipId">会员ID</param>
        /// <param name="ServerpartCode">服务代码</param>
        /// <param name="ShopCode">门店编码</param>
        /// <param name="ticketCode">卡包同步ID</param>
        /// <returns></returns>
        public static Result CouponWriteOffRecord(Transaction transaction, int? couponSend_ID, double? conponPrice, double? payAmount, Result result, int? membershipId = null, string ServerpartCode = null, string ShopCode = null, string ticketCode = "", string memberPhone = "")
        {
            // The second step after CouponCheck, and result must be that call's Result. A negative
            // conponPrice reverses an earlier redemption, zero or more redeems, and a null price
            // makes the method derive the amount itself. If the issued row is not found, nothing
            // is written and result comes back unchanged.
            try
            {
                var _COUPON_SEND = new COUPON_SEND(transaction);
                _COUPON_SEND.COUPON_SEND_ID = couponSend_ID;
                if (_COUPON_SEND.Select())
                {
                    #region 撤销核销信息
                    // A null price is not less than zero in C#'s lifted comparison, so only an
                    // explicit negative amount enters the reversal sync.
                    if (conponPrice < 0 ) 
                    {
                        var _COUPON_User = new COUPON(transaction);
                        _COUPON_User.COUPON_ID = _COUPON_SEND.COUPON_ID;
                        if(_COUPON_User.Select())
                        {
                            try
                            {
                                // The external sync through Base.PiccAction happens only for
                                // templates whose OWNERUNIT_ID is 50.
                                if (_COUPON_User.OWNERUNIT_ID == 50)
                                {
                                    Result vaildResult = new Result();
                                    // 卡券核销编码
                                    string redeemCode = _COUPON_SEND.REDEEM_CODE;
                                    // 核销人
                                    string username = _COUPON_SEND.CREATE_STAFF_NAME;
                                    // 订单编号
                                    string orderNo = _COUPON_SEND.SEND_METHOD_TEXT.Split('_')[1];
                                    // The order number is the second '_' segment of
                                    // SEND_METHOD_TEXT. In the sample shape on the line that sets
                                    // it, "Order_1190214010075_7_…" gives "1190214010075". The
                                    // status parameter is sent as "2".
                                    string urlParam = "?orderNo=" + orderNo + "&cuponNo=" + redeemCode + "&username=" + username +
                                      "&outerOrderId=" + ticketCode + "&status=" + "2";
                                    // 调人保接口
                                    vaildResult = Base.PiccAction("PiccClub/cuponConfirmBobj", urlParam);
                                    // Only a result code of 100 is logged, to a daily log named by
                                    // the date plus the suffix "picc".
                                    if (vaildResult.Result_Code == 100)
                                    {
                                        LogUtil.WriteLog(null, "撤销凭证:" + vaildResult.Result_Code + "," + vaildResult.Result_Desc, DateTime.Now.ToString("yyyyMMdd_") + "picc");
                                    }
                                }
                            }
                            catch(Exception ex)
                            {
                                // Every exception from the sync, including a SEND_METHOD_TEXT with
                                // no '_', is logged and not rethrown, so the local reversal still
                                // goes ahead.
                                SuperMap.RealEstate.Utility.ErrorLogHelper.Write(ex, "RecordConsumption","卡券使用同步人保接口");
                            }
                        }
                    }
                    #endregion

                    #region 核销信息记录
                    // These issued-row details go back to the caller on the same Result instance.
                    result.SendMethodText = _COUPON_SEND.SEND_METHOD_TEXT;
                    result.RedeemCode = _COUPON_SEND.REDEEM_CODE;
                    result.CreateStaffName = _COUPON_SEND.CREATE_STAFF_NAME;
                    string wechangMemberName = string.Empty;
                    string ownerUnitName = string.Empty;
                    // Operator details are filled in only when membershipId is given. Without it
                    // the names stay empty and the UPDATE_STAFF fields keep their stored values.
                    if (membershipId != null)
                    {
                        // 查询员工门店信息
                        var redisMember = Redis.StringGet<AlsaRen.Common.Model.RedisMember>(3, membershipId.ToString());
                        if (redisMember != null)
                        {
                            wechangMemberName = redisMember.WeChat_MemberName;
                            // The member's phone is escaped and looked up among write-off shops.
                            // If a row matches, its first row supplies the operator name and unit
                            // name. Otherwise the name stays the WeChat name and the unit comes
                            // from the cached member.
                            DataTable writeOffShop = _COUPON_SEND.ExecuteDataTable("SELECT WRITEOFF_PERSON,WRITEOFF_SHOP FROM COOP_MERCHANT.T_WRITEOFFSHOP WHERE WRITEOFF_PHONE = '" + EscapeSqlText(redisMember.WeChat_Phone) + "'", null);
                            if (writeOffShop.Rows.Count > 0)
                            {
                                wechangMemberName = writeOffShop.Rows[0][0].ToString();
                                ownerUnitName = writeOffShop.Rows[0][1].ToString();
                            }
                            else
                            {
                                // 查询员工门店信息
                                ownerUnitName = redisMember.UserOwnerUnitName;
                            }
                        }

                        // A redemption stamps the operator id, a name shaped "name【phone】" and the
                        // current time. A reversal clears all three.
                        if (conponPrice >= 0) // 核销
                        {
                            _COUPON_SEND.UPDATE_STAFF_ID = membershipId;
                            _COUPON_SEND.UPDATE_STAFF_NAME = wechangMemberName + "【" + memberPhone + "】";
                            _COUPON_SEND.UPDATE_DATE = DateTime.Now;
                        }
                        else // 撤销核销
                        {
                            _COUPON_SEND.UPDATE_STAFF_ID = null;
                            _COUPON_SEND.UPDATE_STAFF_NAME = null;
                            _COUPON_SEND.UPDATE_DATE = null;
                        }
                    }
                    #endregion

                    #region 计算金额
                    // The amount is derived only when conponPrice converts to a null or empty
                    // string, which is how a caller asks for it to be computed from the coupon
                    // type.
                    if (string.IsNullOrEmpty(conponPrice.TryParseToString()))
                    {
                        // Types 1000 and 3000 are capped at payAmount: UsedAmount 20 with pay 15
                        // gives 15, and with pay 30 gives 20. Type 2000 treats UsedAmount as a
                        // rate: pay 100 at 0.8 gives 100 - 80 = 20. Type 5000 is UsedAmount, or 0
                        // when null. Any other type leaves result.ConponPrice as it was.
                        switch (result.CouponType)
                        {
                            case 1000:
                            case 3000:
                                // If either value is null the lifted comparison is false, so
                                // UsedAmount is used.
                                if (payAmount < result.UsedAmount)
                                {
                                    result.ConponPrice = payAmount;
                                }
                                else
                                {
                                    result.ConponPrice = result.UsedAmount;
                                }
                                break;
                            case 2000:
                                result.ConponPrice = payAmount - (payAmount * result.UsedAmount);
                                break;
                            case 5000:
                                result.ConponPrice = result.UsedAmount == null ? 0 : result.UsedAmount.Value;
                                break;
                        }
                        // The derived amount replaces conponPrice, so the ledger row and the state
                        // change below use it.
                        conponPrice = result.ConponPrice;
                    }
                    #endregion

                    #region 记录信息
                    var _COUPONRECORD = new COUPONRECORD(transaction);
                    // SERVERPART_CODE comes from the first of these that applies: the
                    // ServerpartCode passed in, then "name【phone】" when no unit name was found,
                    // then the unit name.
                    if (!string.IsNullOrWhiteSpace(ServerpartCode))
                    {
                        _COUPONRECORD.SERVERPART_CODE = ServerpartCode;
                    }
                    else if (string.IsNullOrWhiteSpace(ownerUnitName))
                    {
                        _COUPONRECORD.SERVERPART_CODE = wechangMemberName + (!string.IsNullOrWhiteSpace(memberPhone) ? "【" + memberPhone + "】" : "");
                    }
                    else
                    {
                        _COUPONRECORD.SERVERPART_CODE = ownerUnitName;
                    }
                    _COUPONRECORD.SHOPCODE = ShopCode;
                    _COUPONRECORD.UPDATEMEMBER_ID = membershipId; //操作会员ID
                    _COUPONRECORD.UPDATEMEMBER_NAME = wechangMemberName + (!string.IsNullOrWhiteSpace(memberPhone) ? "【" + memberPhone + "】" : "");
                    _COUPONRECORD.COUPON_PRICE = conponPrice;
                    _COUPONRECORD.COUPON_SEND_ID = couponSend_ID;
                    _COUPONRECORD.CREATE_DATE = DateTime.Now;
                    // A ledger row is added for both redemption and reversal, so a reversal shows
                    // up as a row with a negative COUPON_PRICE.
                    _COUPONRECORD.Insert(); //记录核销流水
                    // Redeeming sets state 1 with a used date. Reversing restores state 0 and
                    // clears the date. The Update below also saves the staff fields set earlier.
                    if (conponPrice >= 0)
                    {
                        _COUPON_SEND.COUPON_STATE = 1; //优惠券状态改为已使用
                        _COUPON_SEND.USED_DATE = DateTime.Now; //优惠券使用日期
                    }
                    else
                    {
                        _COUPON_SEND.COUPON_STATE = 0;//优惠券状态改为未使用
                        _COUPON_SEND.USED_DATE = null; //优惠券使用日期
                    }
                    _COUPON_SEND.Update();
                    #endregion
                }
                // Returns the Result passed in, now carrying the amount and issued-row details.
                return result;
            }
            catch (Exception ex)
            {
                // Rolls back the caller's transaction before rethrowing. On success nothing is
                // committed here, so committing is left to the caller.
                transaction.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// 获取优惠券发放对象
        /// </summary>
        /// <returns></returns>
        public static COUPON_SEND GetCouponSend(Transaction transaction, string couponCode)
        {
            // The outcome of Search is ignored, so callers get an object whether or not the code
            // exists and must check its fields, such as COUPON_SEND_ID.
            COUPON_SEND _COUPON_SEND = new COUPON_SEND(transaction);
            _COUPON_SEND.AddSearchParameter("COUPON_CODE", couponCode); //核销码
            _COUPON_SEND.Search();
            return _COUPON_SEND;
        }

        /// <summary>
        /// 计算商家优惠券数量
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="sellerId">商家ID</param>
        /// <returns></returns>
        public static int CounponCountBySellerId(Transaction transaction, int sellerId, string wechatAppAppId = "")
        {
            // The optional app id filter is escaped and added inside the WHERE text below.
            string whereSql = "";
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                whereSql += " AND WECHATAPP_APPID = '" + EscapeSqlText(wechatAppAppId) + "'";
            }

            // Counts valid templates, excluding type 4000, that have at least one valid rule item
            // at a shop belonging to the seller. {0} is the numeric seller id and {1} the optional
            // app filter. The text starts with WHERE because GetCount adds it to its own query.
            string sqlString = string.Format(@" WHERE COUPON_TYPE <> 4000 AND COUPON_ISVALID = 1 {1} AND EXISTS
                (
                    SELECT 1
                    FROM COOP_MERCHANT.T_COOPSHOP_RULE_ITEM E, MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP@MSPB F
                    WHERE E.ISVALID = 1 AND E.SERVERPART_ID = F.SERVERPART_ID AND
                            E.SERVERPARTSHOP_ID = F.SERVERPARTSHOP_ID AND 
                            E.COOPSHOP_RULE_ID = T_COUPON.COOPSHOP_RULE_ID AND F.SELLER_ID = {0}
                )", sellerId, whereSql);


            int counponCount = new COUPON(transaction).GetCount(sqlString);


            return counponCount;
        }


        /// <summary>
        /// Reads a count from the table built by GetSellerCouponCount, so many sellers can be
        /// counted with one query. A seller missing from the table gives 0.
        /// </summary>
        public static int CounponCountBySellerId(DataTable dt, int sellerId)
        {
            int counponCount = 0;
            // DataTable.Select with a filter expression. For seller 12 the filter is
            // "SELLER_ID=12", and only the first matching row is read.
            DataRow[] rowCounts = dt.Select("SELLER_ID=" + sellerId);
            if (rowCounts.Length > 0)
            {
                counponCount = rowCounts[0]["COUPON_COUNT"].TryParseToInt();
            }
            return counponCount;
        }

        /// <summary>
        /// 获取商家优惠券列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static DataTable GetSellerCouponCount(Transaction transaction, string wechatAppAppId = "")
        {
            string whereSql = "";
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                // The escaped app id is placed inside the inner query, so it limits which
                // templates are counted.
                whereSql += " AND A.WECHATAPP_APPID = '" + EscapeSqlText(wechatAppAppId) + "'";
            }

            // The inner GROUP BY keeps each seller and coupon pair once, even when a rule lists
            // several shops of the same seller. For example, one coupon valid at three of a
            // seller's shops adds 1, not 3, to that seller's COUPON_COUNT.
            string sqlString = string.Format(@"
                SELECT 
                    SELLER_ID,COUNT(0) COUPON_COUNT 
                FROM 
                (
                    SELECT
                        F.SELLER_ID,A.COUPON_ID 
                    FROM 
                        COOP_MERCHANT.T_COUPON A,COOP_MERCHANT.T_COOPSHOP_RULE_ITEM E,
                        MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP@MSPB F
                    WHERE 
                        A.COOPSHOP_RULE_ID = E.COOPSHOP_RULE_ID AND E.ISVALID = 1 AND 
                        E.SERVERPART_ID = F.SERVERPART_ID AND E.SERVERPARTSHOP_ID = F.SERVERPARTSHOP_ID AND 
                        F.SELLER_ID IS NOT NULL {0}
                    GROUP BY 
                        F.SELLER_ID ,A.COUPON_ID
                ) TB GROUP BY TB.SELLER_ID", whereSql);

            DataTable dt = new COUPON(transaction).ExecuteDataTable(sqlString, null);

            return dt;
        }

        /// <summary>
        /// 获取优惠券列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="payMethods">支付方式</param>
        /// <param name="sellerId">商家ID</param>
        /// <param name="membershipId">会员ID</param>
        /// <param name="rn"></param>
        /// <param name="rowNum"></param>
        /// <returns></returns>
        public static DataTable CounponList(Transaction transaction, string wechatAppAppId = "", string payMethods = "", int? sellerId = null,
            int? rn = null, int? rowNum = null, string sorts = "COUPON_INDEX DESC"
            , int? ownerUnitId = null, int? membershipId = null)
        {
            // Today's date as a string, used below to keep only templates whose START_TIME to
            // END_TIME window, with both ends included, contains today.
            string sDate = DateTime.Now.ToShortDateString();
            string whereSql = "DATAFORMAT = 1 ";
            #region 获取会员信息
            if (membershipId != null)
            {
                MEMBERSHIP _MEMBERSHIP = new MEMBERSHIP(transaction);
                _MEMBERSHIP.MEMBERSHIP_ID = membershipId;
                if (_MEMBERSHIP.Select())
                {
                    if (_MEMBERSHIP.MEMBERSHIP_TYPE == 9999) // 传分享员工ID时候 员工登录，优惠券所有数据都能操作
                    {
                        whereSql = "";
                    }
                }
            }
            #endregion

            string sqlString = string.Format(@" AND A.START_TIME <= TO_DATE('{0}','YYYY/MM/DD') 
                        AND A.END_TIME >= TO_DATE('{0}','YYYY/MM/DD')", sDate);
            if (!string.IsNullOrEmpty(payMethods))
            {
                // A comma-separated list such as "1,2" becomes PAY_METHOD IN ('1','2').
                sqlString += " AND PAY_METHOD IN (" + ToSqlInList(payMethods) + ")";
            }
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                sqlString += " AND WECHATAPP_APPID = '" + EscapeSqlText(wechatAppAppId) + "'";
            }
            // The owner unit filter is added only when ownerUnitId is given and the app id is not
            // that one literal value, which per the comment is not limited by owner unit.
            if (wechatAppAppId != "YOUR_WECHAT_APPID" && ownerUnitId != null) // 取权益商城不受物业限制
            {
                sqlString += " AND OWNERUNIT_ID = '" + ownerUnitId + "'";
            }
            if (sellerId != null)
            {
                // With a seller, a template qualifies if its rule has a valid item at one of the
                // seller's shops, or if its COOPSHOP_RULE_ID is -1, which skips the shop test.
                sqlString += string.Format(@" AND ( EXISTS
                    (
                        SELECT 1
                        FROM 
                            COOP_MERCHANT.T_COOPSHOP_RULE_ITEM E, 
                            MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP@MSPB F
                        WHERE 
                            E.ISVALID = 1 AND E.SERVERPART_ID = F.SERVERPART_ID AND
                            E.SERVERPARTSHOP_ID = F.SERVERPARTSHOP_ID AND 
                            E.COOPSHOP_RULE_ID = A.COOPSHOP_RULE_ID AND F.SELLER_ID = {0}
                    ) OR A.COOPSHOP_RULE_ID=-1)", sellerId);
            }

            

            // {2} places the configured URL in front of an image path only when one exists;
            // otherwise the column is null. {1} is the checked ORDER BY clause, falling back to
            // COUPON_INDEX DESC.
            string _SqlString = string.Format(@"
                SELECT
                    A.COUPON_ID,A.COUPON_NAME,A.COUPON_INSTRUCTIONS,A.COUPON_DESC,A.COUPON_TYPE,
                    A.PAY_METHOD,A.COUPON_POINT,A.WITH_AMOUNT,A.USED_AMOUNT,A.COOPSHOP_DESC,A.END_TIME,
                    CASE WHEN A.COUPON_IMAGEURL IS NOT NULL THEN '{2}'||A.COUPON_IMAGEURL END COUPON_IMAGEURL
                FROM COOP_MERCHANT.T_COUPON A
                WHERE A.COUPON_TYPE <> 4000 AND COUPON_ISVALID = 1 {0}
                ORDER BY {1}", sqlString, ToOrderByClause(sorts, "COUPON_INDEX DESC"), _CoopMerchantUrl);

            // Wraps the query for paging with rn and rowNum, through CommonHelper.GetPageSql.
            _SqlString = CommonHelper.GetPageSql(_SqlString, rn, rowNum);

            DataTable tb = new COUPON(transaction).ExecuteDataTable(_SqlString, null);

            return tb;
        }

        /// <summary>
        /// 优惠券详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public static SuperMap.RealEstate.Coop.Merchant.Business.COUPON CounponDetail(Transaction transaction, int couponId)
        {
            // The outcome of Select is ignored. CouponSendCheck detects a missing template by
            // testing PropertyObject and COUPON_ID on the returned object.
            COUPON _COUPON = new COUPON(transaction);
            _COUPON.COUPON_ID = couponId;
            _COUPON.Select();
            return _COUPON;
        }

        /// <summary>
        /// 获取规则关联门店
        /// </summary>
        /// <param name="ruleId"></param>
        /// <returns></returns>
        public static DataTable GetShopRule(Transaction transaction, int ruleId)
        {
            // Lists the valid shop items of one rule; ruleId is an int, so it is formatted into
            // the SQL as a number.
            string sqlString = string.Format(@"
                SELECT
                    PROVINCE_CODE,SERVERPART_ID,SERVERPART_NAME,SERVERPART_CODE,
                    SERVERPARTSHOP_ID,SHOPNAME,SHOPCODE 
                FROM 
                    COOP_MERCHANT.T_COOPSHOP_RULE_ITEM 
                WHERE 
                    ISVALID = 1 AND COOPSHOP_RULE_ID={0}", ruleId);
            DataTable tb = new COOPSHOP_RULE_ITEM(transaction).ExecuteDataTable(sqlString, null);
            return tb;
        }

        /// <summary>
        /// 获取规则关联门店
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ruleId"></param>
        /// <returns></returns>
        public static List<CouponShopRule> GetShopRuleList(Transaction transaction, int ruleId)
        {
            DataTable tb = GetShopRule(transaction, ruleId);

            // Projects each row into typed values and sorts by service area name, so the groups
            // built below come out in name order.
            var shopList = tb.AsEnumerable().Select(o =>
            new
            {
                provinceCode = o.Field<string>("PROVINCE_CODE").TryParseToInt(),
                serverpartId = o.Field<decimal>("SERVERPART_ID").TryParseToInt(),
                serverpartName = o.Field<string>("SERVERPART_NAME"),
                serverpartCode = o.Field<string>("SERVERPART_CODE"),
                serverpartShopId = o.Field<decimal>("SERVERPARTSHOP_ID").TryParseToInt(),
                shopName = o.Field<string>("SHOPNAME"),
                shopCode = o.Field<string>("SHOPCODE")
            }).OrderBy(o => o.serverpartName);
            var result = new List<CouponShopRule>();
            // Groups by province, service area id and name. Each group then filters the full list
            // again by id and province to collect its shop names. For example, two shops of one
            // service area give one CouponShopRule with two ServerpartShop entries.
            var query = shopList.GroupBy(x => new
            {
                x.provinceCode,
                x.serverpartId,
                x.serverpartName
            });
            result = query.Select(y => new CouponShopRule
            {
                ServerpartName = y.Key.serverpartName,
                ServerpartShopList = shopList
                    .Where(o => o.serverpartId == y.Key.serverpartId &&
                                o.provinceCode == y.Key.provinceCode)
                    .Select(shop =>
                      new CouponServerpartShop
                      {
                          ServerpartShopName = shop.shopName
                      }).ToList()
            }).ToList();


            return result;
        }

        /// <summary>
        /// 优惠券统计数量
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <returns></returns>
        public static int CounponCountByMembershipId(Transaction transaction, int membershipId, string wechatAppAppId = "YOUR_WECHAT_APPID")
        {
            COUPON_SEND _COUPON_SEND = new COUPON_SEND(transaction);
            // Counts a member's unused issued coupons (state 0) for one app id. COUNT always
            // returns one row, so Rows[0][0] exists even for a member with no coupons.
            string sqlString = string.Format(@"
                SELECT 
                    COUNT(0) 
                FROM  
                    COOP_MERCHANT.T_COUPON_SEND 
                WHERE 
                    COUPON_STATE = 0 AND MEMBERSHIP_ID = {0} AND WECHATAPP_APPID='{1}'", membershipId, EscapeSqlText(wechatAppAppId));

            int count = _COUPON_SEND.ExecuteDataTable(sqlString, null).Rows[0][0].TryParseToInt();

            return count;
        }

        /// <summary>
        /// 根据会员ID获取优惠券列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="couponStatus">优惠券状态</param>
        /// <param name="couponSendId">优惠券发放ID</param>
        /// <param name="orderAmount">订单金额</param>
        /// <param name="serverpartShopId">门店ID</param>
        /// <returns></returns>
        public static DataTable ConponListByMemberShipId(Transaction transaction, int? membershipId = null, string couponStatus = "", int? couponSendId = null,
            double? orderAmount = null, int? serverpartShopId = null, int? provinceCode = null)
        {
            // Each filter is added only when its argument is given. With no arguments the query
            // returns every issued copy joined to its template.
            string sqlString = "";

            if (membershipId != null)
            {
                // membershipId is an int and is formatted into the SQL as a number.
                sqlString += " AND B.MEMBERSHIP_ID =" + membershipId;
            }
            if (!string.IsNullOrEmpty(couponStatus))
            {
                // couponStatus is a comma-separated list such as "0,1", turned into an IN list.
                sqlString += " AND B.COUPON_STATE IN (" + ToSqlInList(couponStatus) + ")";
            }
            if (couponSendId != null)
            {
                sqlString += " AND B.COUPON_SEND_ID =" + couponSendId;
            }
            if (orderAmount != null)
            {
                // A template with threshold 0 always matches; otherwise its threshold must not
                // exceed the order amount. With orderAmount 30, thresholds 0 and 30 match and 50
                // does not.
                sqlString += " AND (A.WITH_AMOUNT = 0 OR A.WITH_AMOUNT <= " + orderAmount.TryParseToDecimal() + ")";
            }
            if (serverpartShopId != null)
            {
                // Uses the rule id copied onto the issued row. {0} is provinceCode and {1} is
                // serverpartShopId.
                sqlString += string.Format(@" AND  EXISTS 
                    (
                        SELECT 1 FROM COOP_MERCHANT.T_COOPSHOP_RULE_ITEM E
                        WHERE E.ISVALID = 1 AND 
                                E.COOPSHOP_RULE_ID = B.COOPSHOP_RULE_ID AND
                                E.SERVERPARTSHOP_ID = {1} AND E.PROVINCE_CODE={0}
                    ) ", provinceCode, serverpartShopId);
            }

            // Names and amounts come from the issued copy (B); descriptions, images and rule data
            // come from the template (A). Rows are ordered so the soonest-expiring coupon comes
            // first.
            string _SqlString = string.Format(@"
                SELECT  
                    A.COUPON_ID,B.COUPON_SEND_ID,B.COUPON_NAME,B.WITH_AMOUNT,B.USED_AMOUNT,B.COUPON_TYPE,B.COUPON_STATE,
                    CASE WHEN A.COUPON_IMAGEURL IS NOT NULL THEN '{1}'||A.COUPON_IMAGEURL END COUPON_IMAGEURL,
                    B.VALID_END_TIME,A.COUPON_INSTRUCTIONS,A.END_TIME,A.PAY_METHOD,A.COUPON_POINT,
                    A.COUPON_DESC,A.COOPSHOP_RULE_ID,B.COUPON_CODE
                FROM  
                    COOP_MERCHANT.T_COUPON_SEND B,COOP_MERCHANT.T_COUPON A
                WHERE A.COUPON_ID = B.COUPON_ID {0} ORDER BY B.VALID_END_TIME", sqlString, _CoopMerchantUrl);

            DataTable tb = new COUPON_SEND(transaction).ExecuteDataTable(_SqlString, null);

            return tb;
        }


        #region 小程序端优惠券使用

        /// <summary>
        /// 验证：小程序端点击优惠券领取按钮
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="couponId"></param>
        /// <param name="memberShipId"></param>
        /// <returns></returns>
        public static bool CouponSendCheck(Transaction transaction, int couponId, int? MemberShipId, ref COUPON _COUPON, ref string errMsg)
        {
            // The template goes back to the caller through ref, so a following CouponSend can use
            // it without loading it again. Checks run in order, and the first failure sets errMsg
            // and returns false.
            _COUPON = CounponDetail(transaction, couponId);

            if (_COUPON.PropertyObject == null || _COUPON.COUPON_ID == null)
            {
                errMsg = "此优惠券不存在!";
                return false;
            }
            if (_COUPON.COUPON_ISVALID == 0)
            {
                errMsg = "此优惠券已失效!";
                return false;
            }
            // End and start dates are compared by calendar day, so a coupon ending today can still
            // be claimed today.
            if (_COUPON.END_TIME != null && _COUPON.END_TIME.Value.Date < DateTime.Now.Date)
            {
                errMsg = "此优惠券已过期!";
                return false;
            }
            if (_COUPON.START_TIME != null && _COUPON.START_TIME.Value.Date > DateTime.Now.Date) // 开始时间未到
            {
                errMsg = "此活动未生效!";
                return false;
            }
            // A quota of -1 means unlimited. A quota of 100 with 100 already taken refuses.
            if (_COUPON.COUPON_QUOTA.TryParseToInt() != -1 && _COUPON.COUPON_QUOTA <= _COUPON.TAKE_COUNT) // 限量
            {
                errMsg = "此优惠券已领取完!";
                return false;
            }
            // A zero per-person limit or a zero per-day limit makes the coupon not claimable at
            // all. Positive values are caps, checked below.
            if (_COUPON.LIMIT_COUNT == 0 || _COUPON.LIMIT_COUNT_PERDAY == 0)
            {
                errMsg = "此优惠券不可领取!";
                return false;
            }
            if (MemberShipId != null)
            {
                var _COUPON_SEND = new COUPON_SEND(transaction);
                // Every earlier copy of this template issued to the member, whatever its state.
                // Both ids are ints and are formatted into the filter as numbers.
                var _COUPON_SEND_list = _COUPON_SEND.FillCollection("WHERE COUPON_ID = " + couponId + " AND MEMBERSHIP_ID = " + MemberShipId, null);
                if (_COUPON_SEND_list.Count > 0)
                {
                    // With LIMIT_COUNT 2 and two earlier copies, the claim is refused.
                    if (_COUPON.LIMIT_COUNT > 0) // 每人限领 X 张
                    {
                        if (_COUPON_SEND_list.Count >= _COUPON.LIMIT_COUNT)
                        {
                            errMsg = "此优惠券每人限领" + _COUPON.LIMIT_COUNT + "张!";
                            return false;
                        }
                    }
                    if (_COUPON.LIMIT_COUNT_PERDAY > 0) // 每人每日限领 X 张
                    {
                        // Counts only copies created today. With LIMIT_COUNT_PERDAY 1 and one copy
                        // issued earlier today, the claim is refused, and it is allowed again the
                        // next day.
                        if (_COUPON_SEND_list.Count(o => o.CREATE_DATE.Value.Date == DateTime.Now.Date) >= _COUPON.LIMIT_COUNT_PERDAY)
                        {
                            errMsg = "此优惠券每人每日限领" + _COUPON.LIMIT_COUNT_PERDAY + "张!";
                            return false;
                        }
                    }
                }
            }
            // An anonymous caller (null member) gets past every per-person check.
            return true;
        }

        /// <summary>
        /// 优惠券赠送发放记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="wechatAppAppId"> 小程序APPID</param>
        /// <param name="couponModel">优惠券实体</param>
        /// <param name="membershipId">会员ID</param>
        /// <param name="sendMethod">发放方式</param>
        /// <param name="sendMethodText">发放来源</param>
        /// <param name="ownerUnitId" >为了区分小程序通过权益商城发出去的卡券[取不到物业公司的情况下】</param>
        /// <param name="orderId" >保险无忧分享核销使用</param>
        /// <param name="userName" >保险无忧分享核销使用</param>
        /// <returns></returns>
        public static COUPON_SEND CouponSend(Transaction transaction, string wechatAppAppId, COUPON couponModel, int membershipId, int sendMethod,
            string sendMethodText, int? ownerUnitId = 13, int? orderId = null, string userName = "", string redeemCode = "")
        {
            // Copies the template's pricing, type and rule fields onto the issued row. Later
            // checks and listings read these copied values, such as the rule id in CouponCheck and
            // the amounts in ConponListByMemberShipId.
            var _COUPON_SEND = new COUPON_SEND(transaction);
            _COUPON_SEND.COUPON_ID = couponModel.COUPON_ID;
            _COUPON_SEND.COUPON_NAME = couponModel.COUPON_NAME;
            _COUPON_SEND.COUPON_STATE = 0; //未使用
            _COUPON_SEND.COUPON_DESC = couponModel.COUPON_DESC;
            _COUPON_SEND.COOPSHOP_DESC = couponModel.COOPSHOP_DESC;
            _COUPON_SEND.PAY_METHOD = couponModel.PAY_METHOD;
            _COUPON_SEND.COUPON_POINT = couponModel.COUPON_POINT;
            _COUPON_SEND.COUPON_TYPE = couponModel.COUPON_TYPE;
            _COUPON_SEND.WITH_AMOUNT = couponModel.WITH_AMOUNT;
            _COUPON_SEND.USED_AMOUNT = couponModel.USED_AMOUNT;
            _COUPON_SEND.COST_AMOUNT = couponModel.COST_AMOUNT;
            _COUPON_SEND.COOPSHOP_RULE_ID = couponModel.COOPSHOP_RULE_ID;
            _COUPON_SEND.MEMBERSHIP_ID = membershipId;
            _COUPON_SEND.CREATE_DATE = DateTime.Now;
            // VALID_TYPE 1000 copies the template's fixed validity window. Any other type counts
            // VALID_DAYS from today: with 30 days, the window runs from midnight today to midnight
            // 30 days later. Round-tripping through ToShortDateString drops the time of day.
            if (couponModel.VALID_TYPE == 1000)
            {
                _COUPON_SEND.VALID_START_TIME = couponModel.VALID_START_TIME;
                _COUPON_SEND.VALID_END_TIME = couponModel.VALID_END_TIME;
            }
            else
            {
                int? valDid = couponModel.VALID_DAYS.TryParseToInt();
                _COUPON_SEND.VALID_START_TIME = DateTime.Now.ToShortDateString().TryParseToDateTime();
                _COUPON_SEND.VALID_END_TIME = DateTime.Now.AddDays(valDid.Value).ToShortDateString().TryParseToDateTime();
            }
            _COUPON_SEND.SEND_METHOD = sendMethod;
            _COUPON_SEND.SEND_METHOD_TEXT = sendMethodText; //'Order_1190214010075_7_312889755455', '微信提货，【渠道】-【订单编号】_【会员ID】_【ID】
            if (orderId != null)
            {
                _COUPON_SEND.SEND_SALEBILL_ID = orderId;
            }
            // With an app id, the sign details come from Base.GetWechatAppSignInfo, and that
            // record supplies the owner unit if none was given. Without an app id, both come from
            // the template. Because ownerUnitId defaults to 13, these fallbacks only apply when a
            // caller passes null explicitly.
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                WeChatAppSign weChatAppSign = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);
                _COUPON_SEND.WECHATAPPSIGN_ID = weChatAppSign.weChatAppSignId;
                _COUPON_SEND.WECHATAPPSIGN_NAME = weChatAppSign.weChatAppSignName;
                _COUPON_SEND.WECHATAPP_APPID = weChatAppSign.weChatAppSignAppId;
                ownerUnitId = ownerUnitId == null ? weChatAppSign.ownerUnitId : ownerUnitId;
            }
            else
            {
                _COUPON_SEND.WECHATAPPSIGN_ID = couponModel.WECHATAPPSIGN_ID;
                _COUPON_SEND.WECHATAPPSIGN_NAME = couponModel.WECHATAPPSIGN_NAME;
                _COUPON_SEND.WECHATAPP_APPID = couponModel.WECHATAPP_APPID;
                ownerUnitId = ownerUnitId == null ? couponModel.OWNERUNIT_ID : ownerUnitId;
            }

            if (ownerUnitId != null)
            {
                // Stores the id and name returned by Base.GetOwnerUnitInfo, not the raw
                // ownerUnitId passed in.
                OwnerUnit ownerUnit = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt());
                _COUPON_SEND.OWNERUNIT_ID = ownerUnit.ownerUnitId;
                _COUPON_SEND.OWNERUNIT_NAME = ownerUnit.ownerName;
            }
            // CouponWriteOffRecord reads REDEEM_CODE and CREATE_STAFF_NAME back when it sends a
            // reversal to the external service.
            _COUPON_SEND.REDEEM_CODE = redeemCode;   // 卡券核销编码
            _COUPON_SEND.CREATE_STAFF_NAME = userName;
            // Inserted on the caller's transaction. The returned object holds the new row's
            // values.
            _COUPON_SEND.Insert();

            return _COUPON_SEND;
        }

        #endregion
    }
}
