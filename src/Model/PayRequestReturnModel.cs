/*
 * Result of a payment request: a message and a payment URL, both serializable strings defaulting
 * to null.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class PayRequestReturnModel
    {
        [DataMember]
        public string strMessage
        {
            set;
            get;
        }
        [DataMember]
        public string PaymentURL
        {
            set;
            get;
        }
    }
}
