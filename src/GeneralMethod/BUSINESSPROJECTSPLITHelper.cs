/*
 * Gives callers a shorter way to fetch a BUSINESSPROJECTSPLITModel list within a transaction,
 * without the ref count and totals record.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Finance.Storage.Business.FinanceSituation;
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// 方法类的重载，不用返回汇总的项
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BUSINESSPROJECTSPLITModel> GetBUSINESSPROJECTSPLITList(Transaction transaction, SearchModel<BUSINESSPROJECTSPLITModel> searchModel)
        {
            // These locals only give the ref parameters storage; any count or totals the full
            // overload writes into them are dropped on return.
            int total = 0;
            BUSINESSPROJECTSPLITModel totalInfo = new BUSINESSPROJECTSPLITModel();
            // The full overload's list is returned as is.
            return GetBUSINESSPROJECTSPLITList(transaction, ref total, searchModel, ref totalInfo);
        }
    }
}
