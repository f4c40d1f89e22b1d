/*
 * Lists project warnings from CONTRACT_STORAGE.T_PROJECTWARNING for paged search screens.
 * GetPROJECTWARNINGList builds a WHERE clause from the search model through OperationDataHelper
 * and adds the id lists, the warning-date range and the name filters itself. It loads every
 * matching row, then sorts and pages in memory, and maps each kept row with BindDataRowToModel.
 * That mapper copies columns onto same-named model properties and turns the DateFields columns
 * into date text. NumberList reduces the id lists to whole numbers so they can be written into the
 * SQL text directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 经营项目预警（CONTRACT_STORAGE.T_PROJECTWARNING）
    /// </summary>
    public class PROJECTWARNINGHelper
    {
        /// <summary>Date columns of the warning; SWITCH_DATE holds yyyyMMddHHmmss numbers.</summary>
        private static readonly string[] DateFields = { "STARTDATE", "ENDDATE", "WARNING_DATE", "COMPACT_STARTDATE", "COMPACT_ENDDATE", "SWITCH_DATE" };

        /// <summary>
        /// The warnings that match the search model's set columns (and its SERVERPART_IDS,
        /// PROJECTWARNING_STATES and WARNING_DATE range), the shop name and project name (parts of
        /// them), sorted by SortStr, page PageIndex of PageSize rows; TotalCount is the count before paging.
        /// </summary>
        public static List<PROJECTWARNINGModel> GetPROJECTWARNINGList(Transaction transaction, ref int TotalCount,
            SearchModel<PROJECTWARNINGModel> searchModel, string ServerpartShopName = "", string BusinessProjectName = "")
        {
            // Each filter below adds its clause and its @name value together, so this dictionary
            // always matches the @names used in where.
            var parameters = new Dictionary<string, object>();
            var where = new List<string>();
            PROJECTWARNINGModel search = searchModel.SearchParameter;
            if (search != null)
            {
                string whereSql = OperationDataHelper<PROJECTWARNINGModel>.GetWhereSQL(search, searchModel.QueryType, "",
                    "SERVERPART_IDS", "PROJECTWARNING_STATES", "WARNING_DATE", "WARNING_DATE_Start", "WARNING_DATE_End", "MerchantRatio", "DealMark",
                    "STARTDATE", "ENDDATE", "COMPACT_STARTDATE", "COMPACT_ENDDATE", "SWITCH_DATE");
                // An empty result adds nothing, so a search model with no set fields does not
                // narrow the query.
                if (whereSql != "") where.Add(whereSql);
                // The id list is reduced by NumberList and spliced into the SQL. For example, "12,
                // 7,x" becomes IN (12,7), and a list with no valid number gives IN (NULL), which
                // matches no row.
                if (!string.IsNullOrWhiteSpace(search.SERVERPART_IDS)) where.Add("SERVERPART_ID IN (" + NumberList(search.SERVERPART_IDS) + ")");
                if (!string.IsNullOrWhiteSpace(search.PROJECTWARNING_STATES)) where.Add("PROJECTWARNING_STATE IN (" + NumberList(search.PROJECTWARNING_STATES) + ")");
                DateTime? start = search.WARNING_DATE_Start.TryParseToDateTime(), end = search.WARNING_DATE_End.TryParseToDateTime();
                if (start.HasValue)
                {
                    where.Add("WARNING_DATE >= @start");
                    // The start is cut to midnight, so any time of day on the start day still
                    // includes that whole day.
                    parameters.Add("start", start.Value.Date);
                }
                if (end.HasValue)
                {
                    where.Add("WARNING_DATE < @end");
                    // The end moves to the next midnight and is compared with <, so Start at 15:00
                    // on day D and End on day E give >= D 00:00 and < (E+1) 00:00, which includes
                    // all of day E.
                    parameters.Add("end", end.Value.Date.AddDays(1));
                }
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopName))
            {
                where.Add("SERVERPARTSHOP_NAME LIKE @shopName");
                // The trimmed name is wrapped in % so it matches anywhere in the column; % or _
                // typed in the name still act as LIKE wildcards.
                parameters.Add("shopName", "%" + ServerpartShopName.Trim() + "%");
            }
            if (!string.IsNullOrWhiteSpace(BusinessProjectName))
            {
                where.Add("BUSINESSPROJECT_NAME LIKE @projectName");
                parameters.Add("projectName", "%" + BusinessProjectName.Trim() + "%");
            }
            // Every matching row is loaded before sorting and paging, so the query's cost does not
            // shrink with PageSize.
            DataTable table = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(
                "SELECT * FROM CONTRACT_STORAGE.T_PROJECTWARNING" + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : ""), parameters);
            if (!string.IsNullOrWhiteSpace(searchModel.SortStr))
            {
                // SortStr is a DataView sort expression (column names with optional ASC or DESC,
                // separated by commas) applied in memory; naming an unknown column throws here.
                table.DefaultView.Sort = searchModel.SortStr;
                // Table.Rows keeps its load order, so the sorted view is copied into a new table
                // for the paging below to see the sort.
                table = table.DefaultView.ToTable();
            }
            // Counted after filtering and before paging.
            TotalCount = table.Rows.Count;
            IEnumerable<DataRow> rows = table.Rows.Cast<DataRow>();
            // PageIndex starts at 1, and a zero or negative PageSize or PageIndex returns every
            // row. For example, PageIndex 3 with PageSize 20 skips 40 rows and returns rows 41 to
            // 60.
            if (searchModel.PageSize > 0 && searchModel.PageIndex > 0)
            {
                rows = rows.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize);
            }
            return rows.Select(BindDataRowToModel).ToList();
        }

        /// <summary>The row's columns on the model's properties of the same name; dates as date text.</summary>
        public static PROJECTWARNINGModel BindDataRowToModel(DataRow row)
        {
            var model = new PROJECTWARNINGModel();
            // Only writable properties whose name matches a column are filled; all others keep
            // their defaults.
            foreach (var property in typeof(PROJECTWARNINGModel).GetProperties().Where(p => p.CanWrite && row.Table.Columns.Contains(p.Name)))
            {
                object value = row[property.Name];
                // NULL and empty values are skipped, so such a column leaves the property at its
                // default rather than setting "".
                if (value is DBNull || value.ToString() == "") continue;
                if (property.PropertyType == typeof(string))
                {
                    // For DateFields, a DateTime value is first written as yyyy/MM/dd HH:mm:ss and
                    // any other value, such as a SWITCH_DATE number, as its text;
                    // TranslateDateTime then receives that text.
                    property.SetValue(model, DateFields.Contains(property.Name)
                        ? HZQR.Common.Common.Common.TranslateDateTime(value is DateTime ? ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss") : value.ToString())
                        : value.ToString());
                }
                else
                {
                    property.SetValue(model, SuperMap.RealEstate.ServiceModel.TableObject.ConvertTo(value, property.PropertyType));
                }
            }
            return model;
        }

        /// <summary>The whole numbers of a comma-separated list ("NULL" when there is none).</summary>
        private static string NumberList(string values)
        {
            // Entries are trimmed and kept only if long.TryParse accepts them, so "3, a, 5" gives
            // "3,5". Because only integers remain, the result can go straight into an IN list.
            var numbers = values.Split(',').Select(v => v.Trim()).Where(v => long.TryParse(v, out _)).ToList();
            // "NULL" keeps the IN (...) clause valid when nothing numeric was given, and it
            // matches no row instead of dropping the filter.
            return numbers.Count > 0 ? string.Join(",", numbers) : "NULL";
        }
    }
}
