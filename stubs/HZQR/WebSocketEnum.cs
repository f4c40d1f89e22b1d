// Stand-in for the maker's helper library HZQR.Common (no registry serves it): the codes of the
// commands that the platform sends to the shops' tills over the socket service. Only the codes
// that the files name are here; T6202 is table 6202, the others are this stand-in's own numbers
// (10 and 12 are other commands in WebSocketHelper).
namespace HZQR.Common
{
    public static class WebSocketEnum
    {
        /// <summary>Which table a till is to download again.</summary>
        public enum DownloadTable
        {
            泛商铺参数表商品类型 = 6101,
            泛商铺商品参数表 = 6102,
            商品表 = 6103,
            商品类型表 = 6104,
            门店表 = 6105,
            T6202 = 6202
        }
    }
}
