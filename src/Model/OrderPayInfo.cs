/*
 * Holds one order's payment figures as settable properties, with amounts as doubles, plus a small
 * ChannelType that pairs a channel string with a record type.
 */
using System;

namespace AlsaRen.Common.Model
{
    public class OrderPayInfo
    {
        public DateTime orderDate { get; set; }

        public string ticketCode { get; set; }

        public double orderAmount { get; set; }

        public double conponPrice { get; set; }

        public double payAmount { get; set; }

        public int? couponId { get; set; }

        public int? couponSendId { get; set; }

        public double consumePoint { get; set; }

        public int consumeType { get; set; }

        public string serverPartCode { get; set; }

        public string serverPartShopCode { get; set; }

        public string orderDesc { get; set; }

        public string consumptionDesc { get; set; }
    }
    public class ChannelType
    {
        /// <summary>
        /// ChannelType exposes public fields, not properties, so code that reflects over properties
        /// alone will not see them.
        /// </summary>
        public string channelType;
        public int recodeType;
    }
}
