/*
 * Lists, reads, saves and soft-deletes monthly rows of HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH through
 * an ENDACCOUNT built on the caller's transaction. The list query builds a WHERE clause from the
 * search model and loads every matching row. It then applies the keyword filter, sort, count and
 * paging to the DataTable in memory, and maps each remaining row with BindDataRowToModel; the
 * detail lookup uses the same mapper. Saving updates a row when the model carries an existing id,
 * or takes a new id from a sequence and inserts. The statistics month is stored and compared as a
 * yyyyMM number.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using HZQR.Common.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public class SECTIONFLOWMONTHHelper
    {
        public static List<SECTIONFLOWMONTHModel> GetSECTIONFLOWMONTHList(Transaction transaction, ref int TotalCount, SearchModel<SECTIONFLOWMONTHModel> searchModel)
        {
            List<SECTIONFLOWMONTHModel> list = new List<SECTIONFLOWMONTHModel>();
            string whereSQL = "";
            string wherekeyWord = "";
            if (searchModel.SearchParameter != null)
            {
                whereSQL = OperationDataHelper<SECTIONFLOWMONTHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS", "STATISTICS_MONTH_Start", "STATISTICS_MONTH_End" });
                //组装where中的sql（其中做了权限过滤）
                if (whereSQL != "")
                {
                    // The WHERE keyword is added only when the clause is not empty, so each later
                    // condition checks for an empty string to choose between WHERE and AND.
                    whereSQL = " WHERE " + whereSQL;
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Entries are trimmed and only integer ones are kept, so "12, x ,34" becomes
                    // "12,34".
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',')
                        .Select(id => id.Trim()).Where(id => int.TryParse(id, out _)));
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + serverpartIds + ")";
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
                {
                    // The start date is reduced to a yyyyMM number, so "2023-03-15" gives
                    // STATISTICS_MONTH >= 202303 and the whole of March is included. Text that
                    // DateTime.Parse cannot read throws a FormatException.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
                {
                    // The end date is also cut to its month, so "2023-06-01" gives
                    // STATISTICS_MONTH <= 202306 and all of June is kept.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
                }
            }
            ENDACCOUNT asENDACCOUNT = new ENDACCOUNT(transaction);
            // Every row that matches the SQL conditions is loaded here; the keyword filter,
            // sorting and paging below all work on this DataTable.
            DataTable result = asENDACCOUNT.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH" + whereSQL);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma list of column names, and each name becomes a LIKE test joined by
                // "or". Key "SERVERPART_NAME,SERVERPART_REGION" with Value "East" gives
                // "SERVERPART_NAME like '%East%' or SERVERPART_REGION like '%East%'".
                var keys = searchModel.keyWord.Key.Split(',');
                // Single quotes are doubled so the value stays inside the quoted literal of the
                // RowFilter expression; a null value becomes empty, giving '%%'.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var key in keys)
                {
                    wherekeyWord = wherekeyWord + (wherekeyWord == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            if (wherekeyWord != "") { result.DefaultView.RowFilter = wherekeyWord; }
            // SortStr goes straight into DataView.Sort, so it must name columns of the table.
            result.DefaultView.Sort = searchModel.SortStr;
            // ToTable turns the filtered and sorted view into a new table, so TotalCount counts
            // the rows after the keyword filter and before paging.
            result = result.DefaultView.ToTable();
            TotalCount = result.Rows.Count;
            // Paging comes after the total is taken, so TotalCount reports every match while the
            // list holds one page.
            result = CommonHelper.GetDataTableWithPageSize(result, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in result.Rows)
            {
                SECTIONFLOWMONTHModel sectionflowmonthModel = new SECTIONFLOWMONTHModel();
                BindDataRowToModel(row, sectionflowmonthModel);
                list.Add(sectionflowmonthModel);
            }
            return list;
        }

        /// <summary>
        /// Copies one table row into the model. The row must contain every column named here, or
        /// the DataRow indexer throws. Numeric and date fields are set only when the column text is
        /// not empty, so a DBNull value leaves that property as it was. String columns are always
        /// set, and DBNull becomes "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drSECTIONFLOWMONTH, SECTIONFLOWMONTHModel sectionflowmonthModel)
        {
            if (drSECTIONFLOWMONTH["SERVERPART_ID"].ToString() != "")
            {
                sectionflowmonthModel.SERVERPART_ID = drSECTIONFLOWMONTH["SERVERPART_ID"].TryParseToInt(0);
            }
            sectionflowmonthModel.SERVERPART_NAME = drSECTIONFLOWMONTH["SERVERPART_NAME"].ToString();
            sectionflowmonthModel.SERVERPART_REGION = drSECTIONFLOWMONTH["SERVERPART_REGION"].ToString();
            if (drSECTIONFLOWMONTH["SECTIONFLOW_NUM"].ToString() != "")
            {
                sectionflowmonthModel.SECTIONFLOW_NUM = drSECTIONFLOWMONTH["SECTIONFLOW_NUM"].TryParseToInt(0);
            }
            if (drSECTIONFLOWMONTH["SERVERPART_FLOW"].ToString() != "")
            {
                sectionflowmonthModel.SERVERPART_FLOW = drSECTIONFLOWMONTH["SERVERPART_FLOW"].TryParseToInt(0);
            }
            if (!string.IsNullOrWhiteSpace(drSECTIONFLOWMONTH["STATISTICS_MONTH"].ToString()))
            {
                // The stored value is yyyyMM text, and TranslateDateTime converts it for the
                // model.
                sectionflowmonthModel.STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(drSECTIONFLOWMONTH["STATISTICS_MONTH"].ToString());
            }
            if (drSECTIONFLOWMONTH["STATISTICS_DAYS"].ToString() != "")
            {
                sectionflowmonthModel.STATISTICS_DAYS = drSECTIONFLOWMONTH["STATISTICS_DAYS"].TryParseToShort(0);
            }
            if (!string.IsNullOrWhiteSpace(drSECTIONFLOWMONTH["OPERATE_DATE"].ToString()))
            {
                sectionflowmonthModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(drSECTIONFLOWMONTH["OPERATE_DATE"].ToString());
            }
            sectionflowmonthModel.SECTIONFLOW_DESC = drSECTIONFLOWMONTH["SECTIONFLOW_DESC"].ToString();
            if (drSECTIONFLOWMONTH["SECTIONFLOWMONTH_ID"].ToString() != "")
            {
                sectionflowmonthModel.SECTIONFLOWMONTH_ID = drSECTIONFLOWMONTH["SECTIONFLOWMONTH_ID"].TryParseToInt(0);
            }
            if (drSECTIONFLOWMONTH["MINVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowmonthModel.MINVEHICLE_COUNT = drSECTIONFLOWMONTH["MINVEHICLE_COUNT"].TryParseToInt(0);
            }
            if (drSECTIONFLOWMONTH["MEDIUMVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowmonthModel.MEDIUMVEHICLE_COUNT = drSECTIONFLOWMONTH["MEDIUMVEHICLE_COUNT"].TryParseToInt(0);
            }
            if (drSECTIONFLOWMONTH["LARGEVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowmonthModel.LARGEVEHICLE_COUNT = drSECTIONFLOWMONTH["LARGEVEHICLE_COUNT"].TryParseToInt(0);
            }
            if (drSECTIONFLOWMONTH["NEWENERGYVEHICLE_COUNT"].ToString() != "")
            {
                sectionflowmonthModel.NEWENERGYVEHICLE_COUNT = drSECTIONFLOWMONTH["NEWENERGYVEHICLE_COUNT"].TryParseToInt(0);
            }
            if (drSECTIONFLOWMONTH["SECTIONFLOWMONTH_STATE"].ToString() != "")
            {
                sectionflowmonthModel.SECTIONFLOWMONTH_STATE = drSECTIONFLOWMONTH["SECTIONFLOWMONTH_STATE"].TryParseToShort(0);
            }
            if (drSECTIONFLOWMONTH["HOLIDAY_TYPE"].ToString() != "")
            {
                sectionflowmonthModel.HOLIDAY_TYPE = drSECTIONFLOWMONTH["HOLIDAY_TYPE"].TryParseToShort(0);
            }
            if (drSECTIONFLOWMONTH["SECTIONFLOW_DAYS"].ToString() != "") {
                sectionflowmonthModel.SECTIONFLOW_DAYS = drSECTIONFLOWMONTH["SECTIONFLOW_DAYS"].TryParseToInt(0);
            }
            if (drSECTIONFLOWMONTH["VEHICLE_AMOUNT"].ToString() != "") {
                sectionflowmonthModel.VEHICLE_AMOUNT = drSECTIONFLOWMONTH["VEHICLE_AMOUNT"].TryParseToDouble(0d);
            }
        }

        /// <summary>
        /// When no row has the id, a new model with no fields set is returned instead of null.
        /// </summary>
        public static SECTIONFLOWMONTHModel GetSECTIONFLOWMONTHDetail(Transaction transaction, int SECTIONFLOWMONTHId)
        {
            SECTIONFLOWMONTHModel model = new SECTIONFLOWMONTHModel();
            string whereSQL = "WHERE SECTIONFLOWMONTH_ID = " + SECTIONFLOWMONTHId;
            ENDACCOUNT asENDACCOUNT = new ENDACCOUNT(transaction);
            DataTable dt = asENDACCOUNT.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH " + whereSQL);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }

        /// <summary>
        /// Saves the model as an update or an insert. FieldFunctions gives the text to write for
        /// the two date columns, and modelFields lists search-only properties that are not table
        /// columns.
        /// </summary>
        public static bool SynchroSECTIONFLOWMONTH(Transaction transaction, SECTIONFLOWMONTHModel sectionflowmonthModel)
        {
            bool result = true;
            ENDACCOUNT asENDACCOUNT = new ENDACCOUNT(transaction);
            string sqlStr;
            List<string> modelFields = new List<string>();
            Dictionary<string, string> FieldFunctions = new Dictionary<string, string>();
            string tableName = "HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH";
            string pkName = "SECTIONFLOWMONTH_ID";
            string seqName = "SEQ_SECTIONFLOWMONTH";
            #region 新增需排除的字段              
            modelFields.Add("SERVERPART_IDS");
            modelFields.Add("STATISTICS_MONTH_Start");
            modelFields.Add("STATISTICS_MONTH_End");
            #endregion
            #region 日期格式化
            if (!string.IsNullOrWhiteSpace(sectionflowmonthModel.STATISTICS_MONTH))
            {
                // The month is passed to the SQL builder as yyyyMM text, the form the filters
                // compare, or as NULL when empty. For example, "2023-03-01" becomes 202303.
                FieldFunctions.Add("STATISTICS_MONTH", DateTime.Parse(sectionflowmonthModel.STATISTICS_MONTH).ToString("yyyyMM"));
            }
            else
            {
                FieldFunctions.Add("STATISTICS_MONTH", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(sectionflowmonthModel.OPERATE_DATE))
            {
                // OPERATE_DATE is written as a 14-digit timestamp, so "2023-03-05 14:07:09"
                // becomes 20230305140709. An empty value is written as NULL.
                FieldFunctions.Add("OPERATE_DATE", DateTime.Parse(sectionflowmonthModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                FieldFunctions.Add("OPERATE_DATE", "NULL");
            }

            #endregion

            // When an id is supplied, the row must already exist. If it does not, the method
            // returns false without writing anything, so an id supplied by the caller never
            // creates a row.
            if (sectionflowmonthModel.SECTIONFLOWMONTH_ID != null)
            {
                string Where = " WHERE SECTIONFLOWMONTH_ID = " + sectionflowmonthModel.SECTIONFLOWMONTH_ID;
                DataTable dt = asENDACCOUNT.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH" + Where);
                if (dt.Rows.Count > 0)
                {
                    // The update branch passes mode 1 together with the WHERE clause that picks
                    // out the existing row.
                    sqlStr = OperationDataHelper<SECTIONFLOWMONTHModel>.GetTableExcuteSQL(sectionflowmonthModel, 1, tableName, pkName, seqName, FieldFunctions, modelFields, Where);
                }
                else
                {
                    return false;
                }

            }
            else
            {
                // The next value of the Oracle sequence is read from DUAL and stored on the model
                // before the insert is built. The caller's model therefore carries the new id
                // after the call.
                DataTable dt = asENDACCOUNT.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                sectionflowmonthModel.SECTIONFLOWMONTH_ID = dt.Rows[0][0].TryParseToInt(0);
                sqlStr = OperationDataHelper<SECTIONFLOWMONTHModel>.GetTableExcuteSQL(sectionflowmonthModel, 0, tableName, pkName, seqName, FieldFunctions, modelFields, "");
            }

            // True is returned once the statement has run, whatever row count ExecuteNonQuery
            // reports.
            asENDACCOUNT.ExecuteNonQuery(sqlStr);
            return result;
        }

        /// <summary>
        /// Soft delete: the row stays in the table with SECTIONFLOWMONTH_STATE set to 0, and the
        /// list query still returns it unless its filters exclude that state. The result is true
        /// only when at least one row was updated; a null id or an id with no match gives false.
        /// </summary>
        public static bool DeleteSECTIONFLOWMONTH(Transaction transaction, int? SECTIONFLOWMONTHId)
        {
            bool result = false;
            if (SECTIONFLOWMONTHId != null)
            {
                ENDACCOUNT asENDACCOUNT = new ENDACCOUNT(transaction);
                string strSql = "UPDATE HIGHWAY_SELLDATA.T_SECTIONFLOWMONTH SET SECTIONFLOWMONTH_STATE = 0 WHERE SECTIONFLOWMONTH_ID = " + SECTIONFLOWMONTHId;
                if (asENDACCOUNT.ExecuteNonQuery(strSql) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
