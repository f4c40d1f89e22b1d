// Stand-in for members of the framework's HighWay assemblies that the files call: the dictionary and
// paging helpers of SuperMap.RealEstate.HighWay.Storage.Business.CommonHelper, a paged shop query,
// and the upload codes of SuperMap.RealEstate.HighWay.Running.Enumeration.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.CoreFrameWork.Enums;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Web;

namespace SuperMap.RealEstate.HighWay.Storage.Business
{
    public static class CommonHelper
    {
        /// <summary>
        /// Widens values (the comma-separated enum values of one dictionary field) with the values of
        /// every descendant of the entry keyId. For a query (usage 1) entries of any status count, for
        /// other usages only valid ones; whereClause narrows the entries further.
        /// </summary>
        public static void GetSubFieldEnum(Transaction transaction, string fieldExplainId, int usage, ref string values, string keyId,
            string whereClause = "", DataTable source = null)
        {
            int explainId, rootId;
            if (!int.TryParse(fieldExplainId, out explainId) || !int.TryParse(keyId, out rootId)) return;
            DataTable entries = source ?? new FieldEnum(transaction).FillDataTable("WHERE FIELDEXPLAIN_ID = @id" +
                (string.IsNullOrWhiteSpace(whereClause) ? "" : " AND (" + whereClause + ")"), new Dictionary<string, object> { { "id", explainId } });
            var rows = entries.Rows.Cast<DataRow>().Where(r => usage == (int)FieldUsage.Query ||
                r["FIELDENUM_STATUS"].ToString() == ((int)FieldEnumStatus.有效).ToString()).ToList();
            var result = (values ?? "").Split(',').Select(v => v.Trim()).Where(v => v != "").ToList();
            var parents = new HashSet<string> { rootId.ToString() };
            for (bool added = true; added;)
            {
                added = false;
                foreach (DataRow row in rows)
                {
                    string id = row["FIELDENUM_ID"].ToString();
                    if (parents.Contains(id) || !parents.Contains(row["FIELDENUM_PID"].ToString())) continue;
                    parents.Add(id);
                    added = true;
                    string value = row["FIELDENUM_VALUE"].ToString();
                    if (!result.Contains(value)) result.Add(value);
                }
            }
            values = string.Join(",", result);
        }

        public static void GetSubFieldEnum(Transaction transaction, string fieldExplainId, FieldUsage usage, ref string values, string keyId,
            string whereClause = "", DataTable source = null)
        {
            GetSubFieldEnum(transaction, fieldExplainId, (int)usage, ref values, keyId, whereClause, source);
        }

        /// <summary>Page pageIndex (from 1) of pageSize rows in the table's view order; every row when either is unset.</summary>
        public static DataTable GetDataTableWithPageSize(DataTable table, int? pageSize, int? pageIndex)
        {
            return MobileServicePlatform.Business.CommonHelper.GetDataTableWithPageSize(table, pageSize ?? 0, pageIndex ?? 0);
        }
    }

    public partial class SERVERPARTSHOP
    {
        /// <summary>The shops matching the conditions (with or without WHERE), columns as listed, sorted, page pageIndex of pageSize.</summary>
        public static APIResult<SERVERPARTSHOP> GetSERVERPARTSHOPPageList(Transaction transaction, string fields, int pageIndex, int pageSize,
            string sortString, string whereSql)
        {
            var result = new APIResult<SERVERPARTSHOP>();
            try
            {
                var shop = new SERVERPARTSHOP(transaction);
                string where = (whereSql ?? "").Trim();
                if (where != "" && !where.StartsWith("WHERE", StringComparison.OrdinalIgnoreCase)) where = "WHERE " + where;
                string sql = "SELECT " + (string.IsNullOrWhiteSpace(fields) ? "*" : fields) + " FROM " + shop.TableName + " " + where +
                    (string.IsNullOrWhiteSpace(sortString) ? "" : " ORDER BY " + sortString);
                int skip = pageIndex > 1 && pageSize > 0 ? (pageIndex - 1) * pageSize : 0;
                foreach (DataRow row in shop.ExecuteDataTable(sql, null, skip, pageSize == int.MaxValue ? 0 : Math.Max(pageSize, 0)).Rows)
                {
                    var item = new SERVERPARTSHOP(transaction);
                    item.Load(row);
                    result.Data.Add(item);
                }
                result.AjaxStatus = true;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
    }
}

namespace SuperMap.RealEstate.HighWay.Running.Enumeration
{
    /// <summary>Kind of data a till uploads: 0 the old closing model, 1 the new one.</summary>
    public enum DataUpLoadType
    {
        ENDACCOUNT_FINISHED = 0,
        NEWENDACCOUNT_FINISHED = 1
    }

    /// <summary>FLAG of an uploaded closing: 1 a closing, 2 a daily closing, 5 an audit.</summary>
    public enum EndAccountType
    {
        NORMAL_SAVE = 1,
        ENDACCOUNT_DAILY_SAVE = 2,
        CHECK_SAVE = 5
    }

    /// <summary>FLAG of an audit entered afterwards.</summary>
    public enum CheckAccountFLAG
    {
        CHECK_INSERT = 6
    }
}
