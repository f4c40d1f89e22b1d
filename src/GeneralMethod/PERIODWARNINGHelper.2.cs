/*
 * Saves one period-warning record into PLATFORM_DASHBOARD.T_PERIODWARNING through a business
 * object bound to the caller's transaction. Optional date strings are converted to yyyyMMdd text
 * or the literal NULL. An extra column list is also prepared, and OperationDataHelper builds the
 * SQL from the model. A record with an ID is updated only if that row already exists. A record
 * without an ID first takes a value from SEQ_PERIODWARNING and is then inserted.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERIODWARNINGHelper
    {
        /// <summary>
        /// 同步二级经营效益预警信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="periodwarningModel"></param>
        /// <returns></returns>
        public static bool SynchroPERIODWARNING(Transaction transaction, PERIODWARNINGModel periodwarningModel)
        {
            bool isSuccess = true;
            string strExcuteSQL;
            // Extra column names handed to GetTableExcuteSQL together with the model; how each is
            // treated is decided inside that helper.
            List<string> colList = new List<string>();
            // Maps each date column to text that is already formatted, so the helper receives
            // either a yyyyMMdd string or the word NULL rather than a DateTime.
            Dictionary<string, string> dateList = new Dictionary<string, string>();
            string baseTableName = "PLATFORM_DASHBOARD.T_PERIODWARNING";
            string PrimaryKey = "PERIODWARNING_ID";
            string SEQName = "SEQ_PERIODWARNING";
            CATERINGGROSSMARGIN br = new CATERINGGROSSMARGIN(transaction);
            colList.Add("WARNING_TYPES");
            colList.Add("BUSINESSPROJECT_IDS");
            colList.Add("SERVERPART_IDS");
            colList.Add("SERVERPARTSHOP_IDS");
            colList.Add("BUSINESS_STATES");
            colList.Add("BUSINESS_TRADES");
            colList.Add("MERCHANTS_IDS");
            colList.Add("PROJECT_ENDDATE_Start");
            colList.Add("PROJECT_ENDDATE_End");
            colList.Add("SHOPROYALTY_IDS");
            colList.Add("ENDDATE_Start");
            colList.Add("ENDDATE_End");
            colList.Add("PERIOD_PROGRESS");
            colList.Add("GUARANTEED_PROGRESS");
            if (!string.IsNullOrWhiteSpace(periodwarningModel.PROJECT_STARTDATE))
            {
                // For example, "2024-03-05 10:00" becomes "20240305"; text that DateTime.Parse
                // cannot read throws before any SQL is executed.
                dateList.Add("PROJECT_STARTDATE", DateTime.Parse(periodwarningModel.PROJECT_STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                dateList.Add("PROJECT_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(periodwarningModel.PROJECT_ENDDATE))
            {
                dateList.Add("PROJECT_ENDDATE", DateTime.Parse(periodwarningModel.PROJECT_ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                dateList.Add("PROJECT_ENDDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(periodwarningModel.STARTDATE))
            {
                dateList.Add("STARTDATE", DateTime.Parse(periodwarningModel.STARTDATE).ToString("yyyyMMdd"));
            }
            else
            {
                dateList.Add("STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(periodwarningModel.ENDDATE))
            {
                dateList.Add("ENDDATE", DateTime.Parse(periodwarningModel.ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                dateList.Add("ENDDATE", "NULL");
            }
            // Stamped with local server time on both the update and the insert path.
            periodwarningModel.RECORD_DATE = DateTime.Now;
            if (periodwarningModel.PERIODWARNING_ID != null)//更新同步
            {
                // The ID is placed straight into the clause, so ID 42 gives " WHERE
                // PERIODWARNING_ID = 42".
                string PrimaryWhere = $" WHERE {PrimaryKey} = {periodwarningModel.PERIODWARNING_ID.ToString()}";
                string IsIDExistSql = $"SELECT * FROM {baseTableName}" + PrimaryWhere;
                // An ID with no matching row returns false and writes nothing, instead of being
                // turned into an insert.
                if (br.ExecuteDataTable(IsIDExistSql).Rows.Count <= 0)
                {
                    return false;
                }
                strExcuteSQL = OperationDataHelper<PERIODWARNINGModel>.GetTableExcuteSQL(periodwarningModel, 1, baseTableName, PrimaryKey, SEQName, dateList, colList, PrimaryWhere);
            }
            else//新增同步
            {
                // The next sequence value is read before the insert SQL is built, so the model
                // carries its new ID and the caller can read it after the call.
                DataTable dt = br.ExecuteDataTable($"SELECT {SEQName}.NEXTVAL FROM DUAL");
                periodwarningModel.PERIODWARNING_ID = dt.Rows[0][0].TryParseToInt();
                strExcuteSQL = OperationDataHelper<PERIODWARNINGModel>.GetTableExcuteSQL(periodwarningModel, 0, baseTableName, PrimaryKey, SEQName, dateList, colList);
            }
            br.ExecuteNonQuery(strExcuteSQL);
            // True whenever ExecuteNonQuery returns; a failure there surfaces as an exception, not
            // as false.
            return isSuccess;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PERIODWARNINGId"></param>
        /// <returns></returns>
        public static bool DeletePERIODWARNING(Transaction transaction, int? PERIODWARNINGId)
        {
            bool isSuccess = false;
            return isSuccess;
        }
    }
}
