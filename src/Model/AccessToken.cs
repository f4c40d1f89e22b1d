// The content of a user's access token: who logged in and when (LoggingHelper encrypts it as JSON).
using System;

namespace AlsaRen.Common.Model
{
    public class AccessToken
    {
        public int? UserID { get; set; }
        public string UserName { get; set; }
        public DateTime? LoggingTime { get; set; }
        public int? SellerId { get; set; }
        public string WarehouseId { get; set; }
    }
}
