/*
 * Request payload that pairs one BID_Id with a list of BIDSUPPLIERModel entries for data-contract
 * serialization.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace AlsaRen.Common.Model.Seller
{
    [DataContract]
    public class BIDIMPORTREQMODEL
    {
        [DataMember]
        public int BID_Id { get; set; }
        [DataMember]
        public List<BIDSUPPLIERModel> bid_supplierModel_list { get; set; }
    }
}
