/*
 * Gives the partial helper class a public parameterless constructor that performs no
 * initialization.
 */
#region

using AlsaRen.Common.Model;
using HZQR.Common;

#endregion

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTHelper
    {
        #region Methods

        public BUSINESSPROJECTHelper()
        {
        }

        #endregion
    }
}
