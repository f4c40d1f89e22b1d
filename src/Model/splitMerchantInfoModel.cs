/*
 * Same two string members as SplitAccTemplateModel but a distinct type, used for
 * RefundParamsModel's splitMerchantInfoList entries.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class splitMerchantInfoModel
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
