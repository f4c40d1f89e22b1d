// Stand-in for the maker's helper library HZQR.Common.Common (no registry serves it): a business log
// row (PLATFORM_FRAMEWORK.T_BUSINESSLOG) checked again by its id, as the balance checks of the
// mobile payments do.
using System;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;

namespace HZQR.Common.Common
{
    public static partial class BusinessHelper
    {
        /// <summary>
        /// Sets the content, consistency and check state, the daily amount and the day-end id of
        /// the log row businessLogId, counts the check and stamps the time; false when no row has that id.
        /// </summary>
        public static bool UpdateBusinessLogCheckState(Transaction transaction, int businessLogId, string content, int dataConsistency,
            int checkState, decimal dailyAmount, int endaccountId)
        {
            string sql = "UPDATE " + LogTable + " SET BUSINESSLOG_CONTENT = @content, DATA_CONSISTENCY = @consistency, CHECK_STATE = @state,"
                + " DAILY_AMOUNT = @amount, ENDACCOUNT_ID = @endaccount, CHECK_COUNT = NVL(CHECK_COUNT, 0) + 1, OPERATE_DATE = @now"
                + " WHERE BUSINESSLOG_ID = @id";
            return transaction.ExecuteNonQuery(sql, new Dictionary<string, object>
            {
                { "content", content }, { "consistency", dataConsistency }, { "state", checkState }, { "amount", dailyAmount },
                { "endaccount", endaccountId }, { "now", long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss")) }, { "id", businessLogId }
            }) > 0;
        }
    }
}
