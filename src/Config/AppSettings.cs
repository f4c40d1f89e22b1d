// The library's settings: each property reads the caller's appSettings key of the same name (null when absent).
using System.Configuration;

namespace AlsaRen.Common.Config
{
    /// <summary>
    /// Stateless: each property below calls Get on every access, so nothing in this class keeps its
    /// own copy of a setting.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>
        /// Every value comes back as the raw string of the config entry; any parsing, splitting or
        /// decoding is left to the code that reads it.
        /// </summary>
        public static string CoopMerchantUrls => Get("CoopMerchantUrls");
        public static string AlsaRenApiMainUrls => Get("AlsaRenApiMainUrls");
        public static string ExPhoneNum => Get("ExPhoneNum");
        public static string url_lorsalia => Get("url_lorsalia");
        public static string WeChatPushUrl => Get("WeChatPushUrl");
        public static string accessKeySecret => Get("accessKeySecret");
        public static string accessKeyId => Get("accessKeyId");
        public static string TestServerpartCode => Get("TestServerpartCode");
        public static string url_yl => Get("url_yl");
        public static string url_hksta => Get("url_hksta");
        public static string gkahydgsUrl => Get("gkahydgsUrl");
        public static string CigaretteTrade => Get("CigaretteTrade");
        public static string url_lorsalia_index => Get("url_lorsalia_index");
        public static string PemPrivateKey => Get("PemPrivateKey");
        public static string HXTaxpayerId => Get("HXTaxpayerId");
        public static string HXInvoiceUrl => Get("HXInvoiceUrl");
        public static string ContractPhoneNum => Get("ContractPhoneNum");
        public static string BankICO => Get("BankICO");
        public static string AHJKappKey => Get("AHJKappKey");
        public static string AHJKappSecret => Get("AHJKappSecret");
        public static string RALRILIOUrl => Get("RALRILIOUrl");

        /// <summary>
        /// Every property goes through this single lookup. The key text must match the name in the
        /// appSettings section, because a misspelt key is not reported as an error.
        /// </summary>
        private static string Get(string key)
        {
            // ConfigurationManager.AppSettings reads the appSettings section of the running
            // application's configuration file, not one that belongs to this library.
            return ConfigurationManager.AppSettings[key];
        }
    }
}
