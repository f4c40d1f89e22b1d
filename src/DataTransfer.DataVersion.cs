using System;
using System.Collections.Generic;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        /// <summary>
        /// Stamps the data version of a table for a service area (or a province, whose code stands
        /// in the SERVERPARTCODE column) in HIGHWAY_EXCHANGE.T_DATAVERSION, so that the tills
        /// download the table again; adds the row when there is none.
        /// </summary>
        public static void UpdateDataVersion(Transaction transaction, string serverpartCode, string tableName, DateTime dataVersion)
        {
            var parameters = new Dictionary<string, object>
            {
                { "code", serverpartCode }, { "tableName", tableName }, { "version", dataVersion.ToString("yyyy/MM/dd HH:mm:ss") }
            };
            if (transaction.ExecuteNonQuery(@"UPDATE HIGHWAY_EXCHANGE.T_DATAVERSION SET DATAVERSION = TO_DATE(@version,'YYYY/MM/DD HH24:MI:SS')
                    WHERE SERVERPARTCODE = @code AND TABLENAME = @tableName AND SHOPCODE IS NULL AND MACHINECODE IS NULL", parameters) == 0)
            {
                transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (DATAVERSION_ID,SERVERPARTCODE,TABLENAME,DATAVERSION)
                    VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,@code,@tableName,TO_DATE(@version,'YYYY/MM/DD HH24:MI:SS'))", parameters);
            }
        }
    }
}
