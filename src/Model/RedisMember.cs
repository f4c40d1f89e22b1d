/*
 * Member snapshot with user and owner-unit details; construction stamps RedisAddTime with the
 * local time and sets WeChat_MemberType to 1000 unless these are overwritten.
 */
using System;

namespace AlsaRen.Common.Model
{
    public class RedisMember
    {
        public int WeChat_MemberId { get; set; }
        public string WeChat_MemberName { get; set; }
        public string WeChat_Headimage { get; set; }
        public string WeChat_Phone { get; set; }
        public string WeChat_MemberAddress { get; set; }
        public int? CompanyId { get; set; }
        public int IsSupportPoint { get; set; }
        public int WeChat_MemberType { get; set; } = 1000;

        public int? UserId { get; set; }
        public string SupplierName { get; set; }
        public int? UserOwnerUnitId { get; set; }
        public string UserOwnerUnitName { get; set; }
        public DateTime RedisAddTime
        {
            get { return _RedisAddTime; }
            set { _RedisAddTime = value; }
        }
        /// <summary>
        /// DateTime.Now runs at construction, so a deserialized payload that lacks this value keeps
        /// the local time at which the object was built.
        /// </summary>
        private DateTime _RedisAddTime = DateTime.Now;

        public int? UserProvince { get; set; }
    }
}
