/*
 * Holds app credentials, a token, an int expire and a non-nullable DateTime overdueTime.
 */
using System;

namespace AlsaRen.Common.Model
{
    public class tokenModel
    {
        public string appKey { get; set; }
        public string appSecret { get; set; }
        public string token { get; set; }
        public int expire { get; set; }
        public DateTime overdueTime { get; set; }
    }
}
