/*
 * Gives the helpers one place to write a business log entry within the caller's transaction,
 * either from separate values or from a ready BusinessLogModel, and to update an entry's check
 * state. An entry is named either by the same values as a new entry or by a log id, which comes
 * with a daily amount and an endaccount id.
 */
using HZQR.Common.Models;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common
{
    // The business log (PLATFORM_FRAMEWORK.T_BUSINESSLOG) as the helpers of this namespace call it;
    // each call hands on to HZQR.Common.Common.BusinessHelper.
    public partial class BusinessHelper
    {
        /// <summary>
        /// A null dataConsistency or checkState is passed on unchanged.
        /// </summary>
        public static bool RecordBusinessLog(Transaction transaction, int businessLogType, int businessId, string tableName,
            string ownerName, string content, int? dataConsistency = null, int? checkState = null)
        {
            return HZQR.Common.Common.BusinessHelper.RecordBusinessLog(transaction, businessLogType, businessId, tableName, ownerName,
                content, dataConsistency, checkState);
        }

        public static bool RecordBusinessLog(Transaction transaction, BusinessLogModel log)
        {
            return HZQR.Common.Common.BusinessHelper.RecordBusinessLog(transaction, log);
        }

        /// <summary>
        /// Unlike the recording overload, this one requires dataConsistency and checkState.
        /// </summary>
        public static bool UpdateBusinessLogCheckState(Transaction transaction, int businessLogType, int businessId, string tableName,
            string ownerName, string content, int dataConsistency, int checkState)
        {
            return HZQR.Common.Common.BusinessHelper.UpdateBusinessLogCheckState(transaction, businessLogType, businessId, tableName,
                ownerName, content, dataConsistency, checkState);
        }

        public static bool UpdateBusinessLogCheckState(Transaction transaction, int businessLogId, string content, int dataConsistency,
            int checkState, decimal dailyAmount, int endaccountId)
        {
            return HZQR.Common.Common.BusinessHelper.UpdateBusinessLogCheckState(transaction, businessLogId, content, dataConsistency,
                checkState, dailyAmount, endaccountId);
        }
    }
}
