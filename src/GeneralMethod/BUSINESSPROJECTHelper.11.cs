#region

using AlsaRen.Common.Enum;
using AlsaRen.Common.AlsaRenCacheHelper;
using AlsaRen.Common.Model;
using AlsaRen.Services;
using System.RealEstate_Entity;
using System.RealEstate_Extend;
using FrameWork.Platform.Business.BusinessManageClient;
using HZQR.Common;
using static AlsaRen.Common.RealEstate_ExpandEnumerableClass;

#endregion

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTHelper
    {
        #region Methods

        /// <summary>
        /// The constructor sets no state, so creating an instance has no side effects; other
        /// partial parts hold any members.
        /// </summary>
        public BUSINESSPROJECTHelper()
        {
        }

        #endregion
    }
}
