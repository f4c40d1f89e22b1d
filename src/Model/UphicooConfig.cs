/*
 * Holds fixed settings for a remote pay-and-order API: base URL, app ID, key, sign type,
 * organization and timeout, all get-only and set at construction. Each endpoint property appends
 * its fixed path to the base URL on every read.
 */
namespace AlsaRen.Common.Model
{
    public class UphicooConfig
    {
        public string UphicooURL { get; }  
        public string BarcodeUphicooURL {get { return UphicooURL + "/v2/pay/barcode"; }}         //开放平台二维码扫描付款接口地址  
        public string QueryUphicooURL {get { return UphicooURL + "/v2/order/query"; }}          //开放平台对撞机订单查询接口地址
        public string RefundUphicooURL {  get { return UphicooURL + "/v2/order/refund"; } }      //开放平台对撞机订单退款接口地址
        public string RefundqueryPriceURL {get { return UphicooURL + "/v2/order/refundquery"; }}   //开放平台对撞机订单退款查询接口地址

        public int PlatformTimeout { get; }
        public string PlatformAPPID { get; }
        public string PlatformSignType { get; }
        public string PlatformKey { get; }
        public string Organization { get; }

        /// <summary>
        /// Omitted arguments take the defaults, and no slash is trimmed, so a base URL ending in a
        /// slash gives endpoints like base//v2/order/query.
        /// </summary>
        public UphicooConfig(
            string platformAPPID
            , string platformKey
            , string organization
            , string uphicooURL = "https://openapi.uphicoo.com"
            , int platformTimeout = 5
            )
        {
            this.PlatformAPPID = platformAPPID;
            this.PlatformKey = platformKey;
            this.Organization = organization;
            this.UphicooURL = uphicooURL;
            this.PlatformTimeout = platformTimeout;
        }

    }
}
