/*
 * Serializable split entry of merchant id and amount as strings, listed in
 * MerchantPayRequestModel's SplitAccTemplateModelList.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class SplitAccTemplateModel
    {
        [DataMember]
        public string SplitMerchantID
        {
            get;
            set;
        }

        [DataMember]
        public string SplitAmount
        {
            get;
            set;
        }
    }
}
