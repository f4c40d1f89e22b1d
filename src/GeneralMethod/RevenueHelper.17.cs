/*
 * Gives the partial RevenueHelper class a public constructor that takes no arguments and does no
 * work.
 */
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.Finance.Running.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.HighWay.Running.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class RevenueHelper
    {
        /// <summary>
        /// Its body is empty, so creating an instance sets no state of its own.
        /// </summary>
        public RevenueHelper()
        {
        }
    }
}
