/*
 * Serializable pair of a split-account id and its amount, both strings, used in
 * RefundParamsModel's SplitAccList.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class SplitAccModel
    {
        [DataMember]
        public string SplitAccID
        {
            get;
            set;
        }

        [DataMember]
        public string SplitAccAmount
        {
            get;
            set;
        }
    }
}
