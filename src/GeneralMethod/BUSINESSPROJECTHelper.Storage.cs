using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using HZQR.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Storage steps of the monthly project revenue (T_PROJECTREVENUE) and of the account warnings
    /// (T_ACCOUNTWARNING).
    /// </summary>
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>The amounts of a month's project revenue row that carry figures from other rows.</summary>
        private static readonly string[] ProjectRevenueAmounts =
        {
            "REVENUE_AMOUNT", "REVENUE_AMOUNT_A", "REVENUE_AMOUNT_B", "MOBILEPAY_AMOUNT", "MOBILEPAY_AMOUNT_A", "MOBILEPAY_AMOUNT_B",
            "CASHPAY_AMOUNT", "CASHPAY_AMOUNT_A", "CASHPAY_AMOUNT_B", "CASH_CORRECT", "CASH_CORRECT_A", "CASH_CORRECT_B",
            "MOBILE_CORRECT", "MOBILE_CORRECT_A", "MOBILE_CORRECT_B"
        };

        /// <summary>Adds each amount of the other row (the previous month's, or the separately stored mobile figures) onto outrow; empty counts as 0.</summary>
        private static void AccumulateLastMonth(DataRow outrow, DataRow addRow)
        {
            foreach (string column in ProjectRevenueAmounts)
            {
                if (!outrow.Table.Columns.Contains(column) || !addRow.Table.Columns.Contains(column)) continue;
                outrow[column] = outrow[column].TryParseToDecimal() + addRow[column].TryParseToDecimal();
            }
        }

        /// <summary>
        /// The statement that stores the row in PLATFORM_DASHBOARD.T_PROJECTREVENUE: an UPDATE by
        /// PROJECTREVENUE_ID for a row read from the table, else an INSERT with a new id from
        /// SEQ_PROJECTREVENUE and state 1 (the live record of the month).
        /// </summary>
        private static string StorageProjectRevenue(DataRow outrow)
        {
            const string table = "PLATFORM_DASHBOARD.T_PROJECTREVENUE";
            const string key = "PROJECTREVENUE_ID";
            var columns = outrow.Table.Columns.Cast<DataColumn>().Where(c => !c.ColumnName.Equals(key, StringComparison.OrdinalIgnoreCase)).ToList();
            if (outrow.RowState != DataRowState.Detached && outrow[key].ToString() != "")
            {
                return "UPDATE " + table + " SET " + string.Join(",", columns.Select(c => c.ColumnName + " = " + SqlValue(outrow[c]))) +
                    " WHERE " + key + " = " + SqlValue(outrow[key]);
            }
            if (outrow.Table.Columns.Contains("PROJECTREVENUE_STATE") && outrow["PROJECTREVENUE_STATE"].ToString() == "")
            {
                outrow["PROJECTREVENUE_STATE"] = 1;
            }
            var filled = columns.Where(c => !(outrow[c] is DBNull)).ToList();
            return "INSERT INTO " + table + " (" + key + (filled.Count > 0 ? "," : "") + string.Join(",", filled.Select(c => c.ColumnName)) +
                ") VALUES (PLATFORM_DASHBOARD.SEQ_PROJECTREVENUE.NEXTVAL" + (filled.Count > 0 ? "," : "") +
                string.Join(",", filled.Select(c => SqlValue(outrow[c]))) + ")";
        }

        /// <summary>A cell as an Oracle literal: text quoted, numbers invariant, dates through TO_DATE.</summary>
        private static string SqlValue(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is DateTime) return "TO_DATE('" + ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY/MM/DD HH24:MI:SS')";
            if (value is string) return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is bool) return (bool)value ? "1" : "0";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores the warnings of a run in PLATFORM_DASHBOARD.T_ACCOUNTWARNING, each with the cost
        /// settings of the run, and writes the run's settings to the day's log.
        /// </summary>
        private static void StorageData(Transaction transaction, List<AccountWarningModel> dataList, string strParam, decimal CostRate,
            decimal LaboursCount, decimal LaboursWage, decimal DepreciationExpense, int DepreciationYear, decimal OtherExpense)
        {
            var dal = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable shape = dal.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_ACCOUNTWARNING WHERE 1 = 0");
            var properties = typeof(AccountWarningModel).GetProperties().Where(p => p.CanRead && shape.Columns.Contains(p.Name) &&
                !p.Name.Equals("ACCOUNTWARNING_ID", StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (AccountWarningModel model in dataList)
            {
                model.COST_RATE = CostRate;
                model.LABOURS_COUNT = LaboursCount;
                model.LABOURS_WAGE = LaboursWage;
                model.DEPRECIATION_EXPENSE = DepreciationExpense;
                model.DEPRECIATION_YEAR = DepreciationYear;
                model.OTHER_EXPENSE = OtherExpense;
                var parameters = new Dictionary<string, object>();
                foreach (var property in properties)
                {
                    object value = property.GetValue(model);
                    // Date text goes to a DATE column as a date and to a number column as
                    // yyyyMMddHHmmss, as SynchroACCOUNTWARNING stores it.
                    Type type = shape.Columns[property.Name].DataType;
                    if (value is string && type != typeof(string))
                    {
                        DateTime? date = ((string)value).TryParseToDateTime();
                        value = type == typeof(DateTime) ? (object)date : date.HasValue ? (object)long.Parse(date.Value.ToString("yyyyMMddHHmmss")) : value;
                    }
                    parameters.Add(property.Name, value);
                }
                dal.ExecuteNonQuery("INSERT INTO PLATFORM_DASHBOARD.T_ACCOUNTWARNING (ACCOUNTWARNING_ID" +
                    string.Concat(properties.Select(p => "," + p.Name)) + ") VALUES (PLATFORM_DASHBOARD.SEQ_ACCOUNTWARNING.NEXTVAL" +
                    string.Concat(properties.Select(p => ",@" + p.Name)) + ")", parameters);
            }
            LogUtil.WriteLog(null, "【固化经营项目预警数据】" + dataList.Count + "条，参数：" + strParam, DateTime.Now.ToString("yyyyMMdd") + "_SolidAccountWarning");
        }
    }
}
