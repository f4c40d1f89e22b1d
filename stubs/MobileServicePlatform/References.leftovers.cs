// Stand-in for the framework's data contracts of MOBILESERVICE_PLATFORM
// (SuperMap.RealEstate.MobileServicePlatform.References): the values of a table object as the
// service hands them on; a table object converts to its contract.
namespace SuperMap.RealEstate.MobileServicePlatform.References
{
    public class MEMBERSHIP
    {
        public int? MEMBERSHIP_ID { get; set; }

        public static explicit operator MEMBERSHIP(Business.MEMBERSHIP table)
        {
            return table == null ? null : new MEMBERSHIP { MEMBERSHIP_ID = table.MEMBERSHIP_ID };
        }
    }

    public class WECHATAPPSIGN
    {
        public int? WECHATAPPSIGN_ID { get; set; }
        public string WECHATAPPSIGN_NAME { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public string OWNERUNIT_NAME { get; set; }

        public static explicit operator WECHATAPPSIGN(Business.WECHATAPPSIGN table)
        {
            return table == null ? null : new WECHATAPPSIGN
            {
                WECHATAPPSIGN_ID = table.WECHATAPPSIGN_ID,
                WECHATAPPSIGN_NAME = table.WECHATAPPSIGN_NAME,
                OWNERUNIT_ID = table.OWNERUNIT_ID,
                OWNERUNIT_NAME = table.OWNERUNIT_NAME
            };
        }
    }
}
