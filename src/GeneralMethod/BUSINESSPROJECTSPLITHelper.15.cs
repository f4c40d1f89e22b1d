using AlsaRen.Common.Model;
using HZQR.Common.Common;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Declares no members, so it adds no behaviour beside the other helpers in this namespace.
    /// </summary>
    public partial class BUSINESSPROJECTSPLITHelper
    {
    }
}
