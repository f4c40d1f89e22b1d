/*
 * Reads and writes rows of PLATFORM_DASHBOARD.T_SITUATIONANALYSIS through a CATERINGGROSSMARGIN
 * object that each method builds on the caller's Transaction. The list query builds a SQL WHERE
 * clause from the search parameters and the SERVERPART_IDS list. It loads every matching row, then
 * filters by keyword, sorts, counts and pages in memory on the DataTable's DefaultView. The detail
 * query reads one row by id, and both queries turn rows into models through BindDataRowToModel.
 * The sync method updates a row whose id is given and exists, refuses an id that has no row, and
 * otherwise takes the next sequence value and inserts.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers, so calls may come in any order within one transaction.
    /// </summary>
    public class SITUATIONANALYSISHelper
    {
        /// <summary>
        /// Returns only the requested page, while TotalCount receives the number of rows left after
        /// the SQL filter and keyword filter, before paging.
        /// </summary>
        public static List<SITUATIONANALYSISModel> GetSITUATIONANALYSISList(Transaction transaction, ref int TotalCount, SearchModel<SITUATIONANALYSISModel> searchModel)
        {
            List<SITUATIONANALYSISModel> situationanalysisList = new List<SITUATIONANALYSISModel>();
            string strWhere = "";
            string key = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL returns the bare condition without the keyword, so WHERE is prefixed
                // only when there is a condition.
                strWhere = OperationDataHelper<SITUATIONANALYSISModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS");
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                // SERVERPART_IDS is a comma-separated string that becomes its own IN clause,
                // joined with AND or opening the WHERE when nothing came before.
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    List<string> serverpartIds = new List<string>();
                    foreach (string serverpartId in searchModel.SearchParameter.SERVERPART_IDS.TryParseToString().Split(','))
                    {
                        int parsedId;
                        // Each entry is trimmed and kept only if it parses as an int, so "3, 7,x"
                        // yields "SERVERPART_ID IN (3,7)" and the non-numeric entry is dropped.
                        if (int.TryParse(serverpartId.Trim(), out parsedId))
                        {
                            serverpartIds.Add(parsedId.ToString());
                        }
                    }
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + string.Join(",", serverpartIds) + ")";
                }
            }
            CATERINGGROSSMARGIN cateringgrossmargin = new CATERINGGROSSMARGIN(transaction);
            // Pulls every row matching the SQL filter; keyword filtering, sorting and paging all
            // happen afterwards on this in-memory table.
            DataTable dtSITUATIONANALYSIS = cateringgrossmargin.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_SITUATIONANALYSIS" + strWhere);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so the value can sit inside a quoted RowFilter
                // literal, e.g. O'Hara becomes O''Hara; a null Value searches for an empty string,
                // which matches every row.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string keyvalue in searchModel.keyWord.Key.Split(','))
                {
                    // Each comma-separated column name in Key gets its own LIKE test, ORed
                    // together; Key "A,B" with Value "x" gives "A like '%x%' or B like '%x%'".
                    key += (key == "" ? "" : " or ") + keyvalue + " like '%" + keyValue + "%'";
                }
            }
            if (key != "")
            {
                // RowFilter takes DataView expression syntax, not SQL, and is evaluated on the
                // loaded rows.
                dtSITUATIONANALYSIS.DefaultView.RowFilter = key;
            }
            dtSITUATIONANALYSIS.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, which the count and
            // paging below need because a table's Rows ignore its view.
            dtSITUATIONANALYSIS = dtSITUATIONANALYSIS.DefaultView.ToTable();
            TotalCount = dtSITUATIONANALYSIS.Rows.Count;

            // Only the rows kept here for PageSize and PageIndex are mapped to models.
            dtSITUATIONANALYSIS = CommonHelper.GetDataTableWithPageSize(dtSITUATIONANALYSIS, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drSITUATIONANALYSIS in dtSITUATIONANALYSIS.Rows)
            {
                SITUATIONANALYSISModel situationanalysisModel = new SITUATIONANALYSISModel();
                BindDataRowToModel(drSITUATIONANALYSIS, situationanalysisModel);
                situationanalysisList.Add(situationanalysisModel);
            }
            return situationanalysisList;
        }

        /// <summary>
        /// Reads every column by name, so the row must carry all of them or the DataRow indexer
        /// throws. DBNull converts to an empty string, so null numeric and date columns are skipped
        /// and keep the model's default values.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSITUATIONANALYSIS, SITUATIONANALYSISModel situationanalysisModel)
        {
            if (drSITUATIONANALYSIS["SITUATIONANALYSIS_ID"].ToString() != "")
            {
                // The target type differs by column (int, short, double, decimal, DateTime), so
                // each field uses the matching TryParseTo conversion.
                situationanalysisModel.SITUATIONANALYSIS_ID = drSITUATIONANALYSIS["SITUATIONANALYSIS_ID"].TryParseToInt();
            }
            if (drSITUATIONANALYSIS["SERVERPART_ID"].ToString() != "")
            {
                situationanalysisModel.SERVERPART_ID = drSITUATIONANALYSIS["SERVERPART_ID"].TryParseToInt();
            }
            // Text columns are copied without a check; a null database value becomes an empty
            // string rather than null.
            situationanalysisModel.SERVERPART_NAME = drSITUATIONANALYSIS["SERVERPART_NAME"].ToString();
            if (drSITUATIONANALYSIS["SERVERPART_TYPE"].ToString() != "")
            {
                situationanalysisModel.SERVERPART_TYPE = drSITUATIONANALYSIS["SERVERPART_TYPE"].TryParseToInt();
            }
            if (drSITUATIONANALYSIS["REVENUE_AMOUNT"].ToString() != "")
            {
                situationanalysisModel.REVENUE_AMOUNT = drSITUATIONANALYSIS["REVENUE_AMOUNT"].TryParseToDouble();
            }
            if (drSITUATIONANALYSIS["MONTHLY_REVENUE"].ToString() != "")
            {
                situationanalysisModel.MONTHLY_REVENUE = drSITUATIONANALYSIS["MONTHLY_REVENUE"].TryParseToDecimal();
            }
            if (drSITUATIONANALYSIS["MONTHLY_RANK"].ToString() != "")
            {
                situationanalysisModel.MONTHLY_RANK = drSITUATIONANALYSIS["MONTHLY_RANK"].TryParseToShort();
            }
            if (drSITUATIONANALYSIS["HOLIDAY_AMOUNT"].ToString() != "")
            {
                situationanalysisModel.HOLIDAY_AMOUNT = drSITUATIONANALYSIS["HOLIDAY_AMOUNT"].TryParseToDouble();
            }
            if (drSITUATIONANALYSIS["HOLIDAY_RATE"].ToString() != "")
            {
                situationanalysisModel.HOLIDAY_RATE = drSITUATIONANALYSIS["HOLIDAY_RATE"].TryParseToDouble();
            }
            if (drSITUATIONANALYSIS["HOLIDAY_RANK"].ToString() != "")
            {
                situationanalysisModel.HOLIDAY_RANK = drSITUATIONANALYSIS["HOLIDAY_RANK"].TryParseToShort();
            }
            if (drSITUATIONANALYSIS["REVENUE_RANK"].ToString() != "")
            {
                situationanalysisModel.REVENUE_RANK = drSITUATIONANALYSIS["REVENUE_RANK"].TryParseToShort();
            }
            if (drSITUATIONANALYSIS["MINIMART_RANK"].ToString() != "")
            {
                situationanalysisModel.MINIMART_RANK = drSITUATIONANALYSIS["MINIMART_RANK"].TryParseToShort();
            }
            if (drSITUATIONANALYSIS["RESTUARANT_RANK"].ToString() != "")
            {
                situationanalysisModel.RESTUARANT_RANK = drSITUATIONANALYSIS["RESTUARANT_RANK"].TryParseToShort();
            }
            if (drSITUATIONANALYSIS["ACCOUNT_AMOUNT"].ToString() != "")
            {
                situationanalysisModel.ACCOUNT_AMOUNT = drSITUATIONANALYSIS["ACCOUNT_AMOUNT"].TryParseToDouble();
            }
            if (drSITUATIONANALYSIS["ACCOUNT_AMOUNTNOTAX"].ToString() != "")
            {
                situationanalysisModel.ACCOUNT_AMOUNTNOTAX = drSITUATIONANALYSIS["ACCOUNT_AMOUNTNOTAX"].TryParseToDouble();
            }
            if (drSITUATIONANALYSIS["ACCOUNT_TYPERANK"].ToString() != "")
            {
                situationanalysisModel.ACCOUNT_TYPERANK = drSITUATIONANALYSIS["ACCOUNT_TYPERANK"].TryParseToShort();
            }
            if (drSITUATIONANALYSIS["ACCOUNT_RANK"].ToString() != "")
            {
                situationanalysisModel.ACCOUNT_RANK = drSITUATIONANALYSIS["ACCOUNT_RANK"].TryParseToShort();
            }
            if (drSITUATIONANALYSIS["BUSINESS_SHOPCOUNT"].ToString() != "")
            {
                situationanalysisModel.BUSINESS_SHOPCOUNT = drSITUATIONANALYSIS["BUSINESS_SHOPCOUNT"].TryParseToInt();
            }
            if (drSITUATIONANALYSIS["BUSINESS_SHOPCOUNT_LY"].ToString() != "")
            {
                situationanalysisModel.BUSINESS_SHOPCOUNT_LY = drSITUATIONANALYSIS["BUSINESS_SHOPCOUNT_LY"].TryParseToInt();
            }
            if (drSITUATIONANALYSIS["SERVERPART_FLOW"].ToString() != "")
            {
                situationanalysisModel.SERVERPART_FLOW = drSITUATIONANALYSIS["SERVERPART_FLOW"].TryParseToInt();
            }
            if (drSITUATIONANALYSIS["SERVERPART_FLOW_LY"].ToString() != "")
            {
                situationanalysisModel.SERVERPART_FLOW_LY = drSITUATIONANALYSIS["SERVERPART_FLOW_LY"].TryParseToInt();
            }
            if (drSITUATIONANALYSIS["REVENUE_AMOUNT_LY"].ToString() != "")
            {
                situationanalysisModel.REVENUE_AMOUNT_LY = drSITUATIONANALYSIS["REVENUE_AMOUNT_LY"].TryParseToDouble();
            }
            if (drSITUATIONANALYSIS["ACCOUNT_AMOUNT_LY"].ToString() != "")
            {
                situationanalysisModel.ACCOUNT_AMOUNT_LY = drSITUATIONANALYSIS["ACCOUNT_AMOUNT_LY"].TryParseToDouble();
            }
            if (drSITUATIONANALYSIS["ACCOUNT_AMOUNTNOTAX_LY"].ToString() != "")
            {
                situationanalysisModel.ACCOUNT_AMOUNTNOTAX_LY = drSITUATIONANALYSIS["ACCOUNT_AMOUNTNOTAX_LY"].TryParseToDouble();
            }
            // Same rule as SERVERPART_NAME: null project text arrives as an empty string.
            situationanalysisModel.ADDED_PROJECT = drSITUATIONANALYSIS["ADDED_PROJECT"].ToString();
            situationanalysisModel.DUE_PROJECT = drSITUATIONANALYSIS["DUE_PROJECT"].ToString();
            if (drSITUATIONANALYSIS["RECORD_DATE"].ToString() != "")
            {
                situationanalysisModel.RECORD_DATE = drSITUATIONANALYSIS["RECORD_DATE"].TryParseToDateTime();
            }
            if (drSITUATIONANALYSIS["SELF_REVENUE"].ToString() != "")
            {
                situationanalysisModel.SELF_REVENUE = drSITUATIONANALYSIS["SELF_REVENUE"].TryParseToDecimal();
            }
            if (drSITUATIONANALYSIS["MINIMART_REVENUE"].ToString() != "")
            {
                situationanalysisModel.MINIMART_REVENUE = drSITUATIONANALYSIS["MINIMART_REVENUE"].TryParseToDecimal();
            }
            if (drSITUATIONANALYSIS["RESTUARANT_REVENUE"].ToString() != "")
            {
                situationanalysisModel.RESTUARANT_REVENUE = drSITUATIONANALYSIS["RESTUARANT_REVENUE"].TryParseToDecimal();
            }
        }

        /// <summary>
        /// Returns a fresh model with unset fields when no row matches, never null, so callers can
        /// tell a miss by the missing SITUATIONANALYSIS_ID.
        /// </summary>
        public static SITUATIONANALYSISModel GetSITUATIONANALYSISDetail(Transaction transaction, int SITUATIONANALYSISId)
        {
            SITUATIONANALYSISModel situationanalysisModel = new SITUATIONANALYSISModel();
            // The id is an int, so the concatenation always yields a numeric literal.
            string strWhere = "WHERE SITUATIONANALYSIS_ID = " + SITUATIONANALYSISId.ToString();
            CATERINGGROSSMARGIN cateringgrossmargin = new CATERINGGROSSMARGIN(transaction);
            DataTable dtSITUATIONANALYSIS = cateringgrossmargin.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_SITUATIONANALYSIS " + strWhere);
            if (dtSITUATIONANALYSIS.Rows.Count > 0)
            {
                // Only the first row is bound; the primary key is expected to match at most one.
                BindDataRowToModel(dtSITUATIONANALYSIS.Rows[0], situationanalysisModel);
            }
            return situationanalysisModel;
        }

        /// <summary>
        /// Returns false only when a given id has no row, in which case nothing is written; a new
        /// id is written back into the passed model, so the caller can read it after the call.
        /// </summary>
        public static bool SynchroSITUATIONANALYSIS(Transaction transaction, SITUATIONANALYSISModel situationanalysisModel)
        {
            bool returnBool = true;
            string strSql;
            List<string> ignore = new List<string>();
            Dictionary<string, string> hashSql = new Dictionary<string, string>();
            string tableName = "PLATFORM_DASHBOARD.T_SITUATIONANALYSIS";
            string primaryKey = "SITUATIONANALYSIS_ID";
            string seqName = "SEQ_SITUATIONANALYSIS";
            CATERINGGROSSMARGIN cateringgrossmargin = new CATERINGGROSSMARGIN(transaction);
            // SERVERPART_IDS is the comma-list filter property used by the list query, and it is
            // passed in the ignore list given to GetTableExcuteSQL.
            ignore.Add("SERVERPART_IDS");
            if (situationanalysisModel.SITUATIONANALYSIS_ID != null)
            {
                string strWhere = " WHERE SITUATIONANALYSIS_ID = " + situationanalysisModel.SITUATIONANALYSIS_ID.ToString();
                // Confirms the row exists before building the statement for an existing id.
                DataTable dt = cateringgrossmargin.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_SITUATIONANALYSIS" + strWhere);
                if (dt.Rows.Count > 0)
                {
                    // The existing-row branch passes 1 and the same WHERE clause; the new-row
                    // branch below passes 0 and an empty clause.
                    strSql = OperationDataHelper<SITUATIONANALYSISModel>.GetTableExcuteSQL(situationanalysisModel, 1, tableName, primaryKey, seqName, hashSql, ignore, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Draws the next SEQ_SITUATIONANALYSIS value through Oracle's DUAL table and
                // assigns it to the model before the SQL is generated, so the insert carries the
                // key.
                DataTable drSeq = cateringgrossmargin.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                situationanalysisModel.SITUATIONANALYSIS_ID = drSeq.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<SITUATIONANALYSISModel>.GetTableExcuteSQL(situationanalysisModel, 0, tableName, primaryKey, seqName, hashSql, ignore, "");
            }
            // Runs the one statement built by whichever branch was taken, on the caller's
            // transaction.
            cateringgrossmargin.ExecuteNonQuery(strSql);
            return returnBool;
        }

        public static bool DeleteSITUATIONANALYSIS(Transaction transaction, int? SITUATIONANALYSISId)
        {
            bool returnBool = false;
            return returnBool;
        }

    }
}
