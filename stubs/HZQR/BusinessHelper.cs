// Stand-in for the maker's helper library HZQR.Common.Common (no registry serves it): the business
// log of the platform, rows of PLATFORM_FRAMEWORK.T_BUSINESSLOG written through the caller's transaction.
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common.Models;
using SuperMap.RealEstate.ServiceModel;

namespace HZQR.Common.Common
{
    public static partial class BusinessHelper
    {
        private const string LogTable = "PLATFORM_FRAMEWORK.T_BUSINESSLOG";

        /// <summary>Adds a log row for a record (its type, id, table and owner schema), stamped with the current time.</summary>
        public static bool RecordBusinessLog(Transaction transaction, int businessLogType, int businessId, string tableName,
            string ownerName, string content, int? dataConsistency = null, int? checkState = null, string uniqueCode = null)
        {
            return RecordBusinessLog(transaction, new BusinessLogModel
            {
                BUSINESSLOG_TYPE = businessLogType,
                BUSINESS_ID = businessId,
                TABLE_NAME = tableName,
                OWNER_NAME = ownerName,
                BUSINESSLOG_CONTENT = content,
                DATA_CONSISTENCY = (short?)dataConsistency,
                CHECK_STATE = (short?)checkState,
                UNIQUECODE = uniqueCode
            });
        }

        /// <summary>Adds the log row; the id comes from SEQ_BUSINESSLOG and an unset OPERATE_DATE is now.</summary>
        public static bool RecordBusinessLog(Transaction transaction, BusinessLogModel log)
        {
            if (log.BUSINESSLOG_ID == null)
                log.BUSINESSLOG_ID = Convert.ToInt32(transaction.ExecuteScalar("SELECT PLATFORM_FRAMEWORK.SEQ_BUSINESSLOG.NEXTVAL FROM DUAL"));
            if (log.OPERATE_DATE == null)
                log.OPERATE_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            var values = typeof(BusinessLogModel).GetProperties()
                .Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(log, null))).Where(v => v.Value != null).ToList();
            string sql = "INSERT INTO " + LogTable + " (" + string.Join(",", values.Select(v => v.Key)) + ") VALUES ("
                + string.Join(",", values.Select(v => "@" + v.Key)) + ")";
            return transaction.ExecuteNonQuery(sql, values.ToDictionary(v => v.Key, v => v.Value)) > 0;
        }

        /// <summary>Sets the content, consistency and check state (and the time) of the log rows of the record; false when it has none.</summary>
        public static bool UpdateBusinessLogCheckState(Transaction transaction, int businessLogType, int businessId, string tableName,
            string ownerName, string content, int dataConsistency, int checkState)
        {
            string sql = "UPDATE " + LogTable + " SET BUSINESSLOG_CONTENT = @content, DATA_CONSISTENCY = @consistency, CHECK_STATE = @state, OPERATE_DATE = @now"
                + " WHERE BUSINESSLOG_TYPE = @type AND BUSINESS_ID = @id AND TABLE_NAME = @tableName AND OWNER_NAME = @owner";
            return transaction.ExecuteNonQuery(sql, new Dictionary<string, object>
            {
                { "content", content }, { "consistency", dataConsistency }, { "state", checkState },
                { "now", long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss")) }, { "type", businessLogType },
                { "id", businessId }, { "tableName", tableName }, { "owner", ownerName }
            }) > 0;
        }
    }
}
