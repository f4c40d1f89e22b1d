// Stand-in for the framework's generated table classes of MOBILESERVICE_PLATFORM that the files use
// besides those in Business.cs: the mini-program routes seen (T_WECHATAPPBURYPOINT) and the pay
// accounts of the public accounts (T_WECHATPUBLICSIGNPAY).
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.MobileServicePlatform.Business
{
    public class WECHATAPPBURYPOINT : TableObject<WECHATAPPBURYPOINT>
    {
        public WECHATAPPBURYPOINT() { }
        public WECHATAPPBURYPOINT(Transaction transaction) : base(transaction) { }
        public WECHATAPPBURYPOINT(TableObject other) : base(other) { }
        public int? WECHATAPPBURYPOINT_ID { get; set; }
        public short? ISSHOW { get; set; }
        public string WECHATAPP_APPID { get; set; }
        public string WECHATAPP_MOULD { get; set; }
        public string WECHATAPP_ROUTE { get; set; }
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
    }

    public class WECHATPUBLICSIGNPAY : TableObject<WECHATPUBLICSIGNPAY>
    {
        public WECHATPUBLICSIGNPAY() { }
        public WECHATPUBLICSIGNPAY(Transaction transaction) : base(transaction) { }
        public WECHATPUBLICSIGNPAY(TableObject other) : base(other) { }
        public int? WECHATPUBLICSIGNPAY_ID { get; set; }
        public int? WECHATPUBLICSIGN_ID { get; set; }
        public string NOTIFY_URL { get; set; }

        public static class FieldName
        {
            public const string WECHATPUBLICSIGN_ID = "WECHATPUBLICSIGN_ID";
        }
    }
}
