/*
 * Builds one SQL query joining end-of-account rows with service area and shop tables, optionally
 * narrowed to a single day, and runs it through the caller's transaction to return a DataTable.
 */
using System;
using System.Data;

using SuperMap.RealEstate.ServiceModel;
using SellDataModel = SuperMap.RealEstate.HighWay.SellData.Model;
using SellDataReferences = SuperMap.RealEstate.HighWay.SellData.References;
using SellDataInterface = SuperMap.RealEstate.HighWay.SellData.Interface;
using SellDataBusiness = SuperMap.RealEstate.HighWay.SellData.Business;
using StorageModel = SuperMap.RealEstate.HighWay.Storage.Model;
using StorageReferences = SuperMap.RealEstate.HighWay.Storage.References;
using StorageInterface = SuperMap.RealEstate.HighWay.Storage.Interface;
using StorageBusiness = SuperMap.RealEstate.HighWay.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    public class RevenuePush
    {
        public static DataTable GetRevenuePushList(Transaction transaction, string pushProvinceCode = "", string Statistics_Date = "")
        {
            string queryCondition = "";
            // A null, empty or whitespace date leaves the condition empty, so rows from every date
            // are returned.
            if (!string.IsNullOrWhiteSpace(Statistics_Date))
            {
                // Keeps only the text before the first space, dropping any time part, and doubles
                // single quotes because the value is spliced into a SQL literal.
                string statisticsDay = Statistics_Date.Split(' ')[0].Replace("'", "''");
                // The range from that day's start to the next day's start matches any time on that
                // date; the input must be year/month/day with slashes.
                queryCondition += " AND STATISTICS_DATE >= TO_DATE('" + statisticsDay + "','YYYY/MM/DD') AND STATISTICS_DATE < TO_DATE('" + statisticsDay + "','YYYY/MM/DD') + 1";
            }
            // Only valid rows with the fixed province code are kept; MOBILEPAYMENT is derived as
            // CASHPAY minus CASH.
            string sqlStr = @"SELECT 
	                A.SERVERPART_NAME,A.SHOPNAME,A.ENDACCOUNT_DATE,A.CASHPAY,
	                A.TICKETCOUNT,A.TOTALCOUNT,A.TOTALOFFAMOUNT,A.DIFFERENT_PRICE,
	                A.CASHPAY - A.CASH AS MOBILEPAYMENT,
	                B.SPREGIONTYPE_NAME,C.BUSINESS_TRADENAME,C.BRAND_NAME 
                FROM
	                HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP A,
	                HIGHWAY_STORAGE.T_SERVERPART B,
	                HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                WHERE
	                A.PROVINCE_CODE = 3544 AND A.VALID = 1 AND 
	                A.SERVERPART_ID = B.SERVERPART_ID AND 
	                B.SERVERPART_ID  = C.SERVERPART_ID AND 
	                A.SHOPCODE = C.SHOPCODE" + queryCondition;

            // The business object is created on the caller's transaction.
            return new SellDataBusiness.ENDACCOUNT_TEMP(transaction).ExecuteDataTable(sqlStr, null, 0, 0);
        }
    }
}
