using Coop.Merchant.Business;
using Finance.Running.Model;
using ExchangeData.Business;
using ExchangeData.Model;
using Finance.Running.Business;
using Coop.Merchant.Model;
using HighWay.Running.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class RevenueHelper
    {
        /// <summary>
        /// Parameterless constructor that sets no state, so an instance can be created without any
        /// arguments.
        /// </summary>
        public RevenueHelper()
        {
        }
    }
}
