/*
 * Creates, prices, pays, cancels and reads two kinds of orders: SALEBILL bills with SALEDETAIL
 * lines, and MALLORDER mall orders with MALLORDERDETAIL lines. Creation takes two steps.
 * CreateOrder or CreateMallOrder inserts a header with zeroed totals. CreateOrderDetail or
 * CreateMallOrderDetail then parses a JSON item array, inserts one line per item, sums the figures
 * onto the header and updates it. Payment goes through AddPayRecorrd and the gateway calls, then
 * OrderPay or PaySuccess record consumption, points and state, and PaySuccess also builds delivery
 * bills for mall orders through AddDeliveryBill. Every method works on the caller's Transaction
 * and none commits it; the remaining methods read lists and details back with SQL, sharing only
 * the static image base URL read from configuration.
 */
using HZQR.Common;
using AlsaRen.Common.Model;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace AlsaRen.Common
{
    /// <summary>
    /// Order 的摘要说明
    /// </summary>
    public class Order
    {
        /// <summary>
        /// 微信商户平台域名
        /// </summary>
        protected static string _CoopMerchantUrl = System.Configuration.ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();

        /// <summary>
        ///  建立订单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="membershipName"></param>
        /// <param name="membershipMobile"></param>
        /// <param name="salebillType"></param>
        /// <param name="payMethod"></param>
        /// <param name="takeType"></param>
        /// <param name="packType"></param>
        /// <param name="wechatOpenId"></param>
        /// <param name="wechatUnionId"></param>
        /// <param name="salebillDesc">备注描述【前端传过来的备注信息】</param>
        /// <returns></returns>
        public static SALEBILL CreateOrder(Transaction transaction, int membershipId, string membershipName, string membershipMobile, int salebillType, int payMethod, int takeType, int packType, string wechatOpenId = "", string wechatUnionId = "", string salebillDesc = "", int salebillState = (int)OrderEnum.OrderState.待支付, string wechatAppAppId = "", int? ownerUnitId = null, DateTime? reservationStartDate = null, DateTime? reservationEndDate = null, string provinceCode = "", int? serverpartShopId = null, string tableNumber = "")
        {
            // The header is inserted before any lines exist. CreateOrderDetail later fills in
            // counts and amounts and links each SALEDETAIL through this object's SALEBILL_ID, so
            // the object returned here is the one to pass on. ORDER_DATE is the server's local
            // time at creation.
            SALEBILL _SALEBILL = new SALEBILL(transaction);
            _SALEBILL.MEMBERSHIP_ID = membershipId;
            _SALEBILL.WECHAT_OPENID = wechatOpenId;
            _SALEBILL.WECHAT_UNIONID = wechatUnionId;
            _SALEBILL.ORDER_PERSON = membershipName;
            _SALEBILL.ORDER_PERSONTEL = membershipMobile;
            _SALEBILL.ORDER_DATE = DateTime.Now;
            _SALEBILL.SALEBILL_TYPE = salebillType;
            _SALEBILL.PAY_METHOD = payMethod;
            _SALEBILL.SALEBILL_STATE = salebillState;
            _SALEBILL.SALEBILL_DESC = salebillDesc;
            _SALEBILL.RESERVATION_DATE = reservationStartDate;
            _SALEBILL.RESERVATION_ENDDATE = reservationEndDate;
            _SALEBILL.TAKE_TYPE = takeType;
            _SALEBILL.PACK_TYPE = packType;
            // Every total starts at zero because CreateOrderDetail adds each line's figures onto
            // these fields rather than setting them; a bill that never gets lines keeps these
            // zeros.
            _SALEBILL.PAY_AMOUNT = 0;
            _SALEBILL.ORDER_AMOUNT = 0;
            _SALEBILL.RECORD_COUNT = 0;
            _SALEBILL.TOTAL_COUNT = 0;
            _SALEBILL.COST_AMOUNT = 0;
            _SALEBILL.CONSUME_SCORE = 0;
            _SALEBILL.TABLE_NUMBER = tableNumber;

            //门店的基础数据  
            if (!string.IsNullOrEmpty(provinceCode) && serverpartShopId != null)
            {
                // Shop fields are filled only when both a province code and a shop ID were given,
                // otherwise they stay unset. PROVINCE_CODE is taken from the lookup result, not
                // from the provinceCode argument, so the stored code is whatever the shop record
                // holds.
                var info = Serverpart.GetServerpartShopInfoById(transaction, provinceCode, serverpartShopId.TryParseToInt());
                _SALEBILL.SERVERPARTSHOP_ID = info.ServerpartShopId;
                _SALEBILL.SHOPCODE = info.ServerpartShopCode;
                _SALEBILL.SHOPNAME = info.ServerpartShopName;
                _SALEBILL.SERVERPART_ID = info.ServerpartId;
                _SALEBILL.SERVERPART_CODE = info.ServerpartCode;
                _SALEBILL.SERVERPART_NAME = info.ServerpartName;
                _SALEBILL.PROVINCE_CODE = info.ProvinceCode;
            }

            //基础信息
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                // Looks up the mini-program registration by app ID and copies its ID, name and app
                // ID. An owner unit passed by the caller wins, and only a null ownerUnitId falls
                // back to the app's own owner unit. For example, null with an app owned by unit 12
                // gives 12, while an explicit 5 stays 5.
                var wechatAppSignInfo = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);

                _SALEBILL.WECHATAPPSIGN_ID = wechatAppSignInfo.weChatAppSignId;
                _SALEBILL.WECHATAPPSIGN_NAME = wechatAppSignInfo.weChatAppSignName;
                _SALEBILL.WECHATAPP_APPID = wechatAppSignInfo.weChatAppSignAppId;
                ownerUnitId = ownerUnitId == null ? wechatAppSignInfo.ownerUnitId : ownerUnitId;
            }
            // Runs after the app block so that the fallback owner unit chosen there is used; when
            // neither source supplies one, the bill's owner unit fields stay unset.
            if (ownerUnitId != null)
            {
                var ownerUnitInfo = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt());

                _SALEBILL.OWNERUNIT_ID = ownerUnitId;
                _SALEBILL.OWNERUNIT_NAME = ownerUnitInfo.ownerName;
            }

            // The insert happens inside the caller's transaction, so the bill disappears again if
            // the caller rolls back after a failed CreateOrderDetail.
            _SALEBILL.Insert();
            return _SALEBILL;
        }

        /// <summary>
        /// 创建订单明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="commodityId"></param>
        /// <param name="orderCount"></param>
        /// <param name="_SALEBILL"></param>
        public static Result CreateOrderDetail(Transaction transaction, SALEBILL _SALEBILL, string jsonCommodity, int membershiptype, int? ownerUnitId = null, int? serverpartShopId = null)
        {
            // Returns a Result instead of throwing for bad items. The first bad item stops the
            // loop: lines inserted for earlier items stay in the transaction and the header totals
            // are not written, leaving the caller to decide whether to roll back.
            Result result = new Result();

            // One SALEDETAIL instance is reused for every line; ResetProperty at the top of each
            // pass clears the previous line's values so nothing carries into the next insert.
            SALEDETAIL _SALEDETAIL = new SALEDETAIL(transaction);

            // jsonCommodity must be a JSON array of objects carrying commodityId and orderCount,
            // and JArray.Parse throws on text that is not a JSON array. An empty array inserts no
            // lines but still updates the header and reports success.
            JArray itemList = JArray.Parse(jsonCommodity);

            foreach (var item in itemList)
            {
                int commodityId = item["commodityId"].TryParseToInt();
                //商品类型：订单类型（外卖，点餐）
                int sallBillType = _SALEBILL.SALEBILL_TYPE.TryParseToInt();

                // The bill's type and stored province code decide which scope GetCommodityInfo
                // searches in, so a commodity is found only if it belongs to the bill's shop or
                // owner unit.
                int provinceCode = _SALEBILL.PROVINCE_CODE.TryParseToInt();

                // ownerUnitId and serverpartShopId come from the caller's arguments, not from the
                // bill, so they must describe the same shop or owner unit the bill was created
                // for.
                COMMODITY commodityInfo = GetCommodityInfo(transaction, commodityId, sallBillType, ownerUnitId, serverpartShopId, provinceCode);
                // A commodity outside the searched scope counts as missing and ends the method
                // with CommodityNot.
                if (commodityInfo == null)
                {
                    result.Result_Code = (int)OrderEnum.OrderResult.CommodityNot;
                    result.Result_Desc = "商品不存在!";
                    return result;
                }
                _SALEDETAIL.ResetProperty();
                _SALEDETAIL.ORDER_COUNT = item["orderCount"].TryParseToInt();
                // A zero, negative or unreadable count is rejected with the same CommodityNot code
                // as a missing commodity; callers tell the two cases apart only by Result_Desc.
                if (_SALEDETAIL.ORDER_COUNT == null || _SALEDETAIL.ORDER_COUNT <= 0)
                {
                    result.Result_Code = (int)OrderEnum.OrderResult.CommodityNot;
                    result.Result_Desc = "商品数量不正确!";
                    return result;
                }
                // The line is tied to the header by SALEBILL_ID and inherits its province code.
                // Product ID, code, name, barcode, spec and unit are copied from the commodity, so
                // the line keeps them even if the commodity later changes.
                _SALEDETAIL.SALEBILL_ID = _SALEBILL.SALEBILL_ID;

                _SALEDETAIL.PROVINCE_CODE = _SALEBILL.PROVINCE_CODE;
                _SALEDETAIL.COMMODITY_ID = commodityInfo.COMMODITY_ID;
                _SALEDETAIL.COMMODITY_CODE = commodityInfo.COMMODITY_CODE;
                _SALEDETAIL.COMMODITY_NAME = commodityInfo.COMMODITY_NAME;
                _SALEDETAIL.COMMODITY_BARCODE = commodityInfo.COMMODITY_BARCODE;
                _SALEDETAIL.COMMODITY_RULE = commodityInfo.COMMODITY_RULE;
                _SALEDETAIL.COMMODITY_UNIT = commodityInfo.COMMODITY_UNIT;

                //会员才享受会员优惠
                if (membershiptype == ((int)MemberEnum.MemberType.会员))
                {
                    _SALEDETAIL.AVERAGE_PRICE = commodityInfo.COMMODITY_MEMBERPRICE;
                }
                else
                {
                    _SALEDETAIL.AVERAGE_PRICE = commodityInfo.COMMODITY_RETAILPRICE;
                }

                // The line amount is unit price times quantity, e.g. 12.5 × 3 = 37.5; no coupon or
                // discount is applied at this stage.
                _SALEDETAIL.ORDER_AMOUNT = _SALEDETAIL.AVERAGE_PRICE * _SALEDETAIL.ORDER_COUNT;

                //CONSUME_POINT：积分商品按数量计算消费积分
                if (commodityInfo.COMMODITY_POINT > 0 && commodityInfo.PAY_METHOD == (int)OrderEnum.PayMethod.微信支付)
                {
                    _SALEDETAIL.CONSUME_POINT = commodityInfo.COMMODITY_POINT * _SALEDETAIL.ORDER_COUNT;
                }

                // Cost uses the purchase price, e.g. 8 × 3 = 24, and feeds the header's
                // COST_AMOUNT.
                _SALEDETAIL.COST_AMOUNT = commodityInfo.COMMODITY_PURCHASEPRICE * _SALEDETAIL.ORDER_COUNT;
                _SALEDETAIL.MERCHANTS_ID = commodityInfo.MERCHANTS_ID;
                _SALEDETAIL.MERCHANTS_NAME = commodityInfo.MERCHANTS_NAME;

                // The insert comes before the header sums, so only lines that were inserted
                // contribute to them.
                _SALEDETAIL.Insert();

                // The header sums are kept in memory and written once after the loop. Two lines of
                // 2 × 10 and 1 × 5 give RECORD_COUNT 2, TOTAL_COUNT 3, ORDER_AMOUNT 25 and
                // PAY_AMOUNT 25, since PAY_AMOUNT grows in step with ORDER_AMOUNT here.
                _SALEBILL.RECORD_COUNT = _SALEBILL.RECORD_COUNT + 1;
                _SALEBILL.TOTAL_COUNT = _SALEBILL.TOTAL_COUNT + _SALEDETAIL.ORDER_COUNT.TryParseToDouble();
                _SALEBILL.ORDER_AMOUNT = _SALEBILL.ORDER_AMOUNT + _SALEDETAIL.ORDER_AMOUNT.TryParseToDouble();
                _SALEBILL.PAY_AMOUNT = _SALEBILL.PAY_AMOUNT + _SALEDETAIL.ORDER_AMOUNT.TryParseToDouble();
                _SALEBILL.COST_AMOUNT = _SALEBILL.COST_AMOUNT + _SALEDETAIL.COST_AMOUNT.TryParseToDouble();
                _SALEBILL.CONSUME_SCORE = _SALEBILL.CONSUME_SCORE + _SALEDETAIL.CONSUME_POINT.TryParseToDouble();
            }

            // This single Update persists the accumulated counts, amounts, cost and consume score;
            // an early return above skips it.
            _SALEBILL.Update();

            result.Result_Code = (int)OrderEnum.OrderResult.OrderCommodityAddSuccess;
            result.Result_Desc = "订单明细添加成功！";
            return result;
        }

        /// <summary>
        /// 获取商品信息
        /// </summary>
        /// <param name="commodityId"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static COMMODITY GetCommodityInfo(Transaction transaction, int commodityId, int sallBillType, int? ownerUnitId = null, int? serverpartShopId = null, int? provinceCode = null)
        {
            // Loads the commodity by ID within a scope. Sale bills of type 6000 must match both
            // province code and shop ID, and all other types must match the owner unit. The same
            // COMMODITY object that ran Search is returned with its loaded fields, or null when
            // nothing matched.
            var _COMMODITY = new COMMODITY(transaction);
            _COMMODITY.AddSearchParameter(COMMODITY.FieldName.COMMODITY_ID, commodityId);
            //商品门店标识
            if (sallBillType == 6000)
            {
                _COMMODITY.AddSearchParameter(COMMODITY.FieldName.PROVINCE_CODE, provinceCode);
                _COMMODITY.AddSearchParameter(COMMODITY.FieldName.SERVERPARTSHOP_ID, serverpartShopId);
            }
            else
            {
                _COMMODITY.AddSearchParameter(COMMODITY.FieldName.OWNERUNIT_ID, ownerUnitId);
            }
            if (!_COMMODITY.Search())
            {
                return null;
            }
            return _COMMODITY;
        }

        /// <summary>
        ///  建立商城订单
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="membershipId"></param>
        /// <param name="membershipName"></param>
        /// <param name="wechatOpenId"></param>
        /// <param name="wechatUnionId"></param>
        /// <param name="orderDesc"></param>
        /// <returns></returns>
        public static MALLORDER CreateMallOrder(Transaction transaction, int? membershipId, string membershipName, string wechatOpenId, string wechatUnionId, string orderDesc, string wechatAppAppId, int? ownerUnitId, string recommendId, int payMethod)
        {
            // Mirrors CreateOrder for mall orders. The header starts in OrderState.待支付 with zero
            // totals that CreateMallOrderDetail fills in, and ORDER_DATE is the local time of
            // creation.
            MALLORDER _MALLORDER = new MALLORDER(transaction);
            _MALLORDER.PAY_METHOD = payMethod;
            _MALLORDER.MEMBERSHIP_ID = membershipId;
            _MALLORDER.ORDER_PERSON = membershipName;
            _MALLORDER.WECHAT_OPENID = wechatOpenId;
            _MALLORDER.WECHAT_UNIONID = wechatUnionId;
            _MALLORDER.ORDER_DESC = orderDesc;
            _MALLORDER.ORDER_DATE = DateTime.Now;
            _MALLORDER.ORDER_STATE = (int)OrderEnum.OrderState.待支付;
            _MALLORDER.TOTAL_COUNT = 0;
            _MALLORDER.ORDER_AMOUNT = 0;
            _MALLORDER.PAY_AMOUNT = 0;
            _MALLORDER.CONSUME_SCORE = 0;

            // A blank or whitespace recommendId leaves the recommender unset. Otherwise the parsed
            // ID is stored even if no member has it, and the name is filled only when the
            // MEMBERSHIP search succeeds. CreateMallOrderDetail copies both onto every line.
            if (!string.IsNullOrWhiteSpace(recommendId))
            {
                _MALLORDER.RECOMMEND_ID = recommendId.TryParseToInt();
                //根据推荐人会员ID获取推荐人姓名
                MEMBERSHIP recommendInfo = new MEMBERSHIP(transaction);
                recommendInfo.AddSearchParameter(MEMBERSHIP.FieldName.MEMBERSHIP_ID, _MALLORDER.RECOMMEND_ID);
                if (recommendInfo.Search())
                {
                    _MALLORDER.RECOMMEND_NAME = recommendInfo.MEMBERSHIP_NAME;
                }
            }

            // Follows the same owner-unit rule as CreateOrder: a null ownerUnitId takes the app's
            // owner unit, an explicit one is kept, and the name lookup below uses the result.
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                var wechatAppSignInfo = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);

                _MALLORDER.WECHATAPPSIGN_ID = wechatAppSignInfo.weChatAppSignId;
                _MALLORDER.WECHATAPPSIGN_NAME = wechatAppSignInfo.weChatAppSignName;
                _MALLORDER.WECHATAPP_APPID = wechatAppSignInfo.weChatAppSignAppId;
                ownerUnitId = ownerUnitId == null ? wechatAppSignInfo.ownerUnitId : ownerUnitId;
            }
            if (ownerUnitId != null)
            {
                var ownerUnitInfo = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt());

                _MALLORDER.OWNERUNIT_ID = ownerUnitId;
                _MALLORDER.OWNERUNIT_NAME = ownerUnitInfo.ownerName;
            }

            // Inserted in the caller's transaction. MALLORDER_ID from this object links the detail
            // lines, delivery bills and sale address.
            _MALLORDER.Insert();
            return _MALLORDER;
        }

        /// <summary>
        ///  创建商城订单明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="_MALLORDER"></param>
        /// <param name="ownerUnitId"></param>
        /// <param name="jsonGoods"></param>
        /// <returns></returns>
        public static Result CreateMallOrderDetail(Transaction transaction, MALLORDER _MALLORDER, int? ownerUnitId, string jsonGoods, int? payMothed = (int)OrderEnum.PayMethod.微信支付)
        {
            // Stops at the first invalid item with a Result code. Earlier lines stay inserted and
            // their stock decrements stay applied in the transaction, and the header update is
            // skipped.
            Result result = new Result();

            MALLORDERDETAIL _MALLORDERDETAIL = new MALLORDERDETAIL(transaction);

            // jsonGoods has the same shape as the sale bill items, an array of objects with
            // commodityId and orderCount, where commodityId here holds a MALLGOODS ID.
            JArray itemList = JArray.Parse(jsonGoods);

            foreach (var item in itemList)
            {
                int goodsId = item["commodityId"].TryParseToInt();

                // ownerUnitId is passed along, but GetGoodsInfo looks the goods up by ID alone, so
                // goods from any owner unit are accepted.
                MALLGOODS goodsInfo = GetGoodsInfo(transaction, goodsId, ownerUnitId);

                #region 校验
                if (goodsInfo == null)
                {
                    result.Result_Code = (int)OrderEnum.OrderResult.CommodityNot;
                    result.Result_Desc = "商品不存在";
                    return result;

                }

                // Owner unit fields come from the header, not from the goods. Supplier, code,
                // name, unit and spec come from the goods, which lets AddDeliveryBill later group
                // lines by owner unit and supplier.
                _MALLORDERDETAIL.ResetProperty();
                _MALLORDERDETAIL.MALLORDER_ID = _MALLORDER.MALLORDER_ID;
                _MALLORDERDETAIL.OWNERUNIT_ID = _MALLORDER.OWNERUNIT_ID;
                _MALLORDERDETAIL.OWNERUNIT_NAME = _MALLORDER.OWNERUNIT_NAME;
                _MALLORDERDETAIL.SUPPLIER_ID = goodsInfo.SUPPLIER_ID;
                _MALLORDERDETAIL.SUPPLIER_NAME = goodsInfo.SUPPLIER_NAME;
                _MALLORDERDETAIL.GOODS_ID = goodsInfo.MALLGOODS_ID;
                _MALLORDERDETAIL.GOODS_CODE = goodsInfo.MALLGOODS_CODE;
                _MALLORDERDETAIL.GOODS_NAME = goodsInfo.MALLGOODS_NAME;
                _MALLORDERDETAIL.GOODS_UNIT = goodsInfo.MALLGOODS_UNIT;
                _MALLORDERDETAIL.GOODS_RULE = goodsInfo.MALLGOODS_RULE;
                // Mall quantities are read as doubles, unlike sale bill lines, which read them as
                // ints.
                _MALLORDERDETAIL.ORDER_COUNT = item["orderCount"].TryParseToDouble();

                //校验数量
                if (_MALLORDERDETAIL.ORDER_COUNT == null || _MALLORDERDETAIL.ORDER_COUNT <= 0)
                {
                    result.Result_Code = (int)OrderEnum.OrderResult.CommodityNot;
                    result.Result_Desc = "商品数量不正确";
                    return result;
                }

                //检查库存
                if (goodsInfo.MALLGOODS_STOCK.TryParseToDouble() < _MALLORDERDETAIL.ORDER_COUNT)
                {
                    result.Result_Code = (int)OrderEnum.OrderResult.AddMallOrderToShoppingCart_StockIsNotEnough;
                    result.Result_Desc = "库存不足！";
                    return result;
                }

                //支持积分兑换校验
                if (payMothed == (int)OrderEnum.PayMethod.积分兑换)
                {
                    if (goodsInfo.PAY_METHOD != (int)OrderEnum.PayMethod.微信支付 && goodsInfo.PAY_METHOD != (int)OrderEnum.PayMethod.积分兑换)
                    {
                        result.Result_Code = (int)OrderEnum.OrderResult.AddMallOrderToShoppingCart_GoodsIsNotSupportPointExchange;
                        result.Result_Desc = "商品不支持积分兑换！";
                        return result;
                    }
                    // When the goods carry a positive point price, the line stores the unit points
                    // and points × quantity, e.g. 100 × 2 = 200 PAY_SCORE. Goods with zero points
                    // pass the check but add no points. No price or cash amount is set on a
                    // redeemed line.
                    if (goodsInfo.MALLGOODS_POINT > 0 && (goodsInfo.PAY_METHOD == (int)OrderEnum.PayMethod.微信支付 || goodsInfo.PAY_METHOD == (int)OrderEnum.PayMethod.积分兑换))
                    {
                        _MALLORDERDETAIL.GOODS_SCORE = goodsInfo.MALLGOODS_POINT;
                        _MALLORDERDETAIL.PAY_SCORE = goodsInfo.MALLGOODS_POINT * _MALLORDERDETAIL.ORDER_COUNT; //积分兑换

                    }
                    // The header's PAY_AMOUNT is forced to 0 on every redeemed item, so a points
                    // order owes no cash.
                    _MALLORDER.PAY_AMOUNT = 0;//积分兑换
                }
                else
                {
                    // Cash lines pay retail price times quantity, e.g. 39.9 × 2 = 79.8. PAY_AMOUNT
                    // equals ORDER_AMOUNT because no discount applies here, and the header's
                    // PAY_AMOUNT grows by each line.
                    _MALLORDERDETAIL.GOODS_PRICE = goodsInfo.MALLGOODS_RETAILPRICE;
                    _MALLORDERDETAIL.ORDER_AMOUNT = goodsInfo.MALLGOODS_RETAILPRICE * _MALLORDERDETAIL.ORDER_COUNT;
                    _MALLORDERDETAIL.PAY_AMOUNT = _MALLORDERDETAIL.ORDER_AMOUNT;

                    _MALLORDER.PAY_AMOUNT = _MALLORDER.PAY_AMOUNT + _MALLORDERDETAIL.PAY_AMOUNT.TryParseToDouble();
                }
                #endregion

                // Cost is computed in both branches from the purchase price, e.g. 25 × 2 = 50. The
                // recommender copied from the header lets each line carry the referral.
                _MALLORDERDETAIL.GOODS_COST = goodsInfo.MALLGOODS_PURCHASEPRICE;
                _MALLORDERDETAIL.COST_AMOUNT = goodsInfo.MALLGOODS_PURCHASEPRICE * _MALLORDERDETAIL.ORDER_COUNT;
                _MALLORDERDETAIL.RECOMMEND_ID = _MALLORDER.RECOMMEND_ID;
                _MALLORDERDETAIL.RECOMMEND_NAME = _MALLORDER.RECOMMEND_NAME;

                // Insert first, then lower stock, so each inserted line has taken its quantity out
                // of stock.
                _MALLORDERDETAIL.Insert();

                //更新库存、销量
                goodsInfo.MALLGOODS_STOCK = goodsInfo.MALLGOODS_STOCK.TryParseToInt() - _MALLORDERDETAIL.ORDER_COUNT.TryParseToInt();
                // Stock is lowered when the order is created, not when it is paid. The quantity is
                // converted with TryParseToInt before subtracting, e.g. 10 − 2 = 8, and
                // CancelOrder adds it back. The sales count rises only later, in AddDeliveryBill.
                goodsInfo.Update();

                // TOTAL_COUNT sums quantities, ORDER_AMOUNT sums line amounts and CONSUME_SCORE
                // sums PAY_SCORE. A redeemed order of 2 items at 100 points therefore ends with
                // TOTAL_COUNT 2, PAY_AMOUNT 0 and CONSUME_SCORE 200.
                _MALLORDER.TOTAL_COUNT = _MALLORDER.TOTAL_COUNT + _MALLORDERDETAIL.ORDER_COUNT.TryParseToDouble();
                _MALLORDER.ORDER_AMOUNT = _MALLORDER.ORDER_AMOUNT + _MALLORDERDETAIL.ORDER_AMOUNT.TryParseToDouble();
                _MALLORDER.CONSUME_SCORE = _MALLORDER.CONSUME_SCORE + _MALLORDERDETAIL.PAY_SCORE.TryParseToDouble();
            }

            // One Update writes all accumulated totals; an early return above skips it.
            _MALLORDER.Update();

            result.Result_Code = (int)OrderEnum.OrderResult.OrderCommodityAddSuccess;
            result.Result_Desc = "订单明细添加成功！";
            return result;

        }

        /// <summary>
        /// Copies one of the member's saved addresses onto the order, keyed by SALEBILL_ID even for
        /// mall orders; AddDeliveryBill and GetMallOrderInfo find it through that same column. If
        /// the address ID matches nothing, a row is still inserted holding only the order link,
        /// validity flag and date.
        /// </summary>
        public static void AddSaleAddress(Transaction transaction, int? mallOrderId, int? addrrressId)
        {
            SALEADDRESS entity = new SALEADDRESS(transaction);
            entity.SALEBILL_ID = mallOrderId;
            entity.ISVALID = (int)MobileEnum.ISVALID.可用;
            entity.CREATE_DATE = DateTime.Now;

            MEMBERADDRESS _MEMBERADDRESS = new MEMBERADDRESS(transaction);
            _MEMBERADDRESS.AddSearchParameter(MEMBERADDRESS.FieldName.MEMBERADDRESS_ID, addrrressId);
            if (_MEMBERADDRESS.Search())
            {
                entity.USER_NAME = _MEMBERADDRESS.USER_NAME;
                entity.USER_SEX = _MEMBERADDRESS.USER_SEX;
                entity.MOBILEPHONE = _MEMBERADDRESS.MOBILEPHONE;
                entity.ADDRESS = _MEMBERADDRESS.ADDRESS;
                entity.DOORPLATE = _MEMBERADDRESS.DOORPLATE;
            }
            entity.Insert();
        }

        /// <summary>
        /// 获取商品信息
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static MALLGOODS GetGoodsInfo(Transaction transaction, int goodsId, int? ownerUnitId)
        {
            // Loads goods by primary key only, and ownerUnitId plays no part. Returns the loaded
            // entity, which callers modify and Update, or null when no row exists.
            MALLGOODS goodsInfo = new MALLGOODS(transaction);
            goodsInfo.MALLGOODS_ID = goodsId;
            if (goodsInfo.Select())
            {
                return goodsInfo;
            }
            return null;
        }

        /// <summary>
        /// 添加消费记录
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="_MALLORDER"></param>
        /// <returns></returns>
        public static CONSUMPTIONRECORD AddConsumptionRecord(Transaction transaction, MALLORDER _MALLORDER)
        {
            // Records a mall purchase against the member. Both CONSUME_AMOUNT and PAY_AMOUNT take
            // the order's ORDER_AMOUNT, CONSUME_SCORE takes the points spent, COUPON_AMOUNT is 0
            // and the description is fixed.
            try
            {
                CONSUMPTIONRECORD _CONSUMPTIONRECORD = new CONSUMPTIONRECORD(transaction);

                //基础信息
                _CONSUMPTIONRECORD.MEMBERSHIP_ID = _MALLORDER.MEMBERSHIP_ID;
                _CONSUMPTIONRECORD.MEMBERSHIP_CARD = null;
                _CONSUMPTIONRECORD.CONSUMPTIONRECORD_TYPE = (int)MemberEnum.ConsumptionType.商城消费;
                _CONSUMPTIONRECORD.CONSUMPTIONRECORD_DATE = DateTime.Now;
                _CONSUMPTIONRECORD.TICKET_CODE = _MALLORDER.MALLORDER_CODE;
                _CONSUMPTIONRECORD.CONSUME_AMOUNT = _MALLORDER.ORDER_AMOUNT;
                _CONSUMPTIONRECORD.CONSUME_SCORE = _MALLORDER.CONSUME_SCORE;
                _CONSUMPTIONRECORD.CURRENT_SCORE = null;
                _CONSUMPTIONRECORD.COUPON_AMOUNT = 0;
                _CONSUMPTIONRECORD.PAY_AMOUNT = _MALLORDER.ORDER_AMOUNT;

                _CONSUMPTIONRECORD.CONSUMPTIONRECORD_DESC = "商城消费";
                _CONSUMPTIONRECORD.Insert();

                return _CONSUMPTIONRECORD;
            }
            catch (Exception ex)
            {
                // Rollback undoes all work done on the shared transaction, including the caller's
                // earlier inserts, not only this record; the exception is then logged and thrown
                // again to the caller.
                transaction.Rollback();
                ErrorLogHelper.Write(ex, "方法【AddConsumptionRecord】错误:");
                throw ex;
            }
        }

        /// <summary>
        ///  记录会员积分
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="_CONSUMPTIONRECORD"></param>
        /// <param name="_MEMBERSHIP"></param>
        public static void RecordMembershipPoint(Transaction transaction, CONSUMPTIONRECORD _CONSUMPTIONRECORD, MEMBERSHIP _MEMBERSHIP, string wechatAppAppId, int? pointSource)
        {
            //记录积分消费积分   
            if (_CONSUMPTIONRECORD.CONSUME_SCORE != null && _CONSUMPTIONRECORD.CONSUME_SCORE != 0)
            {
                // A nonzero CONSUME_SCORE produces a points-spent record. Its balance is the
                // member's MEMBERSHIP_POINT, counting null as 0, minus the spent points, e.g. 500
                // − 200 = 300. This method writes only POINTRECORD rows and never changes the
                // MEMBERSHIP itself.
                POINTRECORD POINTRECORD = new POINTRECORD(transaction);
                POINTRECORD.MEMBERSHIP_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                POINTRECORD.CONSUMPTIONRECORD_ID = _CONSUMPTIONRECORD.CONSUMPTIONRECORD_ID;
                POINTRECORD.PROVINCE_CODE = _CONSUMPTIONRECORD.PROVINCE_CODE;

                POINTRECORD.SERVERPART_ID = _CONSUMPTIONRECORD.SERVERPART_ID;
                POINTRECORD.SERVERPART_CODE = _CONSUMPTIONRECORD.SERVERPART_CODE;
                POINTRECORD.SERVERPART_NAME = _CONSUMPTIONRECORD.SERVERPART_NAME;

                POINTRECORD.SERVERPARTSHOP_ID = _CONSUMPTIONRECORD.SERVERPARTSHOP_ID;
                POINTRECORD.SHOPCODE = _CONSUMPTIONRECORD.SHOPCODE;
                POINTRECORD.SHOPNAME = _CONSUMPTIONRECORD.SHOPNAME;

                POINTRECORD.POINT_TYPE = (int)MemberEnum.MemberPointType.积分兑换; //消费积分
                POINTRECORD.POINT_SOURCE = pointSource;
                POINTRECORD.CURRENT_POINT = _CONSUMPTIONRECORD.CONSUME_SCORE;
                POINTRECORD.MEMBERSHIP_POINT = (_MEMBERSHIP.MEMBERSHIP_POINT == null ? 0 : _MEMBERSHIP.MEMBERSHIP_POINT) - _CONSUMPTIONRECORD.CONSUME_SCORE;
                POINTRECORD.CREATE_DATE = DateTime.Now;
                POINTRECORD.OPERATE_DATE = DateTime.Now;
                POINTRECORD.POINTRECORD_DESC = _CONSUMPTIONRECORD.CONSUMPTIONRECORD_DESC;

                // The app registration is looked up by app ID to tag the record with its owner
                // unit; an empty app ID or no match leaves those fields unset.
                if (!string.IsNullOrEmpty(wechatAppAppId))
                {
                    WECHATAPPSIGN _WECHATAPPSIGN = new WECHATAPPSIGN(transaction);
                    _WECHATAPPSIGN.AddSearchParameter(WECHATAPPSIGN.FieldName.WECHATAPP_APPID, wechatAppAppId);
                    if (_WECHATAPPSIGN.Search())
                    {
                        POINTRECORD.WECHATAPPSIGN_ID = _WECHATAPPSIGN.WECHATAPPSIGN_ID;
                        POINTRECORD.WECHATAPPSIGN_NAME = _WECHATAPPSIGN.WECHATAPPSIGN_NAME;
                        POINTRECORD.WECHATAPP_APPID = _WECHATAPPSIGN.WECHATAPP_APPID;
                        POINTRECORD.OWNERUNIT_ID = _WECHATAPPSIGN.OWNERUNIT_ID;
                        POINTRECORD.OWNERUNIT_NAME = _WECHATAPPSIGN.OWNERUNIT_NAME;
                    }
                }

                POINTRECORD.Insert();
            }

            //记录积分挣取积分
            if (_CONSUMPTIONRECORD.CURRENT_SCORE != null && _CONSUMPTIONRECORD.CURRENT_SCORE != 0)
            {
                // A nonzero CURRENT_SCORE produces a points-earned record whose balance is the
                // starting MEMBERSHIP_POINT plus the earned points, e.g. 500 + 30 = 530. Both
                // records read the balance from the MEMBERSHIP object passed in.
                POINTRECORD POINTRECORD = new POINTRECORD(transaction);
                POINTRECORD.MEMBERSHIP_ID = _MEMBERSHIP.MEMBERSHIP_ID;
                POINTRECORD.CONSUMPTIONRECORD_ID = _CONSUMPTIONRECORD.CONSUMPTIONRECORD_ID;
                POINTRECORD.PROVINCE_CODE = _CONSUMPTIONRECORD.PROVINCE_CODE;

                POINTRECORD.SERVERPART_ID = _CONSUMPTIONRECORD.SERVERPART_ID;
                POINTRECORD.SERVERPART_CODE = _CONSUMPTIONRECORD.SERVERPART_CODE;
                POINTRECORD.SERVERPART_NAME = _CONSUMPTIONRECORD.SERVERPART_NAME;

                POINTRECORD.SERVERPARTSHOP_ID = _CONSUMPTIONRECORD.SERVERPARTSHOP_ID;
                POINTRECORD.SHOPCODE = _CONSUMPTIONRECORD.SHOPCODE;
                POINTRECORD.SHOPNAME = _CONSUMPTIONRECORD.SHOPNAME;

                POINTRECORD.POINT_TYPE = (int)MemberEnum.MemberPointType.消费赠送; //消费赠送
                POINTRECORD.POINT_SOURCE = pointSource;
                POINTRECORD.CURRENT_POINT = _CONSUMPTIONRECORD.CURRENT_SCORE;
                POINTRECORD.MEMBERSHIP_POINT = (_MEMBERSHIP.MEMBERSHIP_POINT == null ? 0 : _MEMBERSHIP.MEMBERSHIP_POINT) + _CONSUMPTIONRECORD.CURRENT_SCORE;
                POINTRECORD.CREATE_DATE = DateTime.Now;
                POINTRECORD.OPERATE_DATE = DateTime.Now;
                POINTRECORD.POINTRECORD_DESC = _CONSUMPTIONRECORD.CONSUMPTIONRECORD_DESC;

                if (!string.IsNullOrEmpty(wechatAppAppId))
                {
                    WECHATAPPSIGN _WECHATAPPSIGN = new WECHATAPPSIGN(transaction);
                    _WECHATAPPSIGN.AddSearchParameter(WECHATAPPSIGN.FieldName.WECHATAPP_APPID, wechatAppAppId);
                    if (_WECHATAPPSIGN.Search())
                    {
                        POINTRECORD.WECHATAPPSIGN_ID = _WECHATAPPSIGN.WECHATAPPSIGN_ID;
                        POINTRECORD.WECHATAPPSIGN_NAME = _WECHATAPPSIGN.WECHATAPPSIGN_NAME;
                        POINTRECORD.WECHATAPP_APPID = _WECHATAPPSIGN.WECHATAPP_APPID;
                        POINTRECORD.OWNERUNIT_ID = _WECHATAPPSIGN.OWNERUNIT_ID;
                        POINTRECORD.OWNERUNIT_NAME = _WECHATAPPSIGN.OWNERUNIT_NAME;
                    }
                }

                POINTRECORD.Insert();
            }
        }


        /// <summary>
        /// Creates or updates the payment record for an order code, using PAYRECORD_DESC as an
        /// attempt counter. A found record has its channel, amounts and pay date overwritten and
        /// the counter raised by one, e.g. "2" becomes "3" and null becomes "1"; a missing one is
        /// inserted with "1". int.Parse throws FormatException on non-numeric text. PAY_STATE is
        /// "0" until PaySuccess sets "1". serverpartCode and serverpartShopCode are not used.
        /// </summary>
        public static PAYRECORD AddPayRecorrd(Transaction transaction, string channelType, string orderCode, DateTime orderDate, double orderAmount, double couponAmount, double payAmount, string serverpartCode = "", string serverpartShopCode = "")
        {
            PAYRECORD _PAYRECORD = new PAYRECORD(transaction);
            _PAYRECORD.AddSearchParameter(PAYRECORD.FieldName.SALEBILL_CODE, orderCode);

            if (_PAYRECORD.Search())
            {
                _PAYRECORD.CHANNEL_TYPE = channelType;
                _PAYRECORD.ORDER_AMOUNT = orderAmount;
                _PAYRECORD.OFFPRICE = couponAmount;
                _PAYRECORD.PAY_DATE = DateTime.Now;
                _PAYRECORD.FACTAMOUNT = payAmount;
                _PAYRECORD.PAY_STATE = "0";
                _PAYRECORD.PAYRECORD_DESC = _PAYRECORD.PAYRECORD_DESC == null ? "1" : (int.Parse(_PAYRECORD.PAYRECORD_DESC) + 1).ToString();
                _PAYRECORD.Update();
            }
            else
            {
                // ResetProperty clears the failed search so the insert starts from a blank record.
                // SALEBILL_CODE and ORDER_DATE are set only here; the update branch leaves them
                // untouched.
                _PAYRECORD.ResetProperty();
                _PAYRECORD.CHANNEL_TYPE = channelType;
                _PAYRECORD.SALEBILL_CODE = orderCode;
                _PAYRECORD.ORDER_DATE = orderDate;
                _PAYRECORD.ORDER_AMOUNT = orderAmount;
                _PAYRECORD.OFFPRICE = couponAmount;
                _PAYRECORD.PAY_DATE = DateTime.Now;
                _PAYRECORD.FACTAMOUNT = payAmount;
                _PAYRECORD.PAY_STATE = "0";
                _PAYRECORD.PAYRECORD_DESC = "1";
                _PAYRECORD.Insert();
            }
            return _PAYRECORD;
        }

        /// <summary>
        /// Splits a paid mall order into delivery bills: one DELIVERYBILL per distinct owner unit
        /// and supplier among its lines, each carrying the order's receiver address, plus one
        /// DELIVERYBILLDETAIL per line. It also adds each line's quantity to the goods' sales
        /// count. PaySuccess calls it after marking a mall order paid.
        /// </summary>
        public static void AddDeliveryBill(Transaction transaction, MALLORDER _MALLORDER)
        {
            // Receiver fields stay null when the order has no SALEADDRESS row, and every bill then
            // carries no address.
            string reciverName = null;
            short? reciverSex = null;
            string reciverTel = null;
            string reciverAddress = null;
            string reciverDoorplate = null;
            // One timestamp is taken up front so every bill from this call carries the same
            // ORDER_DATE.
            DateTime orderTime = DateTime.Now;


            int? mallOrderId = _MALLORDER.MALLORDER_ID;
            string mallOrderCode = _MALLORDER.MALLORDER_CODE;

            //获取商城订单明细
            MALLORDERDETAIL _MALLORDERDETAIL = new MALLORDERDETAIL(transaction);
            // Lines are read back from the database by MALLORDER_ID rather than taken from the
            // caller, with the ID placed directly into the WHERE text.
            List<MALLORDERDETAIL> _MALLORDERDETAILLIST = _MALLORDERDETAIL.FillCollection("WHERE MALLORDER_ID = " + mallOrderId, null);

            //获取商城地址
            SALEADDRESS _SALEADDRESS = new SALEADDRESS(transaction);
            _SALEADDRESS.AddSearchParameter(SALEADDRESS.FieldName.SALEBILL_ID, mallOrderId);
            if (_SALEADDRESS.Search())
            {
                reciverName = _SALEADDRESS.USER_NAME;
                reciverSex = _SALEADDRESS.USER_SEX;
                reciverTel = _SALEADDRESS.MOBILEPHONE;
                reciverAddress = _SALEADDRESS.ADDRESS;
                reciverDoorplate = _SALEADDRESS.DOORPLATE;
            }

            // Lines are grouped on owner unit ID and name plus supplier ID and name; lines from
            // suppliers A, A and B give two groups and therefore two bills.
            var GroupList = from t in _MALLORDERDETAILLIST.AsEnumerable()
                            group t by new
                            {
                                t.OWNERUNIT_ID,
                                t.OWNERUNIT_NAME,
                                t.SUPPLIER_ID,
                                t.SUPPLIER_NAME
                            }
                into m
                            select new
                            {
                                OwnerUnitId = m.Key.OWNERUNIT_ID,
                                OwnerUnitName = m.Key.OWNERUNIT_NAME,
                                SupplierId = m.Key.SUPPLIER_ID,
                                SuppliverName = m.Key.SUPPLIER_NAME
                            };

            // One bill entity and one detail entity are reused for every insert, each cleared with
            // ResetProperty before use.
            DELIVERYBILL _DELIVERYBILL = new DELIVERYBILL(transaction);
            DELIVERYBILLDETAIL _DELIVERYBILLDETAIL = new DELIVERYBILLDETAIL(transaction);
            List<MALLORDERDETAIL> DetailList = null;

            GroupList.ToList().ForEach(q =>
            {
                _DELIVERYBILL.ResetProperty();
                _DELIVERYBILL.OWNERUNIT_ID = q.OwnerUnitId;
                _DELIVERYBILL.OWNERUNIT_NAME = q.OwnerUnitName;
                _DELIVERYBILL.SUPPLIER_ID = q.SupplierId;
                _DELIVERYBILL.SUPPLIER_NAME = q.SuppliverName;

                _DELIVERYBILL.MALLORDER_ID = mallOrderId;
                _DELIVERYBILL.MALLORDER_CODE = mallOrderCode;
                _DELIVERYBILL.RECEIVER_NAME = reciverName;
                _DELIVERYBILL.RECEIVER_SEX = reciverSex;
                _DELIVERYBILL.RECEIVER_TEL = reciverTel;
                _DELIVERYBILL.RECEIVER_ADDRESS = reciverAddress;
                _DELIVERYBILL.RECEIVER_DOORPLATE = reciverDoorplate;

                _DELIVERYBILL.ORDER_DATE = orderTime;
                // The bill is inserted before its details so that DELIVERYBILL_ID is available to
                // link them.
                _DELIVERYBILL.Insert();

                // Lines are matched to the current bill by SUPPLIER_NAME alone. FindAll returns an
                // empty list, not null, when nothing matches, and then no details are inserted.
                DetailList = _MALLORDERDETAILLIST.FindAll(t => t.SUPPLIER_NAME == q.SuppliverName);
                if (DetailList != null)
                {
                    foreach (var detail in DetailList)
                    {
                        _DELIVERYBILLDETAIL.ResetProperty();
                        // Links the detail to the bill just inserted; the detail copies the bill's
                        // owner unit and supplier rather than the line's.
                        _DELIVERYBILLDETAIL.DELIVERTYBILL_ID = _DELIVERYBILL.DELIVERYBILL_ID;

                        _DELIVERYBILLDETAIL.MALLORDER_ID = mallOrderId;
                        _DELIVERYBILLDETAIL.MALLORDER_CODE = mallOrderCode;
                        _DELIVERYBILLDETAIL.MALLORDERDETAIL_ID = detail.MALLORDERDETAIL_ID;
                        _DELIVERYBILLDETAIL.OWNERUNIT_ID = _DELIVERYBILL.OWNERUNIT_ID;
                        _DELIVERYBILLDETAIL.OWNERUNIT_NAME = _DELIVERYBILL.OWNERUNIT_NAME;
                        _DELIVERYBILLDETAIL.SUPPLIER_ID = _DELIVERYBILL.SUPPLIER_ID;
                        _DELIVERYBILLDETAIL.SUPPLIER_NAME = _DELIVERYBILL.SUPPLIER_NAME;

                        _DELIVERYBILLDETAIL.GOODS_ID = detail.GOODS_ID;
                        //增加销量
                        MALLGOODS goodsInfo = new MALLGOODS(transaction);
                        // The sales count rises here, at payment time, while stock fell at order
                        // time; MALLGOODS_SALE 40 and a line of 3 give 43. Goods that no longer
                        // exist skip the count but still get a delivery detail.
                        goodsInfo.MALLGOODS_ID = detail.GOODS_ID;
                        if (goodsInfo.Select())
                        {
                            goodsInfo.MALLGOODS_SALE = goodsInfo.MALLGOODS_SALE.TryParseToInt() + detail.ORDER_COUNT.TryParseToInt();
                            goodsInfo.Update();
                        }
                        _DELIVERYBILLDETAIL.GOODS_CODE = detail.GOODS_CODE;
                        _DELIVERYBILLDETAIL.GOODS_NAME = detail.GOODS_NAME;
                        _DELIVERYBILLDETAIL.GOODS_UNIT = detail.GOODS_UNIT;
                        _DELIVERYBILLDETAIL.GOODS_RULE = detail.GOODS_RULE;

                        _DELIVERYBILLDETAIL.ORDER_COUNT = detail.ORDER_COUNT;

                        _DELIVERYBILLDETAIL.Insert();
                    }
                }
            });
        }

        /// <summary>
        /// 获取订单详情信息
        /// </summary>
        /// <returns></returns>
        public static OrderPayInfo GetOrderPayInfo(Transaction transaction, int orderId, int orderType, ref MALLORDER _MALLORDER, ref SALEBILL _SALEBILL)
        {
            // Only the entity for the given order type is loaded into its ref parameter; the other
            // ref parameter is left as the caller passed it. Returns null, with that ref entity
            // already replaced, when no order has the ID.
            OrderPayInfo model = null;
            if (orderType == (int)OrderEnum.OrderType.点餐订单)
            {
                _SALEBILL = new SALEBILL(transaction);
                _SALEBILL.SALEBILL_ID = orderId;
                if (_SALEBILL.Select() == false)
                {
                    return model;
                }
                model = new OrderPayInfo();
                // Convert.ToDateTime turns a null ORDER_DATE into DateTime.MinValue.
                model.orderDate = Convert.ToDateTime(_SALEBILL.ORDER_DATE);
                model.ticketCode = _SALEBILL.SALEBILL_CODE;
                model.orderAmount = _SALEBILL.ORDER_AMOUNT.TryParseToDouble();
                model.conponPrice = _SALEBILL.COUPON_AMOUNT.TryParseToDouble();
                model.payAmount = _SALEBILL.PAY_AMOUNT.TryParseToDouble();
                model.couponId = _SALEBILL.COUPON_ID;
                model.couponSendId = _SALEBILL.COUPON_SEND_ID;
                model.consumePoint = _SALEBILL.CONSUME_SCORE.TryParseToDouble();
                // The sale bill branch sets consumeType 6000 and the shop codes. The mall branch
                // sets 3000 and leaves serverPartCode and serverPartShopCode unset.
                model.consumeType = 6000;
                model.serverPartCode = _SALEBILL.SERVERPART_CODE;
                model.serverPartShopCode = _SALEBILL.SHOPCODE;
                model.orderDesc = _SALEBILL.SALEBILL_DESC;
                model.consumptionDesc = "在线点餐订单消费";
            }
            else
            {
                _MALLORDER = new MALLORDER(transaction);
                _MALLORDER.MALLORDER_ID = orderId;
                if (_MALLORDER.Select() == false)
                {
                    return model;
                }
                model = new OrderPayInfo();
                model.orderDate = Convert.ToDateTime(_MALLORDER.ORDER_DATE);
                model.ticketCode = _MALLORDER.MALLORDER_CODE;
                model.orderAmount = _MALLORDER.ORDER_AMOUNT.TryParseToDouble();
                model.consumePoint = _MALLORDER.CONSUME_SCORE.TryParseToDouble();
                model.conponPrice = _MALLORDER.COUPON_AMOUNT.TryParseToDouble();
                model.payAmount = _MALLORDER.PAY_AMOUNT.TryParseToDouble();
                model.couponId = _MALLORDER.COUPON_ID;
                model.couponSendId = _MALLORDER.COUPON_SEND_ID;
                model.consumePoint = _MALLORDER.CONSUME_SCORE.TryParseToDouble();
                model.consumeType = 3000;
                model.orderDesc = _MALLORDER.ORDER_DESC;
                model.consumptionDesc = "商城订单消费";
            }

            return model;
        }

        public static ChannelType GetChannelType(int payMethod)
        {
            // Maps a PayMethod value to its channel label; a value not listed leaves channelType
            // as a new ChannelType holds it.
            ChannelType channelType = new ChannelType();

            switch (payMethod)
            {
                case ((int)OrderEnum.PayMethod.支付宝):
                    {
                        channelType.channelType = "支付宝";
                        break;
                    }

                case ((int)OrderEnum.PayMethod.微信支付):
                    {
                        channelType.channelType = "微信";
                        break;
                    }

                case ((int)OrderEnum.PayMethod.积分兑换):
                    {
                        channelType.channelType = "积分兑换";
                        break;
                    }

                case ((int)OrderEnum.PayMethod.余额支付):
                    {
                        channelType.channelType = "余额支付";
                        break;
                    }
            }

            return channelType;
        }

        public static void PaySuccess(Transaction transaction, int orderType, string ticketCode, double payAmount, int payMethod, PAYRECORD _PAYRECORD, SALEBILL _SALEBILL, MALLORDER _MALLORDER)
        {
            // PAY_STATE "1" marks the record paid, the counterpart to the "0" set in
            // AddPayRecorrd. FACTAMOUNT is overwritten with the amount actually paid, and the
            // ticket code is stored as MOBILEORDER_CODE.
            _PAYRECORD.PAY_STATE = "1";
            _PAYRECORD.END_DATE = DateTime.Now;
            _PAYRECORD.FACTAMOUNT = payAmount;
            _PAYRECORD.MOBILEORDER_CODE = ticketCode;
            _PAYRECORD.Update();

            // The new order state is the numeric value of OrderResult.ChangeOrderStateToPayed;
            // UpdateCouponState compares payState against the same value.
            int udpateType = ((int)OrderEnum.OrderResult.ChangeOrderStateToPayed);

            // Only the entity matching orderType is touched, so the other may be null. Mall orders
            // also get their delivery bills, after the state update, in the same transaction.
            if (orderType == (int)OrderEnum.OrderType.点餐订单)
            {
                _SALEBILL.SALEBILL_STATE = udpateType;
                _SALEBILL.PAY_METHOD = payMethod;
                _SALEBILL.Update();
            }
            else
            {
                _MALLORDER.ORDER_STATE = udpateType;
                _MALLORDER.PAY_METHOD = payMethod;
                _MALLORDER.Update();
                AddDeliveryBill(transaction, _MALLORDER);
            }
        }


        /// <summary>
        /// 订单完成，更新优惠券使用情况
        /// </summary>
        public static void UpdateCouponState(Transaction transaction, int couponSendId, int payState)
        {
            // Looks up the issued coupon by ID and does nothing if it is missing. When payState
            // equals ChangeOrderStateToPayed, it stamps USED_DATE and raises the coupon's
            // USED_COUNT by one, e.g. 7 to 8. Any other payState sets COUPON_STATE back to 0
            // instead.
            COUPON_SEND COUPON_SEND = new COUPON_SEND(transaction);
            COUPON_SEND.COUPON_SEND_ID = couponSendId;
            if (COUPON_SEND.Select())
            {
                if (payState == (int)OrderEnum.OrderResult.ChangeOrderStateToPayed)
                {
                    COUPON_SEND.USED_DATE = DateTime.Now;

                    //添加卡券使用张数统计
                    COUPON COUPON = new COUPON(transaction);
                    COUPON.COUPON_ID = COUPON_SEND.COUPON_ID;
                    if (COUPON.Select())
                    {
                        COUPON.USED_COUNT = COUPON.USED_COUNT.TryParseToInt() + 1;
                        COUPON.Update();
                    }
                }
                else
                {
                    COUPON_SEND.COUPON_STATE = 0;
                }
                COUPON_SEND.Update();
            }
        }

        #region 支付
        public static string GetPayParameter(Transaction transaction, string orderCode, double? totalFee, string orderDesc, string wechatAppAppId, string wechatOpenId, int? wechatpublicsignId)
        {
            // Builds the signed form for the payment gateway and returns the gateway's raw
            // response text unparsed. notify_url stays empty unless wechatpublicsignId is non-null
            // and a pay configuration exists for the app's public account; the argument's value
            // itself is not used in that lookup.
            string notifyUrl = "";
            string bindCode = "YOUR_BIND_CODE";//通卡码

            if (wechatpublicsignId != null)
            {
                //微信App账号信息
                var wechatAppSignInfo = Base.GetWechatAppSignInfo(transaction, wechatAppAppId);

                //微信支付账号信息
                WECHATPUBLICSIGNPAY _WECHATPUBLICSIGNPAY = new WECHATPUBLICSIGNPAY(transaction);
                _WECHATPUBLICSIGNPAY.AddSearchParameter(WECHATPUBLICSIGNPAY.FieldName.WECHATPUBLICSIGN_ID, wechatAppSignInfo.weChatPublicSignId);
                if (_WECHATPUBLICSIGNPAY.Search())
                {
                    notifyUrl = _WECHATPUBLICSIGNPAY.NOTIFY_URL;
                }
            }
            // nonce_str is always sent as "0".
            int nonce_str = 0;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("openid", "YOUR_PAY_OPENID");
            parameters.Add("nonce_str", nonce_str.TryParseToString());
            parameters.Add("bind_code", bindCode);
            parameters.Add("price", totalFee.TryParseToString());
            parameters.Add("no", orderCode);
            parameters.Add("order_title", "小程序订单");
            parameters.Add("body", orderDesc);
            parameters.Add("sub_appid", wechatAppAppId);
            parameters.Add("customer_openid", wechatOpenId);
            parameters.Add("notify_url", notifyUrl);
            // time_stamp is the whole number of seconds between 1970-01-01 00:00 and DateTime.Now,
            // with Convert.ToInt32 rounding the fraction.
            parameters.Add("time_stamp", (Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds)).ToString());
            // The signature is computed over every parameter added before it and then added
            // itself, so sign is not part of its own input and any parameter added after this line
            // would go out unsigned.
            parameters.Add("sign", PayHelper.getSign(parameters, "YOUR_PAY_KEY"));
            // The parameters are encoded by PayHelper.paramsToString and posted as
            // application/x-www-form-urlencoded.
            var responseText = HttpUtil.HttpUrlPost(PayHelper.paramsToString(parameters), "https://www.weiwoju.com/Payapi/Index/wechatAppPay", "application/x-www-form-urlencoded");
            return responseText;
        }

        public static MobilePayData GetLORSALIAPayData(Transaction transaction, string orderno)
        {
            // Queries the gateway for an order by out_no and returns the response deserialized
            // into MobilePayData.
            string bindCode = "YOUR_BIND_CODE";//通卡码
            // SortedDictionary keeps the keys ordered, so the string signed below always lists
            // bind_code, nonce_str, openid, out_no and time_stamp in that order.
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("openid", "YOUR_PAY_OPENID");
            parameters.Add("bind_code", bindCode);
            parameters.Add("nonce_str", "0");
            parameters.Add("time_stamp", (Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds)).ToString());
            parameters.Add("out_no", orderno);
            string s = "";
            foreach (var pair in parameters)
            {
                // Joins the pairs as key=value with an ampersand between pairs and none before the
                // first, e.g. "bind_code=X&nonce_str=0&...".
                s += (s == "" ? "" : "&") + pair.Key + "=" + pair.Value;
            }
            // The signature is the uppercase MD5 hex of the joined string with "&key=" and the key
            // appended. The key itself is not sent; only sign is appended to the body.
            string sign = MD5Util.GetMD5(s + "&key=" + "YOUR_PAY_KEY").ToUpper();//签名；
            // The gateway base URL comes from the url_lorsalia app setting; "orderlist" is added to it
            // below.
            string kwyh5pay = System.Configuration.ConfigurationManager.AppSettings["url_lorsalia"].ToString();
            var responseText = HttpUtil.HttpUrlPost(s + "&sign=" + sign, kwyh5pay + "orderlist", "application/x-www-form-urlencoded");
            // The response is deserialized straight into MobilePayData; text that is not valid
            // JSON makes DeserializeObject throw.
            MobilePayData data = Newtonsoft.Json.JsonConvert.DeserializeObject<MobilePayData>(responseText);
            return data;
        }
        #endregion


        /// <summary>
        /// 订单取消
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="orderId"></param>
        public static void CancelOrder(Transaction transaction, int orderId, int orderType)
        {
            //get order model
            if (orderType == (int)OrderEnum.OrderType.点餐订单)
            {
                // For a 点餐订单 the bill state becomes 已取消 if the bill is found. Each line's quantity
                // goes back to COMMODITY_STOCK and each line is marked 已取消. An attached issued
                // coupon is released by setting COUPON_STATE to 0.
                SALEBILL model = new SALEBILL(transaction);
                model.SALEBILL_ID = orderId;
                if (model.Select())
                {
                    model.SALEBILL_STATE = (int)OrderEnum.OrderState.已取消;
                    model.Update();
                }
                SALEDETAIL _SALEDETAIL = new SALEDETAIL(transaction);

                foreach (var item in _SALEDETAIL.FillCollection("WHERE SALEBILL_ID=" + model.SALEBILL_ID, null))
                {
                    COMMODITY _COMMODITY = new COMMODITY(transaction);
                    _COMMODITY.COMMODITY_ID = item.COMMODITY_ID;
                    if (_COMMODITY.Select())
                    {
                        // Stock is restored by adding the line quantity, e.g. 8 + 2 = 10.
                        _COMMODITY.COMMODITY_STOCK = _COMMODITY.COMMODITY_STOCK.TryParseToInt() + item.ORDER_COUNT.TryParseToInt();
                        _COMMODITY.Update();
                    }
                    item.SALEDETAIL_STATE = (short)OrderEnum.OrderDetaiState.已取消;
                    item.Update();
                }

                if (model.COUPON_SEND_ID != null)
                {
                    COUPON_SEND _COUPON_SEND = new COUPON_SEND(transaction);
                    _COUPON_SEND.AddSearchParameter(COUPON_SEND.FieldName.COUPON_SEND_ID, model.COUPON_SEND_ID);
                    if (_COUPON_SEND.Search())
                    {
                        _COUPON_SEND.COUPON_STATE = 0;
                        _COUPON_SEND.Update();
                    }
                }
            }

            // This is a separate if, not an else, so order types other than these two are ignored.
            // Mall cancellation undoes the stock decrement from CreateMallOrderDetail, e.g. 8 + 2
            // = 10, marks the lines cancelled and releases the coupon the same way.
            if (orderType == (int)OrderEnum.OrderType.商城订单)
            {
                MALLORDER model = new MALLORDER(transaction);
                model.MALLORDER_ID = orderId;
                if (model.Select())
                {
                    model.ORDER_STATE = (int)OrderEnum.OrderState.已取消;
                    model.Update();
                }
                MALLORDERDETAIL _MALLORDERDETAIL = new MALLORDERDETAIL(transaction);

                foreach (var item in _MALLORDERDETAIL.FillCollection("WHERE MALLORDER_ID=" + model.MALLORDER_ID, null))
                {
                    MALLGOODS _MALLGOODS = new MALLGOODS(transaction);
                    _MALLGOODS.MALLGOODS_ID = item.GOODS_ID;
                    if (_MALLGOODS.Select())
                    {
                        _MALLGOODS.MALLGOODS_STOCK = _MALLGOODS.MALLGOODS_STOCK.TryParseToInt() + item.ORDER_COUNT.TryParseToInt();
                        _MALLGOODS.Update();
                    }
                    item.MALLORDERDETAIL_STATE = (int)OrderEnum.OrderDetaiState.已取消;
                    item.Update();
                }

                if (model.COUPON_SEND_ID != null)
                {
                    COUPON_SEND _COUPON_SEND = new COUPON_SEND(transaction);
                    _COUPON_SEND.AddSearchParameter(COUPON_SEND.FieldName.COUPON_SEND_ID, model.COUPON_SEND_ID);
                    if (_COUPON_SEND.Search())
                    {
                        _COUPON_SEND.COUPON_STATE = 0;
                        _COUPON_SEND.Update();
                    }
                }
            }
        }


        /// <summary>
        /// 功能描述：订单支付
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Result OrderPay(Transaction transaction, int memberShipId, int payMethod, string ticketCode, double consumeAmount, double consumePoint, double factAmount, DateTime consumeDate, string wechatAppAppId, int? ownerUnitId, string consumptionDesc, int consumeType, string serverPartCode, string serverPartShopCode, int BalanceChangeType, ref CONSUMPTIONRECORD consumptionRecordModel, string membershipPhone = "", int? couponId = null, int? couponSendId = null)
        {
            // Records payment for an order that is already priced. It rejects a repeated ticket
            // code, writes the consumption record, charges balance or points, awards earned points
            // and fills a Result. The steps run in this order because the points records need
            // CONSUMPTIONRECORD_ID from the consumption record.
            Result result = new Result();
            #region 获取优惠信息
            // couponPice stays 0; it is passed as the coupon amount and returned as ConponPrice.
            double couponPice = 0;
            #endregion

            #region 校验
            int salebillState = (int)OrderEnum.OrderState.已支付;
            // Earned points are the paid amount truncated to int, e.g. 58.9 gives 58, except for
            // balance payments, which earn 0.
            var consumeScore = payMethod == ((int)OrderEnum.PayMethod.余额支付) ? 0 : (int)consumeAmount;
            #endregion

            //获取是否支持积分
            OwnerUnit ownerUnitInfo = Base.GetOwnerUnitInfo(transaction, ownerUnitId.TryParseToInt());

            #region 创建消费记录
            // A consumption record with the same ticket code means the order was already recorded,
            // so the method stops with 支付失败 before writing anything.
            CONSUMPTIONRECORD _CONSUMPTIONRECORD = new CONSUMPTIONRECORD(transaction);
            _CONSUMPTIONRECORD.AddSearchParameter(CONSUMPTIONRECORD.FieldName.TICKET_CODE, ticketCode);
            if (_CONSUMPTIONRECORD.Search())
            {
                result.Result_Code = (int)OrderEnum.OrderResult.支付失败;
                result.Result_Desc = "交易失败，订单号重复";
                return result;
            }

            // Assigned to the ref parameter before the balance step, so the caller holds the
            // record even if that step returns early; it is written with salebillState 已支付.
            consumptionRecordModel = Member.AddConsumptionRecord(transaction, memberShipId, "", consumeType, consumeDate, serverPartCode, serverPartShopCode, "",
                                                      ticketCode, salebillState, consumeAmount, consumePoint, consumeScore, couponPice, factAmount, couponId, couponSendId, consumptionDesc);
            #endregion

            #region 会员余额改变
            Result balanceChangeResult = new Result();
            if (payMethod == ((int)OrderEnum.PayMethod.余额支付))
            {
                // Balance payment deducts factAmount from the member. 余额不足, or code 101 when a
                // coupon ID is present, does not stop the flow: factAmount becomes 0 and
                // processing continues. Any other non-success returns the balance result at once,
                // with the consumption record already written.
                balanceChangeResult = Member.BalanceChanges(transaction, memberShipId, factAmount, serverPartCode, serverPartShopCode, "", ticketCode, consumeDate, BalanceChangeType, "", false, membershipPhone, consumptionDesc);

                if (balanceChangeResult.Result_Code == (int)MemberEnum.BalanceChangeResult.余额不足 || (balanceChangeResult.Result_Code == 101 && couponId != null))
                {
                    factAmount = 0;
                }
                else if (balanceChangeResult.Result_Code != (int)MemberEnum.BalanceChangeResult.成功)
                {
                    result.Result_Code = balanceChangeResult.Result_Code;
                    result.Result_Desc = balanceChangeResult.Result_Desc;
                    return result;
                }
            }
            else if (payMethod == ((int)OrderEnum.PayMethod.积分兑换))
            {
                // Points redemption subtracts consumePoint through Member.RecordMembershipPoint,
                // which hands back the updated member, then logs a point record with that new
                // balance. memberModel must come back non-null for the next line.
                MEMBERSHIP memberModel = null;
                Member.RecordMembershipPoint(transaction, memberShipId, MemberEnum.MemberPointType.积分兑换, -consumePoint, ref memberModel,
                    consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberEnum.MemberPointType.消费赠送.ToString());

                Member.AddPointRecord(transaction, memberShipId, memberModel.MEMBERSHIP_POINT.TryParseToDouble(), consumptionRecordModel, 1000, wechatAppAppId, ownerUnitId);
            }
            #endregion

            #region 会员积分挣取
            double memberPoint = 0;
            string memberName = "";
            // Points are earned only when the owner unit's isSupportPoint is 1 and the payment was
            // not a points redemption; balance payments still pass here with consumeScore 0. The
            // member's new point total and name go into the Result, otherwise they stay 0 and
            // empty.
            if (ownerUnitInfo.isSupportPoint == 1 && payMethod != ((int)OrderEnum.PayMethod.积分兑换))
            {
                MEMBERSHIP _MEMBERSHIP = null;
                Member.RecordMembershipPoint(transaction, memberShipId, MemberEnum.MemberPointType.消费赠送, consumeScore, ref _MEMBERSHIP,
                    consumptionRecordModel.CONSUMPTIONRECORD_ID, MemberEnum.MemberPointType.消费赠送.ToString());
                memberPoint = _MEMBERSHIP.MEMBERSHIP_POINT.TryParseToDouble();
                memberName = _MEMBERSHIP.MEMBERSHIP_NAME;

                Member.AddPointRecord(transaction, memberShipId, memberPoint, consumptionRecordModel, 1000, wechatAppAppId, ownerUnitId);
            }
            #endregion

            #region
            // A 余额不足 balance result becomes the method's code even though the consumption and
            // points steps ran; every other path that reaches here reports 支付成功.
            if (balanceChangeResult.Result_Code == ((int)MemberEnum.BalanceChangeResult.余额不足))
            {
                result.Result_Code = balanceChangeResult.Result_Code;
                result.Result_Desc = balanceChangeResult.Result_Desc;
            }
            else
            {
                result.Result_Code = (int)OrderEnum.OrderResult.支付成功;
                result.Result_Desc = "交易成功";
            }

            // The remaining fields echo the consumption record and the inputs. PayState is
            // "Success" on both paths, and Current_Point is the earned points, e.g. 58.
            result.PlatformCode = consumptionRecordModel.PLATFORM_CODE;
            result.Fact_Amount = factAmount;
            result.Current_Point = consumeScore;
            result.OrderDate = Convert.ToDateTime(consumptionRecordModel.CONSUMPTIONRECORD_DATE);
            result.ServerpartName = consumptionRecordModel.SERVERPART_NAME;
            result.ServerpartShopName = consumptionRecordModel.SHOPNAME;
            result.MachineCode = consumptionRecordModel.MACHINECODE;
            result.RecodeType = consumptionRecordModel.CONSUMPTIONRECORD_TYPE.TryParseToInt();
            result.RecodeAmount = consumptionRecordModel.CONSUME_AMOUNT.TryParseToDouble();
            result.ConsumePoint = consumptionRecordModel.CONSUME_SCORE.TryParseToDouble();
            result.PayState = "Success";
            result.MemberPoint = memberPoint;
            result.MemberName = memberName;
            result.CouponMember_ID = memberShipId;
            result.Coupon_ID = couponId;
            result.CouponSend_ID = couponSendId;
            result.ConponPrice = couponPice;
            #endregion

            return result;
        }

        #region 获取订单列表

        /// <summary>
        /// 获取商城订单列表（前端传过来的参数）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="filterCounts"></param>
        /// <param name="Pager"></param>
        /// <returns></returns>
        public static DataTable GetMallOrderList(Transaction transaction, int membershipId, string wechatAppAppId = "wx0000000000000000", int pageSize = 20, int pageIndex = 1)
        {
            // Pages one member's mall orders for one app. An empty app ID drops the app filter and
            // membershipId 0 drops the member filter. Quotes in the app ID are doubled before it
            // is placed in the SQL text. Rows in state 9999 are left out and rows come oldest
            // first.
            string orderStateCondition = "";
            string orderConditon = "";
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                orderStateCondition += " AND WECHATAPP_APPID= '" + wechatAppAppId.Replace("'", "''") + "'";
            }

            if (membershipId != 0)
            {
                orderStateCondition += " AND MEMBERSHIP_ID= " + membershipId;
            }

            orderConditon = $@"
                    SELECT 
                        OWNERUNIT_NAME, MALLORDER_ID ,MALLORDER_CODE,ORDER_STATE,ORDER_DATE,PAY_METHOD,TOTAL_COUNT
                    FROM 
                        MOBILESERVICE_PLATFORM.T_MALLORDER
                    WHERE 
                        ORDER_STATE  <>  9999 {orderStateCondition}
                    ORDER BY ORDER_DATE";
            // Page bounds come from a 1-based pageIndex: pageSize 20 and pageIndex 3 give
            // startIndex 40 and endIndex 60, which CommonHelper.GetPageSql turns into the paged
            // query.
            int endIndex = pageSize * pageIndex;
            int startIndex = (pageIndex - 1) * pageSize;

            orderConditon = CommonHelper.GetPageSql(orderConditon, startIndex, endIndex);

            return new MALLORDER(transaction).ExecuteDataTable(orderConditon, null);
        }

        /// <summary>
        /// 根据订单ID获取商品信息
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static List<OrderGoods> GetGoodsInfoByOrderId(Transaction transaction, int orderId, int? payMothed = (int)OrderEnum.PayMethod.支付宝)
        {
            // In the format slots, {0} is the order ID, {1} the image base URL and {2} the pay
            // method. When the pay method is 3000 the price column is PAY_SCORE, otherwise
            // PAY_AMOUNT, with NVL turning null into 0. The subquery joins each goods item's
            // type-1000 image paths, each prefixed with the base URL, into one IMAGE_PATH.
            string goodsInfoSql = string.Format(@"
                SELECT  GOODS_NAME, IMAGE_PATH, CASE WHEN 3000 = {2}  THEN NVL(PAY_SCORE ,0) ELSE NVL(PAY_AMOUNT,0) END AS ORDER_PRICE ,ORDER_COUNT
                FROM MOBILESERVICE_PLATFORM.T_MALLORDERDETAIL  B 
                LEFT JOIN 
                      (SELECT IMAGE_CONTENT,TABLE_ID,   WM_CONCAT(CASE WHEN IMAGE_TYPE = 1000 THEN '{1}' || to_char(IMAGE_PATH) END) as IMAGE_PATH
                       FROM COOP_MERCHANT.T_IMAGE
                       WHERE TABLE_NAME = 'T_MALLGOODS' AND Image_Type = '1000'
 		                GROUP BY IMAGE_CONTENT,TABLE_ID 
                                    ) D ON B.GOODS_ID = D.TABLE_ID 
                WHERE MALLORDER_ID =  {0} ", orderId, _CoopMerchantUrl, payMothed);

            // Field<decimal> throws InvalidCastException on a null ORDER_COUNT, while ORDER_PRICE
            // cannot be null because of NVL. Counts are then converted to int and prices to
            // double.
            return new MALLORDERDETAIL(transaction).ExecuteDataTable(goodsInfoSql, null).AsEnumerable().Select(o => new
            {
                goodsName = o.Field<string>("GOODS_NAME").TryParseToString(),
                imagePath = o.Field<string>("IMAGE_PATH").TryParseToString(),
                orderCount = o.Field<decimal>("ORDER_COUNT").TryParseToDecimal(),
                orderPrice = o.Field<decimal>("ORDER_PRICE").TryParseToDecimal()
            }).Select(x => new OrderGoods()
            {
                GoodsName = x.goodsName,
                ImagePath = x.imagePath,
                OrderCount = x.orderCount.TryParseToInt(),
                OrderPrice = x.orderPrice.TryParseToDouble()
            }).ToList();
        }

        /// <summary>
        /// 获取商城订单详情
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static MallOrderInfo GetMallOrderInfo(Transaction transaction, int orderId)
        {
            // Reads one mall order with its delivery address, and SUPPLIER_NAME is a fixed literal
            // for every order. ORDER_PRICE is CONSUME_SCORE when PAY_METHOD, with null read as
            // 1000, equals 3000, and PAY_AMOUNT otherwise. The GROUP BY collapses duplicate rows
            // the address join could produce.
            string mallOrderSql = string.Format(@"
                SELECT A.MALLORDER_CODE,A.MALLORDER_ID ,'驿网商城' as SUPPLIER_NAME,ORDER_DATE,PAY_METHOD,ADDRESS,DOORPLATE,USER_NAME,MOBILEPHONE,ORDER_STATE,
                    CASE WHEN  nvl(PAY_METHOD,1000) = 3000 then CONSUME_SCORE else PAY_AMOUNT END as ORDER_PRICE
                FROM MOBILESERVICE_PLATFORM.T_MALLORDER A 
                     LEFT JOIN MOBILESERVICE_PLATFORM.T_SALEADDRESS C on A.MALLORDER_ID =C.SALEBILL_ID
                WHERE A.MALLORDER_ID = {0} 
                GROUP BY A.MALLORDER_CODE,A.MALLORDER_ID ,ORDER_DATE,PAY_METHOD,ADDRESS,DOORPLATE,USER_NAME,MOBILEPHONE ,CONSUME_SCORE,ORDER_STATE,PAY_AMOUNT ", orderId);

            DataTable dt = new MALLORDER(transaction).ExecuteDataTable(mallOrderSql, null);
            MallOrderInfo result = new MallOrderInfo();
            // Assumes the query returned a row: an unknown order ID makes Rows[0] throw
            // IndexOutOfRangeException. A null pay method becomes 0 here.
            int payMethod = dt.Rows[0]["PAY_METHOD"].TryParseToInt(0);
            result.SupplierName = dt.Rows[0]["SUPPLIER_NAME"].TryParseToString();
            result.OrderCode = dt.Rows[0]["MALLORDER_CODE"].TryParseToString();
            result.OrderId = dt.Rows[0]["MALLORDER_ID"].TryParseToInt(0);
            result.OrderDate = dt.Rows[0]["ORDER_DATE"].TryParseToDateTime();
            result.OrderState = dt.Rows[0]["ORDER_STATE"].TryParseToInt(0);
            // Enum.GetName returns null when the stored number is not defined in the enum, so the
            // text fields can be null.
            result.OrderStateText = Enum.GetName(typeof(OrderEnum.OrderState), dt.Rows[0]["ORDER_STATE"].TryParseToInt(0));
            result.PayMethod = payMethod;
            result.PayMethodText = Enum.GetName(typeof(OrderEnum.PayMethod), payMethod);
            result.RecAddress = dt.Rows[0]["ADDRESS"].TryParseToString();
            result.RecDoorPlate = dt.Rows[0]["DOORPLATE"].TryParseToString();
            result.RecPeopleName = dt.Rows[0]["USER_NAME"].TryParseToString();
            result.RecMobilePhone = dt.Rows[0]["MOBILEPHONE"].TryParseToString();
            result.TotalPrice = dt.Rows[0]["ORDER_PRICE"].TryParseToDouble();
            // Passing payMethod makes the goods prices use the same points-or-cash choice as the
            // order total.
            result.OrderGoodsList = GetGoodsInfoByOrderId(transaction, orderId, payMethod);

            return result;
        }

        /// <summary>
        /// 获取订单列表（前端传过来的参数）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="filterCounts"></param>
        /// <param name="Pager"></param>
        /// <returns></returns>
        public static DataTable GetSaleBillList(Transaction transaction, int membershipId, string wechatAppAppId = "wx0000000000000000", int pageSize = 20, int pageIndex = 1)
        {
            // Applies the same filters and paging as the mall list above to sale bills, and
            // includes take and pack types.
            string orderStateCondition = "";
            string orderConditon = "";
            if (!string.IsNullOrEmpty(wechatAppAppId))
            {
                orderStateCondition += " AND WECHATAPP_APPID= '" + wechatAppAppId.Replace("'", "''") + "'";
            }

            if (membershipId != 0)
            {
                orderStateCondition += " AND MEMBERSHIP_ID= " + membershipId;
            }

            orderConditon = $@"
                    SELECT SHOPNAME, SALEBILL_ID ,SALEBILL_CODE,SALEBILL_STATE,ORDER_DATE,PAY_METHOD,TAKE_TYPE,PACK_TYPE
                    FROM MOBILESERVICE_PLATFORM.T_SALEBILL
                    WHERE SALEBILL_STATE  <>  9999 {orderStateCondition}
                    ORDER BY ORDER_DATE";
            // For example, pageSize 10 and pageIndex 1 give startIndex 0 and endIndex 10.
            int endIndex = pageSize * pageIndex;
            int startIndex = (pageIndex - 1) * pageSize;

            orderConditon = CommonHelper.GetPageSql(orderConditon, startIndex, endIndex);

            return new SALEBILL(transaction).ExecuteDataTable(orderConditon, null);
        }

        /// <summary>
        /// 根据订单ID获取商品信息
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static List<OrderGoods> GetCommodityInfoByOrderId(Transaction transaction, int orderId)
        {
            // Lists a sale bill's lines with their images, built like GetGoodsInfoByOrderId but
            // joining T_COMMODITY images on COMMODITY_ID. The price returned is ORDER_AMOUNT, the
            // line total, not the unit price.
            string goodsInfoSql = string.Format(@"
                SELECT  COMMODITY_NAME, IMAGE_PATH ,ORDER_COUNT ,ORDER_AMOUNT
                FROM MOBILESERVICE_PLATFORM.T_SALEDETAIL  B  
                    LEFT JOIN 
                      (SELECT IMAGE_CONTENT,TABLE_ID,   WM_CONCAT(CASE WHEN IMAGE_TYPE = 1000 THEN '{1}' || to_char(IMAGE_PATH) END) as IMAGE_PATH
                       FROM COOP_MERCHANT.T_IMAGE
                       WHERE TABLE_NAME = 'T_COMMODITY' AND IMAGE_TYPE = '1000'
 		                GROUP BY IMAGE_CONTENT,TABLE_ID 
                                    ) D ON B.COMMODITY_ID = D.TABLE_ID 
                WHERE SALEBILL_ID =  {0} ", orderId, _CoopMerchantUrl);

            // Neither ORDER_COUNT nor ORDER_AMOUNT is wrapped in NVL, so a null in either makes
            // Field<decimal> throw InvalidCastException.
            return new SALEDETAIL(transaction).ExecuteDataTable(goodsInfoSql, null).AsEnumerable().Select(o => new
            {
                goodsName = o.Field<string>("COMMODITY_NAME").TryParseToString(),
                imagePath = o.Field<string>("IMAGE_PATH").TryParseToString(),
                orderCount = o.Field<decimal>("ORDER_COUNT").TryParseToDecimal(),
                orderPrice = o.Field<decimal>("ORDER_AMOUNT").TryParseToDecimal()
            }).Select(x => new OrderGoods()
            {
                GoodsName = x.goodsName,
                ImagePath = x.imagePath,
                OrderCount = x.orderCount.TryParseToInt(),
                OrderPrice = x.orderPrice.TryParseToDouble()
            }).ToList();
        }

        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static SalebillInfo GetSalebillInfo(Transaction transaction, int orderId)
        {
            // Reads one sale bill with its coupon name and type through a left join, so a bill
            // without a coupon still returns a row with null coupon columns.
            string saleBillSql = string.Format(@"
                SELECT SHOPNAME, SALEBILL_ID ,SALEBILL_CODE,SALEBILL_STATE,ORDER_DATE,B.PAY_METHOD,TAKE_TYPE,PACK_TYPE,PAY_AMOUNT,
                    ORDER_PERSON,ORDER_PERSONTEL,RESERVATION_DATE,COUPON_AMOUNT,C.COUPON_NAME,C.COUPON_TYPE
                FROM MOBILESERVICE_PLATFORM.T_SALEBILL B
                    LEFT JOIN COOP_MERCHANT.T_COUPON C ON B.COUPON_ID = C.COUPON_ID
                WHERE SALEBILL_STATE  <>  9999 AND SALEBILL_ID ={0}
                ORDER BY ORDER_DATE", orderId);

            // A missing bill, or one in state 9999, leaves the table empty, and Rows[0] then
            // throws IndexOutOfRangeException.
            DataTable dt = new SALEBILL(transaction).ExecuteDataTable(saleBillSql, null);
            var result = new SalebillInfo();
            result.ShopName = dt.Rows[0]["SHOPNAME"].TryParseToString();
            result.OrderId = dt.Rows[0]["SALEBILL_ID"].TryParseToInt(0);
            result.OrderCode = dt.Rows[0]["SALEBILL_CODE"].TryParseToString();
            // OrderState, TakeType, OrderDate and AppointmentDate are returned as strings. The
            // matching texts come from the enums and are null for numbers the enum does not
            // define.
            result.OrderState = dt.Rows[0]["SALEBILL_STATE"].TryParseToString();
            result.OrderStateText = Enum.GetName(typeof(OrderEnum.OrderState), dt.Rows[0]["SALEBILL_STATE"].TryParseToInt(0));
            result.TakeType = dt.Rows[0]["TAKE_TYPE"].TryParseToString();
            result.TakeTypeText = Enum.GetName(typeof(OrderEnum.TakeType), dt.Rows[0]["TAKE_TYPE"].TryParseToInt(0));
            result.OrderDate = dt.Rows[0]["ORDER_DATE"].TryParseToString();
            result.OrderPeople = dt.Rows[0]["ORDER_PERSON"].TryParseToString();
            result.AppointmentDate = dt.Rows[0]["RESERVATION_DATE"].TryParseToString();
            result.AppointmentTel = dt.Rows[0]["ORDER_PERSONTEL"].TryParseToString();
            result.TotalPrice = dt.Rows[0]["PAY_AMOUNT"].TryParseToDouble();
            result.PayMothed = dt.Rows[0]["PAY_METHOD"].TryParseToInt(0);
            result.PayMothedText = Enum.GetName(typeof(OrderEnum.PayMethod), dt.Rows[0]["PAY_METHOD"].TryParseToInt(0));
            result.CouponName = dt.Rows[0]["COUPON_NAME"].TryParseToString();
            result.CouponType = dt.Rows[0]["COUPON_TYPE"].TryParseToInt();
            // The coupon type's label comes from the data dictionary entry COUPONTYPE rather than
            // from an enum.
            result.CouponTypeText = DictionaryHelper.GetFieldEnumName("COUPONTYPE", dt.Rows[0]["COUPON_TYPE"].TryParseToString(), transaction);
            result.CouponAmount = dt.Rows[0]["COUPON_AMOUNT"].TryParseToDouble();
            result.OrderGoodsList = GetCommodityInfoByOrderId(transaction, orderId);

            return result;
        }

        /// <summary>
        /// 扫一扫订单
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="filterCounts"></param>
        /// <param name="Pager"></param>
        /// <returns></returns>
        public static DataTable GetScanOrderList(Transaction _Transaction, int membershipId)
        {
            // Lists sale bills of type 6000 for the shops linked to the member;
            // Member.GetUserServerPartShop fills the comma-separated shop codes through the ref
            // arguments.
            string ProvinceCodes = string.Empty;
            string ShopCodes = string.Empty;
            Member.GetUserServerPartShop(membershipId, _Transaction, ref ProvinceCodes, ref ShopCodes);

            string ShopCodeCondition = string.Empty;
            if (!string.IsNullOrEmpty(ShopCodes))
            {
                // Each code is compared with SERVERPART_CODE followed by SHOPCODE, e.g. "A01,B02"
                // becomes IN ('A01','B02').
                ShopCodeCondition += " AND A.SERVERPART_CODE || A.SHOPCODE IN ('" + ShopCodes.Replace(",", "','") + "')";
            }
            else
            {
                // With no shop codes, the always-false 1 = 2 makes the query return no rows
                // instead of every shop's orders.
                ShopCodeCondition += " AND 1 = 2";
            }

            // Each bill is joined to a per-bill summary of its lines. COMMODITY_NAME is the MAX
            // name, COMMODITY_IDS the concatenated IDs and GOODS_COUNTS the number of lines, while
            // TOTALCOUNT and TOTAL_PRICE are the summed quantity and amount. Bills without lines
            // drop out of the inner join, and only states strictly between 0 and 9000 are kept.
            string Orders = $@"
                    SELECT 
                        A.*,D.COMMODITY_NAME,D.GOODS_COUNTS,D.TOTALCOUNT,D.TOTAL_PRICE,D.COMMODITY_IDS 
                    FROM 
                        MOBILESERVICE_PLATFORM.T_SALEBILL A,
                        (
                            SELECT 	
                                MAX(COMMODITY_NAME) AS COMMODITY_NAME,WM_CONCAT(COMMODITY_ID) AS COMMODITY_IDS,
                                COUNT(SALEDETAIL_ID) AS GOODS_COUNTS,SALEBILL_ID,
                                SUM(ORDER_COUNT) AS TOTALCOUNT,SUM(ORDER_AMOUNT) AS TOTAL_PRICE
                            FROM 
                                MOBILESERVICE_PLATFORM.T_SALEDETAIL 
                            GROUP BY SALEBILL_ID 
                        ) D  
                    WHERE 
                        A.SALEBILL_ID = D.SALEBILL_ID AND A.SALEBILL_TYPE = 6000 AND 
                        A.SALEBILL_STATE > 0 AND A.SALEBILL_STATE < 9000 {ShopCodeCondition}";

            return new SALEBILL(_Transaction).ExecuteDataTable(Orders, null);
        }

        /// <summary>
        /// 获取商城订单列表
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="filterCounts"></param>
        /// <param name="Pager"></param>
        /// <returns></returns>
        public static DataTable GetMallOrderList(Transaction _Transaction, int membershipId)
        {
            // A call with exactly a transaction and an ID resolves to this overload rather than
            // the paged GetMallOrderList, because C# prefers the candidate that needs no omitted
            // optional parameters. The owner unit comes from a business user cached under the
            // member ID as key, read through a RedisHelper built with 3; without that key a
            // default BusinessUserInfo is used.
            AlsaRen.Common.Model.BusinessUserInfo _BusinessUserInfo = new AlsaRen.Common.Model.BusinessUserInfo();
            RedisHelp.RedisHelper cache = new RedisHelp.RedisHelper(3);
            if (cache.KeyExists(membershipId.ToString()))
            {
                _BusinessUserInfo = cache.StringGet<AlsaRen.Common.Model.BusinessUserInfo>(membershipId.ToString());
            }

            // Queries the view V_MALLBILLFB for that owner unit's orders below state 9000, with
            // the owner unit ID formatted into the SQL text.
            string Orders = string.Format(@"
                    SELECT 
                        A.SALEBILL_TYPE,A.CHANNEL_TYPE,A.SALEBILL_ID,A.SALEBILL_CHILD_ID,A.SALEBILL_CODE,
                        A.ORDER_DATE,A.ORDER_AMOUNT,A.CONSUME_POINT,A.PAY_AMOUNT,A.SALEBILL_STATE,
                        A.SALEBILL_DESC,A.ORDER_PERSON,A.ORDER_PERSONTEL,A.PACK_TYPE,
                        A.COMMODITY_NAME,A.RECORD_COUNT,A.TOTAL_COUNT 
                    FROM MOBILESERVICE_PLATFORM.V_MALLBILLFB A 
                    WHERE A.SALEBILL_STATE < 9000 AND A.OWNERUNIT_ID = {0}", _BusinessUserInfo.UserOwnerUnitId);

            return new SALEBILL(_Transaction).ExecuteDataTable(Orders, null);
        }

        public static string GetOrderStatusText(int Order_Type, int Order_PackType, int orderStatus)
        {
            // Maps a status number to its label. Status 1010 depends on both type and pack type:
            // pack type 2000 gives 待自提 for any type, otherwise type 6000 gives 待就餐 and other types
            // give 待发货. For example, (6000, 1000, 1010) gives 待就餐. Statuses not listed return an
            // empty string.
            string r = "";
            switch (orderStatus)
            {
                case (1005):
                    r = "待支付";
                    break;
                case (1010):
                    if (Order_Type == 6000)
                    {
                        if (Order_PackType == 2000)
                        {
                            r = "待自提";
                        }
                        else
                        {
                            r = "待就餐";
                        }
                    }
                    else
                    {
                        if (Order_PackType == 2000)
                        {
                            r = "待自提";
                        }
                        else
                        {
                            r = "待发货";
                        }
                    }
                    break;
                case (2010):
                    r = "已发货";
                    break;
                case (3000):
                    r = "已完成";
                    break;
                case (9000):
                    r = "已取消";
                    break;
            }

            return r;
        }
        #endregion
    }
}
