// Codes of the mall and dine-in orders: result codes, pay methods, order and order-line states, order types.
namespace AlsaRen.Common
{
    public static class OrderEnum
    {
        public enum OrderResult
        {
            OrderCommodityAddSuccess = 100,
            CommodityNot = 101,
            AddMallOrderToShoppingCart_StockIsNotEnough = 102,
            AddMallOrderToShoppingCart_GoodsIsNotSupportPointExchange = 103,
            支付成功 = 200,
            支付失败 = 201,
            // The paid state that is written to the order.
            ChangeOrderStateToPayed = 1010
        }

        public enum PayMethod
        {
            支付宝 = 1000,
            微信支付 = 2000,
            积分兑换 = 3000,
            余额支付 = 4000
        }

        public enum OrderState
        {
            待支付 = 1005,
            已支付 = 1010,
            已发货 = 2010,
            已完成 = 3000,
            已取消 = 9000
        }

        public enum OrderDetaiState
        {
            已取消 = 9000
        }

        public enum OrderType
        {
            商城订单 = 3000,
            点餐订单 = 6000
        }

        public enum TakeType
        {
        }
    }
}
