/*
 * Reads, writes and voids contract registration records in CONTRACT_STORAGE.T_REGISTERCOMPACT by
 * running SQL text through the caller's Transaction, and maps result rows into
 * REGISTERCOMPACTModel with BindDataRowToModel. Listing runs one grouped query, then filters,
 * sorts and pages the rows in memory, and enriches only the current page with business project and
 * related-contract data. Saving either copies the stored row into a history table, logs the
 * changed fields and updates it, or draws a new id from a sequence and inserts; in both cases the
 * service-area link rows are rebuilt afterwards. Voiding invalidates linked business projects and
 * their splits before setting the contract state to 0. Adding a supplement loads a contract
 * through the detail method and saves a copy of it, and of its sub record, as new records hosted
 * by the original.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper; every method works only through the Transaction it is given, so all
    /// SQL issued by one call shares that transaction.
    /// </summary>
    public class REGISTERCOMPACTHelper
    {
        /// <summary>
        /// 获取合同备案列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<REGISTERCOMPACTModel> GetREGISTERCOMPACTList(Transaction transaction, ref int TotalCount, SearchModel<REGISTERCOMPACTModel> searchModel)
        {
            // Stays empty when the page holds no rows, so callers get an empty list rather than
            // null.
            List<REGISTERCOMPACTModel> values = new List<REGISTERCOMPACTModel>();
            // Conditions appended into the SQL WHERE clause; each one starts with " AND " because
            // it follows the fixed join conditions of the main query.
            string whereSQL = "";
            // Separate from whereSQL: this expression is applied later to the in-memory DataView,
            // not sent to the database.
            string filterSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // The listed names are exactly the fields that get hand-built conditions in the
                // statements below, which add the table aliases B, C, D and the date range logic
                // that a plain A-prefixed condition would not give.
                whereSQL = OperationDataHelper<REGISTERCOMPACTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "A.", new string[] {
                    "COMPACT_STARTDATE",
                    "COMPACT_ENDDATE",
                    "SERVERPARTSHOP_IDS",
                    "SERVERPART_IDS",
                    "SERVERPART_NAME",
                    "BUSINESS_TYPE",
                    "SETTLEMENT_CYCLE"
                });
                // Only prefix when something was generated, so an empty result does not leave a
                // dangling AND.
                if (whereSQL != "")
                {
                    whereSQL = " AND " + whereSQL;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_IDS))
                {
                    // Keeps contracts that have at least one business project covering one of the
                    // requested shops; G.SERVERPARTSHOP_ID holds a comma list, so both sides are
                    // wrapped in commas, e.g. ",12,15," LIKE "%,15,%" matches shop 15 but not 5.
                    whereSQL += " AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTBUSINESSPROJECT F,\r\n                            CONTRACT_STORAGE.T_BUSINESSPROJECT G,HIGHWAY_STORAGE.T_SERVERPARTSHOP E \r\n                        WHERE A.REGISTERCOMPACT_ID = F.REGISTERCOMPACT_ID AND F.BUSINESSPROJECT_ID = G.BUSINESSPROJECT_ID AND \r\n                            ',' || G.SERVERPARTSHOP_ID || ',' LIKE '%,' || E.SERVERPARTSHOP_ID || ',%' AND \r\n                            E.SERVERPARTSHOP_ID IN (" + GetNumericIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + "))";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    // B is the contract/service-area link table, so this restricts on linked
                    // service areas before they are concatenated.
                    whereSQL += " AND B.SERVERPART_ID IN (" + GetNumericIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_NAME))
                {
                    // Exact match on the service-area name; single quotes are doubled so the value
                    // stays inside the SQL string literal.
                    whereSQL += " AND C.SERVERPART_NAME = '" + searchModel.SearchParameter.SERVERPART_NAME.Replace("'", "''") + "'";
                }
                if (searchModel.SearchParameter.BUSINESS_TYPE != null)
                {
                    // BUSINESS_TYPE and SETTLEMENT_CYCLE come from the left-joined sub table D, so
                    // setting either filter also drops contracts that have no D row.
                    whereSQL += " AND D.BUSINESS_TYPE = " + searchModel.SearchParameter.BUSINESS_TYPE;
                }
                if (searchModel.SearchParameter.SETTLEMENT_CYCLE != null)
                {
                    whereSQL += " AND D.SETTLEMENT_CYCLE = " + searchModel.SearchParameter.SETTLEMENT_CYCLE;
                }
                if (searchModel.SearchParameter.COMPACT_STARTDATE != null)
                {
                    // Keeps only the text before the first space of the culture-formatted value,
                    // i.e. its date part; the TO_DATE mask below expects that text in
                    // year/month/day order.
                    var strCOMPACT_STARTDATE = searchModel.SearchParameter.COMPACT_STARTDATE.ToString().Split(' ')[0];
                    // The start filter is compared against the contract end date, so a contract
                    // matches when it is still running on or after the given day.
                    whereSQL += " AND A.COMPACT_ENDDATE >= TO_DATE('" + strCOMPACT_STARTDATE + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.COMPACT_ENDDATE != null)
                {
                    var strCOMPACT_ENDDATE = searchModel.SearchParameter.COMPACT_ENDDATE.ToString().Split(' ')[0];
                    // Upper bound on the end date; together with the line above, start and end
                    // filters select contracts whose end date falls inside the given range.
                    whereSQL += " AND A.COMPACT_ENDDATE <= TO_DATE('" + strCOMPACT_ENDDATE + "','YYYY/MM/DD')";
                }
            }
            // A is left-joined to sub table D and inner-joined to link table B and service areas
            // C, so contracts without any service-area link never appear. Grouping on every
            // selected A and D column collapses a contract linked to three service areas into one
            // row, with WM_CONCAT joining their ids and names by commas.
            string strSQL = string.Format(@"SELECT 
                    A.REGISTERCOMPACT_ID,A.PROINSTCOMPACT_ID,A.REGISTERCOMPACT_HOSTID,A.COMPACT_TYPE,
	                A.COMPACT_DETAILS,A.COMPACT_NAME,A.COMPACT_CODE,A.ORGANIZER_TEL,A.FIRSTPART_NAME,
	                A.FIRSTPART_MOBILE,A.FIRSTPART_LINKMAN,A.SECONDPART_NAME,A.SECONDPART_MOBILE,
	                A.SECONDPART_LINKMAN,A.THREEPART_NAME,A.THREEPART_MOBILE,A.THREEPART_LINKMAN,
	                A.COMPACT_STARTDATE,A.COMPACT_ENDDATE,A.COMPACT_AMOUNT,A.COMPACT_ACCOUNTDATE,
	                A.DURATION,A.DURATIONDAY,A.SECURITYDEPOSIT,A.SECURITYDEPOSIT_STARTDATE,
	                A.SECURITYDEPOSIT_ENDDATE,A.SAFETYRISKMORTGAGE,A.SAFETYRISKMORTGAGE_STARTDATE,
	                A.SAFETYRISKMORTGAGE_ENDDATE,A.ATTACHMENT_STATE,A.COMPACT_STATE,A.ORGANIZER_LINKMAN,
	                A.ORGANIZER,A.STAFF_ID,A.STAFF_NAME,A.COMPACT_DESC,A.OPERATE_DATE,
	                A.FIRSTPART_ID,A.SECONDPART_ID,A.THREEPART_ID,A.RENEWAL_YEARS,
                    D.BUSINESS_TYPE,D.SETTLEMENT_CYCLE,D.SETTLEMENT_MODES,
                    WM_CONCAT(C.SERVERPART_ID) AS SERVERPART_IDS,
                    WM_CONCAT(C.SERVERPART_NAME) AS SERVERPART_NAME 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT A 
                LEFT JOIN 
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB D 
                ON 
                    A.REGISTERCOMPACT_ID = D.REGISTERCOMPACT_ID,
                    CONTRACT_STORAGE.T_RTREGISTERCOMPACT B,
                    HIGHWAY_STORAGE.T_SERVERPART C 
                WHERE 
                    A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                    B.SERVERPART_ID = C.SERVERPART_ID{0} 
                GROUP BY 
                    A.REGISTERCOMPACT_ID,A.PROINSTCOMPACT_ID,A.REGISTERCOMPACT_HOSTID,A.COMPACT_TYPE,
	                A.COMPACT_DETAILS,A.COMPACT_NAME,A.COMPACT_CODE,A.ORGANIZER_TEL,A.FIRSTPART_NAME,
	                A.FIRSTPART_MOBILE,A.FIRSTPART_LINKMAN,A.SECONDPART_NAME,A.SECONDPART_MOBILE,
	                A.SECONDPART_LINKMAN,A.THREEPART_NAME,A.THREEPART_MOBILE,A.THREEPART_LINKMAN,
	                A.COMPACT_STARTDATE,A.COMPACT_ENDDATE,A.COMPACT_AMOUNT,A.COMPACT_ACCOUNTDATE,
	                A.DURATION,A.DURATIONDAY,A.SECURITYDEPOSIT,A.SECURITYDEPOSIT_STARTDATE,A.RENEWAL_YEARS,
	                A.SECURITYDEPOSIT_ENDDATE,A.SAFETYRISKMORTGAGE,A.SAFETYRISKMORTGAGE_STARTDATE,
	                A.SAFETYRISKMORTGAGE_ENDDATE,A.ATTACHMENT_STATE,A.COMPACT_STATE,A.ORGANIZER_LINKMAN,
	                A.ORGANIZER,A.STAFF_ID,A.STAFF_NAME,A.COMPACT_DESC,A.OPERATE_DATE,D.SETTLEMENT_MODES,
	                A.FIRSTPART_ID,A.SECONDPART_ID,A.THREEPART_ID,D.BUSINESS_TYPE,D.SETTLEMENT_CYCLE", whereSQL);
            // Loads every matching row at once; paging happens in memory further down.
            DataTable dicWhere = new REGISTERCOMPACT(transaction).ExecuteDataTable(strSQL, null, 0, 0);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma list of column names; each piece is used as given, so it must
                // match a result column name exactly, without spaces.
                string[] ks = searchModel.keyWord.Key.Split(',');

                foreach (string k in ks) {
                    // Builds an OR chain for the DataView; e.g. Key "COMPACT_NAME,COMPACT_CODE"
                    // and Value "A1" give "COMPACT_NAME like '%A1%' or COMPACT_CODE like '%A1%'".
                    // A null Value becomes "%%", which matches every non-null value.
                    filterSQL += (filterSQL == "" ? "" : " or " ) + k + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (filterSQL != "") {
                dicWhere.DefaultView.RowFilter = filterSQL;
            }
            // Without a caller sort the newest OPERATE_DATE comes first; SortStr must use result
            // column names because it is a DataView sort expression.
            dicWhere.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "OPERATE_DATE desc" : searchModel.SortStr;
            // Materialises the filtered, sorted view so that counting and paging see the same row
            // order.
            dicWhere = dicWhere.DefaultView.ToTable();
            // Total is taken after keyword filtering but before paging, so it reports all matches,
            // not just the current page size.
            TotalCount = dicWhere.Rows.Count;
            // Cuts out the requested page; from here on only that page is enriched, keeping the
            // follow-up queries small.
            dicWhere = CommonHelper.GetDataTableWithPageSize(dicWhere, searchModel.PageSize, searchModel.PageIndex);
            if (dicWhere.Rows.Count > 0)
            {
                // Comma list of the page's contract ids, reused as the IN list for both lookups
                // below.
                var registercompactIds = CommonHelper.JoinListFromDataTable(dicWhere, "REGISTERCOMPACT_ID");
                // One query for the business projects of all contracts on the page instead of one
                // per row.
                DataTable dicBUSINESSPROJECT = new BUSINESSPROJECT(transaction).FillDataTable("WHERE " + HZQR.Common.Common.Common.GetInString("REGISTERCOMPACT_ID", registercompactIds), null, 0, 0);

                // Related contracts in state 1000 whose host is one of the page's contracts,
                // counted per host in the loop below.
                DataTable dicRelateREGISTERCOMPACT = new REGISTERCOMPACT(transaction).FillDataTable("WHERE COMPACT_STATE = 1000 AND " + HZQR.Common.Common.Common.GetInString("REGISTERCOMPACT_HOSTID", registercompactIds), null, 0, 0);

                foreach (DataRow drREGISTERCOMPACT in dicWhere.Rows)
                {
                    REGISTERCOMPACTModel registercompactModel = new REGISTERCOMPACTModel();
                    BindDataRowToModel(drREGISTERCOMPACT, registercompactModel);
                    // These two concatenated columns are not read by BindDataRowToModel, so they
                    // are copied here.
                    registercompactModel.SERVERPART_IDS = drREGISTERCOMPACT["SERVERPART_IDS"].ToString();
                    registercompactModel.SERVERPART_NAME = drREGISTERCOMPACT["SERVERPART_NAME"].ToString();
                    // Several projects can belong to one contract; sorting by PROJECT_VALID
                    // descending and taking the first row picks the shop name of the project with
                    // the highest PROJECT_VALID value.
                    if (dicBUSINESSPROJECT.Select("REGISTERCOMPACT_ID = '" + drREGISTERCOMPACT["REGISTERCOMPACT_ID"] + "'").Length > 0)
                    {
                        registercompactModel.SERVERPARTSHOP_NAME = dicBUSINESSPROJECT
                            .Select("REGISTERCOMPACT_ID = '" + drREGISTERCOMPACT["REGISTERCOMPACT_ID"] + "'", "PROJECT_VALID desc")[0]["SERVERPARTSHOP_NAME"].ToString();
                    }
                    // Sub-table columns are blank when the left join found no D row; the model
                    // property is left unset in that case.
                    if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["BUSINESS_TYPE"].ToString()))
                    {
                        registercompactModel.BUSINESS_TYPE = drREGISTERCOMPACT["BUSINESS_TYPE"].TryParseToShort();
                    }
                    if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["SETTLEMENT_MODES"].ToString()))
                    {
                        registercompactModel.SETTLEMENT_MODES = drREGISTERCOMPACT["SETTLEMENT_MODES"].TryParseToInt();
                    }
                    if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["SETTLEMENT_CYCLE"].ToString()))
                    {
                        registercompactModel.SETTLEMENT_CYCLE = drREGISTERCOMPACT["SETTLEMENT_CYCLE"].TryParseToInt();
                    }
                    // For a record with COMPACT_DETAILS 1000 the value is the number of state-1000
                    // contracts hosted by it, e.g. 2 when two such rows point back to it; any
                    // other record that has a host gets 1, and the rest keep the model default.
                    if (registercompactModel.COMPACT_DETAILS == 1000)
                    {
                        registercompactModel.RELATE_COMPACT = dicRelateREGISTERCOMPACT.Select("REGISTERCOMPACT_HOSTID = " + registercompactModel.REGISTERCOMPACT_ID).Length;
                    }
                    else if (registercompactModel.REGISTERCOMPACT_HOSTID != null)
                    {
                        registercompactModel.RELATE_COMPACT = 1;
                    }
                    values.Add(registercompactModel);
                }
            }
            return values;
        }

        /// <summary>
        /// Turns a comma list into a comma list containing only the pieces that parse as int,
        /// trimmed; e.g. "3, 5,x,7" becomes "3,5,7", so only numbers reach the IN lists built from
        /// it.
        /// </summary>
        private static string GetNumericIdList(string ids)
        {
            int id;
            return string.Join(",", ids.Split(',').Where(s => int.TryParse(s, out id)).Select(s => s.Trim()));
        }

        /// <summary>
        /// Copies one T_REGISTERCOMPACT-shaped row into the model. The row must contain every
        /// column read here or the indexer throws. Numeric and date columns are assigned only when
        /// their text is not empty, so a DBNull leaves the model's existing value; text columns are
        /// always assigned, DBNull becoming "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drREGISTERCOMPACT, REGISTERCOMPACTModel registercompactModel)
        {
            // DBNull.ToString() gives "", so this test is how SQL NULL is detected for the numeric
            // columns.
            if (drREGISTERCOMPACT["REGISTERCOMPACT_ID"].ToString() != "")
            {
                registercompactModel.REGISTERCOMPACT_ID = drREGISTERCOMPACT["REGISTERCOMPACT_ID"].TryParseToInt();
            }
            if (drREGISTERCOMPACT["PROINSTCOMPACT_ID"].ToString() != "")
            {
                registercompactModel.PROINSTCOMPACT_ID = drREGISTERCOMPACT["PROINSTCOMPACT_ID"].TryParseToInt();
            }
            if (drREGISTERCOMPACT["REGISTERCOMPACT_HOSTID"].ToString() != "")
            {
                registercompactModel.REGISTERCOMPACT_HOSTID = drREGISTERCOMPACT["REGISTERCOMPACT_HOSTID"].TryParseToInt();
            }
            if (drREGISTERCOMPACT["COMPACT_TYPE"].ToString() != "")
            {
                registercompactModel.COMPACT_TYPE = drREGISTERCOMPACT["COMPACT_TYPE"].TryParseToInt();
            }
            if (drREGISTERCOMPACT["COMPACT_DETAILS"].ToString() != "")
            {
                registercompactModel.COMPACT_DETAILS = drREGISTERCOMPACT["COMPACT_DETAILS"].TryParseToInt();
            }
            registercompactModel.COMPACT_NAME = drREGISTERCOMPACT["COMPACT_NAME"].ToString();
            registercompactModel.COMPACT_CODE = drREGISTERCOMPACT["COMPACT_CODE"].ToString();
            if (drREGISTERCOMPACT["ORGANIZER_TEL"].ToString() != "")
            {
                registercompactModel.ORGANIZER_TEL = drREGISTERCOMPACT["ORGANIZER_TEL"].TryParseToInt();
            }
            registercompactModel.FIRSTPART_NAME = drREGISTERCOMPACT["FIRSTPART_NAME"].ToString();
            registercompactModel.FIRSTPART_MOBILE = drREGISTERCOMPACT["FIRSTPART_MOBILE"].ToString();
            registercompactModel.FIRSTPART_LINKMAN = drREGISTERCOMPACT["FIRSTPART_LINKMAN"].ToString();
            registercompactModel.SECONDPART_NAME = drREGISTERCOMPACT["SECONDPART_NAME"].ToString();
            registercompactModel.SECONDPART_MOBILE = drREGISTERCOMPACT["SECONDPART_MOBILE"].ToString();
            registercompactModel.SECONDPART_LINKMAN = drREGISTERCOMPACT["SECONDPART_LINKMAN"].ToString();
            registercompactModel.THREEPART_NAME = drREGISTERCOMPACT["THREEPART_NAME"].ToString();
            registercompactModel.THREEPART_MOBILE = drREGISTERCOMPACT["THREEPART_MOBILE"].ToString();
            registercompactModel.THREEPART_LINKMAN = drREGISTERCOMPACT["THREEPART_LINKMAN"].ToString();
            // Date columns are tested with IsNullOrWhiteSpace rather than != "", so
            // whitespace-only text is also treated as missing.
            if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["COMPACT_STARTDATE"].ToString()))
            {
                registercompactModel.COMPACT_STARTDATE = drREGISTERCOMPACT["COMPACT_STARTDATE"].TryParseToDateTime();
            }
            if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["COMPACT_ENDDATE"].ToString()))
            {
                registercompactModel.COMPACT_ENDDATE = drREGISTERCOMPACT["COMPACT_ENDDATE"].TryParseToDateTime();
            }
            if (drREGISTERCOMPACT["COMPACT_AMOUNT"].ToString() != "")
            {
                registercompactModel.COMPACT_AMOUNT = drREGISTERCOMPACT["COMPACT_AMOUNT"].TryParseToDouble();
            }
            if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["COMPACT_ACCOUNTDATE"].ToString()))
            {
                registercompactModel.COMPACT_ACCOUNTDATE = drREGISTERCOMPACT["COMPACT_ACCOUNTDATE"].TryParseToDateTime();
            }
            if (drREGISTERCOMPACT["DURATION"].ToString() != "")
            {
                registercompactModel.DURATION = drREGISTERCOMPACT["DURATION"].TryParseToDouble();
            }
            if (drREGISTERCOMPACT["DURATIONDAY"].ToString() != "")
            {
                registercompactModel.DURATIONDAY = drREGISTERCOMPACT["DURATIONDAY"].TryParseToInt();
            }
            if (drREGISTERCOMPACT["SECURITYDEPOSIT"].ToString() != "")
            {
                registercompactModel.SECURITYDEPOSIT = drREGISTERCOMPACT["SECURITYDEPOSIT"].TryParseToDouble();
            }
            if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["SECURITYDEPOSIT_STARTDATE"].ToString()))
            {
                registercompactModel.SECURITYDEPOSIT_STARTDATE = drREGISTERCOMPACT["SECURITYDEPOSIT_STARTDATE"].TryParseToDateTime();
            }
            if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["SECURITYDEPOSIT_ENDDATE"].ToString()))
            {
                registercompactModel.SECURITYDEPOSIT_ENDDATE = drREGISTERCOMPACT["SECURITYDEPOSIT_ENDDATE"].TryParseToDateTime();
            }
            if (drREGISTERCOMPACT["SAFETYRISKMORTGAGE"].ToString() != "")
            {
                registercompactModel.SAFETYRISKMORTGAGE = drREGISTERCOMPACT["SAFETYRISKMORTGAGE"].TryParseToDouble();
            }
            if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["SAFETYRISKMORTGAGE_STARTDATE"].ToString()))
            {
                registercompactModel.SAFETYRISKMORTGAGE_STARTDATE = drREGISTERCOMPACT["SAFETYRISKMORTGAGE_STARTDATE"].TryParseToDateTime();
            }
            if (!string.IsNullOrWhiteSpace(drREGISTERCOMPACT["SAFETYRISKMORTGAGE_ENDDATE"].ToString()))
            {
                registercompactModel.SAFETYRISKMORTGAGE_ENDDATE = drREGISTERCOMPACT["SAFETYRISKMORTGAGE_ENDDATE"].TryParseToDateTime();
            }
            if (drREGISTERCOMPACT["ATTACHMENT_STATE"].ToString() != "")
            {
                registercompactModel.ATTACHMENT_STATE = drREGISTERCOMPACT["ATTACHMENT_STATE"].TryParseToShort();
            }
            if (drREGISTERCOMPACT["COMPACT_STATE"].ToString() != "")
            {
                registercompactModel.COMPACT_STATE = drREGISTERCOMPACT["COMPACT_STATE"].TryParseToShort();
            }
            registercompactModel.ORGANIZER_LINKMAN = drREGISTERCOMPACT["ORGANIZER_LINKMAN"].ToString();
            registercompactModel.ORGANIZER = drREGISTERCOMPACT["ORGANIZER"].ToString();
            if (drREGISTERCOMPACT["STAFF_ID"].ToString() != "")
            {
                registercompactModel.STAFF_ID = drREGISTERCOMPACT["STAFF_ID"].TryParseToInt();
            }
            registercompactModel.STAFF_NAME = drREGISTERCOMPACT["STAFF_NAME"].ToString();
            registercompactModel.COMPACT_DESC = drREGISTERCOMPACT["COMPACT_DESC"].ToString();
            if (drREGISTERCOMPACT["OPERATE_DATE"].ToString() != "")
            {
                registercompactModel.OPERATE_DATE = drREGISTERCOMPACT["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drREGISTERCOMPACT["FIRSTPART_ID"].ToString() != "")
            {
                registercompactModel.FIRSTPART_ID = drREGISTERCOMPACT["FIRSTPART_ID"].TryParseToInt();
            }
            if (drREGISTERCOMPACT["SECONDPART_ID"].ToString() != "")
            {
                registercompactModel.SECONDPART_ID = drREGISTERCOMPACT["SECONDPART_ID"].TryParseToInt();
            }
            if (drREGISTERCOMPACT["THREEPART_ID"].ToString() != "")
            {
                registercompactModel.THREEPART_ID = drREGISTERCOMPACT["THREEPART_ID"].TryParseToInt();
            }
            // RENEWAL_YEARS is read as a double, so fractional values are kept.
            if (drREGISTERCOMPACT["RENEWAL_YEARS"].ToString() != "")
            {
                registercompactModel.RENEWAL_YEARS = drREGISTERCOMPACT["RENEWAL_YEARS"].TryParseToDouble();
            }
        }

        /// <summary>
        /// 获取合同备案详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="REGISTERCOMPACTId"></param>
        /// <returns></returns>
        public static REGISTERCOMPACTModel GetREGISTERCOMPACTDetail(Transaction transaction, int REGISTERCOMPACTId)
        {
            // Returned as is when no row is found; the id is never assigned on that path, which is
            // how AddContractSupplement detects a missing contract.
            REGISTERCOMPACTModel registercompactModel = new REGISTERCOMPACTModel();
            string dicWhere = "WHERE REGISTERCOMPACT_ID = " + REGISTERCOMPACTId;
            // The BUSINESSPROJECT object is used only to run the raw SELECT; the rows come from
            // T_REGISTERCOMPACT.
            DataTable dicBUSINESSPROJECT = new BUSINESSPROJECT(transaction).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_REGISTERCOMPACT " + dicWhere, null, 0, 0);
            if (dicBUSINESSPROJECT.Rows.Count > 0)
            {
                BindDataRowToModel(dicBUSINESSPROJECT.Rows[0], registercompactModel);
                // Rebuilds the comma lists of linked service-area ids and names one link at a
                // time; a link whose service area cannot be selected is skipped, so the two lists
                // stay aligned with each other.
                foreach (var registercompact in new RTREGISTERCOMPACT(transaction).FillCollection("WHERE REGISTERCOMPACT_ID = " + REGISTERCOMPACTId, null))
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART serverPart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
                    serverPart.SERVERPART_ID = registercompact.SERVERPART_ID;
                    if (serverPart.Select())
                    {
                        // A separator is added only once the list already has content, e.g. ""
                        // then "4" then "4,9".
                        registercompactModel.SERVERPART_IDS += (string.IsNullOrWhiteSpace(registercompactModel.SERVERPART_IDS) ? "" : ",") + serverPart.SERVERPART_ID.ToString();
                        registercompactModel.SERVERPART_NAME += (string.IsNullOrWhiteSpace(registercompactModel.SERVERPART_NAME) ? "" : ",") + serverPart.SERVERPART_NAME;
                    }
                }
                // Log type 14 is the type this file also writes when saving or voiding a contract;
                // a page size of 9999 with page 1 fetches effectively all entries, newest first.
                SearchModel<BUSINESSLOGModel> searchModel = new SearchModel<BUSINESSLOGModel>
                {
                    SearchParameter = new BUSINESSLOGModel()
                    {
                        BUSINESSLOG_TYPE = 14,
                        BUSINESS_ID = REGISTERCOMPACTId,
                        TABLE_NAMES = "T_REGISTERCOMPACT,T_REGISTERCOMPACTSUB"
                    },
                    PageIndex = 1,
                    PageSize = 9999,
                    SortStr = "BUSINESSLOG_ID desc"
                };
                foreach (BUSINESSLOGModel businesslogModel in BusinessLogHelper.GetBUSINESSLOGList(transaction, searchModel))
                {
                    // Entries that are empty or end with the full-width colon carry no text after
                    // their heading and are left out; LogList stays null when nothing is kept.
                    if (!string.IsNullOrWhiteSpace(businesslogModel.BUSINESSLOG_CONTENT) && !businesslogModel.BUSINESSLOG_CONTENT.EndsWith("："))
                    {
                        if (registercompactModel.LogList == null)
                        {
                            registercompactModel.LogList = new List<BUSINESSLOGModel>();
                        }
                        registercompactModel.LogList.Add(businesslogModel);
                    }
                }
            }
            return registercompactModel;
        }

        /// <summary>
        /// 同步合同备案信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="registercompactModel"></param>
        /// <returns></returns>
        public static bool SynchroREGISTERCOMPACT(Transaction transaction, REGISTERCOMPACTModel registercompactModel, int? UserId, string UserName)
        {
            // Stays true; the only false result is the early return when the record to update no
            // longer exists.
            bool returnResult = true;
            string strSQL;
            // Model properties filled from other tables or used only for searching
            // (SERVERPART_IDS, BUSINESS_TYPE, RELATE_COMPACT, LogList and the range bounds),
            // handed to GetTableExcuteSQL together with the column replacements.
            List<string> filterList = new List<string>();
            // Column-to-SQL-expression overrides for the date columns, so they are written through
            // TO_DATE or as NULL instead of as plain values.
            Dictionary<string, string> replaceList = new Dictionary<string, string>();
            string tableName = "CONTRACT_STORAGE.T_REGISTERCOMPACT";
            string keyField = "REGISTERCOMPACT_ID";
            string seqName = "SEQ_REGISTERCOMPACT";
            // One data object serves for every raw statement in this method, all on the given
            // transaction.
            BUSINESSPROJECT dicBUSINESSPROJECTContract = new BUSINESSPROJECT(transaction);
            filterList.Add("SERVERPART_IDS");
            filterList.Add("SERVERPART_NAME");
            filterList.Add("SERVERPARTSHOP_IDS");
            filterList.Add("SERVERPARTSHOP_NAME");
            filterList.Add("BUSINESS_TYPE");
            filterList.Add("SETTLEMENT_MODES");
            filterList.Add("SETTLEMENT_CYCLE");
            filterList.Add("RELATE_COMPACT");
            filterList.Add("LogList");
            filterList.Add("COMPACT_ENDDATE_Start");
            filterList.Add("COMPACT_ENDDATE_End");
            filterList.Add("OPERATE_DATE_Start");
            filterList.Add("OPERATE_DATE_End");
            if (registercompactModel.COMPACT_STARTDATE != null)
            {
                // The DateTime is embedded through its default ToString, so the current culture's
                // date format must fit the year/month/day time mask given here.
                replaceList.Add("COMPACT_STARTDATE", "TO_DATE('" + registercompactModel.COMPACT_STARTDATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // A null date is written as SQL NULL, so saving a model with an unset date clears
                // the stored value.
                replaceList.Add("COMPACT_STARTDATE", "NULL");
            }
            if (registercompactModel.COMPACT_ENDDATE != null)
            {
                replaceList.Add("COMPACT_ENDDATE", "TO_DATE('" + registercompactModel.COMPACT_ENDDATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceList.Add("COMPACT_ENDDATE", "NULL");
            }
            if (registercompactModel.COMPACT_ACCOUNTDATE != null)
            {
                replaceList.Add("COMPACT_ACCOUNTDATE", "TO_DATE('" + registercompactModel.COMPACT_ACCOUNTDATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceList.Add("COMPACT_ACCOUNTDATE", "NULL");
            }
            if (registercompactModel.SECURITYDEPOSIT_STARTDATE != null)
            {
                replaceList.Add("SECURITYDEPOSIT_STARTDATE", "TO_DATE('" + registercompactModel.SECURITYDEPOSIT_STARTDATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceList.Add("SECURITYDEPOSIT_STARTDATE", "NULL");
            }
            if (registercompactModel.SECURITYDEPOSIT_ENDDATE != null)
            {
                replaceList.Add("SECURITYDEPOSIT_ENDDATE", "TO_DATE('" + registercompactModel.SECURITYDEPOSIT_ENDDATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceList.Add("SECURITYDEPOSIT_ENDDATE", "NULL");
            }
            if (registercompactModel.SAFETYRISKMORTGAGE_STARTDATE != null)
            {
                replaceList.Add("SAFETYRISKMORTGAGE_STARTDATE", "TO_DATE('" + registercompactModel.SAFETYRISKMORTGAGE_STARTDATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceList.Add("SAFETYRISKMORTGAGE_STARTDATE", "NULL");
            }
            if (registercompactModel.SAFETYRISKMORTGAGE_ENDDATE != null)
            {
                replaceList.Add("SAFETYRISKMORTGAGE_ENDDATE", "TO_DATE('" + registercompactModel.SAFETYRISKMORTGAGE_ENDDATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceList.Add("SAFETYRISKMORTGAGE_ENDDATE", "NULL");
            }
            if (registercompactModel.OPERATE_DATE != null)
            {
                replaceList.Add("OPERATE_DATE", "TO_DATE('" + registercompactModel.OPERATE_DATE + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                replaceList.Add("OPERATE_DATE", "NULL");
            }
            // A set id means update an existing record; a null id means insert a new one.
            if (registercompactModel.REGISTERCOMPACT_ID != null)
            {
                string dicWhere = " WHERE REGISTERCOMPACT_ID = " + registercompactModel.REGISTERCOMPACT_ID;

                ///////////////////// 历史记录 //////////////////////
                DataTable dicREGISTERCOMPACT = dicBUSINESSPROJECTContract.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_REGISTERCOMPACT" + dicWhere, null, 0, 0);
                if (dicREGISTERCOMPACT.Rows.Count > 0)
                {
                    // Copies the row as stored before the update into the history schema; SELECT *
                    // requires the history table to have the same columns in the same order.
                    string strSQLString = "INSERT INTO CONTRACT_HISTORY.T_REGISTERCOMPACT " +
                        "SELECT * FROM CONTRACT_STORAGE.T_REGISTERCOMPACT " +
                        "WHERE REGISTERCOMPACT_ID = " + registercompactModel.REGISTERCOMPACT_ID;
                    dicBUSINESSPROJECTContract.ExecuteNonQuery(strSQLString, null);
                    string strContent = "";
                    DataRow drOld = dicREGISTERCOMPACT.Rows[0];
                    // Each changed field appends a "，old → new" fragment to strContent; only name,
                    // second party, its contact, dates and amount are compared.
                    if (drOld["COMPACT_NAME"].ToString() != registercompactModel.COMPACT_NAME.TryParseToString())
                    {
                        strContent += "，合同名称原【" + drOld["COMPACT_NAME"] + "】变更为【" + registercompactModel.COMPACT_NAME + "】";
                    }
                    if (drOld["SECONDPART_NAME"].ToString() != registercompactModel.SECONDPART_NAME.TryParseToString())
                    {
                        strContent += "，合同乙方原【" + drOld["SECONDPART_NAME"] + "】变更为" + registercompactModel.SECONDPART_NAME + "】";
                        // A changed second party is pushed down to every business project linked
                        // to this contract whose merchant id or name differs, saving each through
                        // SynchroBUSINESSPROJECT with the same user.
                        foreach (var rt in new RTBUSINESSPROJECT(transaction).FillCollection("WHERE REGISTERCOMPACT_ID = " + registercompactModel.REGISTERCOMPACT_ID, null))
                        {
                            var businessproject = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, rt.BUSINESSPROJECT_ID.Value);
                            if ((businessproject.MERCHANTS_ID != registercompactModel.SECONDPART_ID) || (businessproject.MERCHANTS_NAME.TryParseToString() != registercompactModel.SECONDPART_NAME.TryParseToString()))
                            {
                                businessproject.MERCHANTS_ID = registercompactModel.SECONDPART_ID;
                                businessproject.MERCHANTS_NAME = registercompactModel.SECONDPART_NAME;
                                BUSINESSPROJECTHelper.SynchroBUSINESSPROJECT(transaction, businessproject, UserId, UserName);
                            }
                        }
                    }
                    if (drOld["SECONDPART_LINKMAN"].ToString() != registercompactModel.SECONDPART_LINKMAN.TryParseToString())
                    {
                        strContent += "，乙方联系人原【" + drOld["SECONDPART_LINKMAN"] + "】变更为【" + registercompactModel.SECONDPART_LINKMAN + "】";
                    }
                    if (drOld["SECONDPART_MOBILE"].ToString() != registercompactModel.SECONDPART_MOBILE.TryParseToString())
                    {
                        strContent += "，乙方联系方式原【" + drOld["SECONDPART_MOBILE"] + "】变更为【" + registercompactModel.SECONDPART_MOBILE + "】";
                    }
                    // Compared as parsed DateTime values so a formatting difference alone does not
                    // count as a change.
                    if (drOld["COMPACT_STARTDATE"].TryParseToDateTime() != registercompactModel.COMPACT_STARTDATE)
                    {
                        strContent += "，项目开始日期原【" + drOld["COMPACT_STARTDATE"] + "】变更为【" + registercompactModel.COMPACT_STARTDATE + "】";
                    }
                    if (drOld["COMPACT_ENDDATE"].TryParseToDateTime() != registercompactModel.COMPACT_ENDDATE)
                    {
                        strContent += "，项目结束日期原【" + drOld["COMPACT_ENDDATE"] + "】变更为【" + registercompactModel.COMPACT_ENDDATE + "】";
                    }
                    // Both sides are converted to decimal so a double/number representation
                    // difference does not register as a change.
                    if (drOld["COMPACT_AMOUNT"].TryParseToDecimal() != registercompactModel.COMPACT_AMOUNT.TryParseToDecimal())
                    {
                        strContent += "，合同金额原【" + drOld["COMPACT_AMOUNT"] + "】变更为【" + registercompactModel.COMPACT_AMOUNT + "】";
                    }
                    // The heading with user, time and the old contract name is put in front of the
                    // collected fragments; the log is written even when no compared field changed.
                    strContent = UserName + "于" + DateTime.Now.ToString() + "修改合同：" + drOld["COMPACT_NAME"] + strContent;
                    // Type 14 ties this entry to the contract id; GetREGISTERCOMPACTDetail reads
                    // these entries back with the same type.
                    BusinessLogHelper.RecordBusinessLog(transaction, 14, registercompactModel.REGISTERCOMPACT_ID.Value, "T_REGISTERCOMPACT", "CONTRACT_STORAGE", strContent, 1, 1, UserId, "");
                    // Mode 1 with the WHERE clause builds the UPDATE for this id.
                    strSQL = OperationDataHelper<REGISTERCOMPACTModel>.GetTableExcuteSQL(registercompactModel, 1, tableName, keyField, seqName, replaceList, filterList, dicWhere);

                }
                else
                {
                    // Nothing has been written at this point, so returning false leaves the
                    // database unchanged.
                    return false;
                }
            }
            else
            {
                // The id is taken from the sequence before the INSERT is built, so the key is
                // known in advance.
                DataTable dicBUSINESSPROJECT = dicBUSINESSPROJECTContract.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null, 0, 0);
                // Written back into the model, so the caller sees the new id;
                // AddContractSupplement relies on this to link the copied sub record.
                registercompactModel.REGISTERCOMPACT_ID = dicBUSINESSPROJECT.Rows[0][0].TryParseToInt();
                // Mode 0 with no WHERE clause builds the INSERT.
                strSQL = OperationDataHelper<REGISTERCOMPACTModel>.GetTableExcuteSQL(registercompactModel, 0, tableName, keyField, seqName, replaceList, filterList, "");

            }
            dicBUSINESSPROJECTContract.ExecuteNonQuery(strSQL, null);
            // Links are only replaced when the model carries service-area ids; an empty value
            // keeps the stored links as they are.
            if (!string.IsNullOrWhiteSpace(registercompactModel.SERVERPART_IDS))
            {
                // All existing links are deleted before re-adding, so the stored set ends up equal
                // to the comma list; e.g. "4,9" leaves exactly two link rows.
                dicBUSINESSPROJECTContract.ExecuteNonQuery("DELETE FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT WHERE REGISTERCOMPACT_ID = " + registercompactModel.REGISTERCOMPACT_ID, null);
                foreach (string SERVERPART_ID in registercompactModel.SERVERPART_IDS.Split(','))
                {
                    RTREGISTERCOMPACTModel rtREGISTERCOMPACTModel = new RTREGISTERCOMPACTModel();
                    rtREGISTERCOMPACTModel.SERVERPART_ID = SERVERPART_ID.TryParseToInt();
                    rtREGISTERCOMPACTModel.REGISTERCOMPACT_ID = registercompactModel.REGISTERCOMPACT_ID;
                    RTREGISTERCOMPACTHelper.SynchroRTREGISTERCOMPACT(transaction, rtREGISTERCOMPACTModel);
                }
            }
            return returnResult;
        }

        /// <summary>
        /// 删除合同备案
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="REGISTERCOMPACTId"></param>
        /// <param name="UserId"></param>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public static bool DeleteREGISTERCOMPACT(Transaction transaction, int? REGISTERCOMPACTId, int? UserId, string UserName, ref string FailureString, bool ForceDelete)
        {
            // Stays false unless the contract row is found and its update reports success.
            bool returnResult = false;
            if (REGISTERCOMPACTId != null)
            {
                string strContent = "";
                // Each business project linked to the contract through RTBUSINESSPROJECT is voided
                // before the contract itself; ids that no longer select are skipped.
                foreach (var rt in new RTBUSINESSPROJECT(transaction).FillCollection("WHERE REGISTERCOMPACT_ID = " + REGISTERCOMPACTId, null))
                {
                    BUSINESSPROJECT businessproject = new BUSINESSPROJECT(transaction);
                    businessproject.BUSINESSPROJECT_ID = rt.BUSINESSPROJECT_ID;
                    if (businessproject.Select())
                    {
                        string strWhere = "WHERE BUSINESSPROJECT_ID = " + businessproject.BUSINESSPROJECT_ID;
                        if (!ForceDelete)
                        {
                            // Unless forced, the delete is refused when the project has royalty or
                            // payment-confirmation rows or a PROJECT_VALID above 0; projects
                            // handled earlier in the loop have already been updated in this
                            // transaction when that happens.
                            if (new SHOPROYALTY(transaction).GetCount(strWhere, null) > 0 || new PAYMENTCONFIRM(transaction).GetCount(strWhere, null) > 0 || businessproject.PROJECT_VALID.TryParseToInt() > 0)
                            {
                                FailureString = "删除失败，请删除合同关联的经营项目、拆分、往来款信息后再删除合同信息";
                                return false;
                            }
                        }
                        // Soft delete: the project row is kept with PROJECT_VALID 0 rather than
                        // removed.
                        businessproject.PROJECT_VALID = 0;
                        businessproject.Update();
                        //作废经营项目相关拆分
                        string strSQLSS = "UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT SET BUSINESSPROJECTSPLIT_STATE = 0 WHERE BUSINESSPROJECT_ID = " + businessproject.KeyID;
                        // Sets every split of the project to state 0 alongside the project.
                        businessproject.ExecuteNonQuery(strSQLSS, null);
                        // Collects the voided project names for the log, e.g. "，作废经营项目：A、B".
                        strContent += (strContent == "" ? "，作废经营项目：" : "、") + businessproject.BUSINESSPROJECT_NAME;
                    }
                }
                REGISTERCOMPACT registercompact = new REGISTERCOMPACT(transaction);
                registercompact.REGISTERCOMPACT_ID = REGISTERCOMPACTId;

                if (registercompact.Select())
                {
                    // Contracts hosted by this one are detached by clearing their host id, so they
                    // no longer count toward it in the list's RELATE_COMPACT.
                    string strSQLSS = "UPDATE CONTRACT_STORAGE.T_REGISTERCOMPACT SET REGISTERCOMPACT_HOSTID = NULL WHERE REGISTERCOMPACT_HOSTID = " + REGISTERCOMPACTId;
                    registercompact.ExecuteNonQuery(strSQLSS, null);
                    // Soft delete: COMPACT_STATE 0 marks the contract void instead of removing the
                    // row.
                    registercompact.COMPACT_STATE = 0;
                    returnResult = registercompact.Update();
                    strContent = UserName + "于" + DateTime.Now.ToString() + "作废合同：" + registercompact.COMPACT_NAME + strContent;
                    // Logged with the same type 14 and table names used by the save path, so the
                    // entry shows up in the contract's detail log list.
                    BusinessLogHelper.RecordBusinessLog(transaction, 14, registercompact.REGISTERCOMPACT_ID.Value, "T_REGISTERCOMPACT", "CONTRACT_STORAGE", strContent, 1, 1, UserId, "");
                }
                else
                {
                    FailureString = "删除失败，数据不存在";
                }
            }
            else
            {
                FailureString = "删除失败，请传入合同备案内码再进行删除";
            }
            return returnResult;
        }

        /// <summary>
        /// Creates a new contract record from an existing one according to CompactDetails and
        /// returns it; returns null when the source contract or its sub record is missing or any
        /// save fails, and returns the loaded source unchanged for 4000, 5000 and other codes.
        /// </summary>
        public static REGISTERCOMPACTModel AddContractSupplement(Transaction transaction, ContractSAModel contractSAModel)
        {
            // The detail model also carries SERVERPART_IDS, so saving the copy below recreates the
            // service-area links for the new record.
            REGISTERCOMPACTModel registercompactModelOld = GetREGISTERCOMPACTDetail(transaction, contractSAModel.ContractId);
            if (registercompactModelOld == null || registercompactModelOld.REGISTERCOMPACT_ID == null)
            {
                return null;
            }

            // The sub record is required as well; it is copied along with the main record in both
            // handled cases.
            var registercompactsubModelOld = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(transaction, null, contractSAModel.ContractId);
            if (registercompactsubModelOld == null || registercompactsubModelOld.REGISTERCOMPACT_ID == null)
            {
                return null;
            }

            switch (contractSAModel.CompactDetails)
            {
                //补充协议
                case 2002:
                    // The original id becomes the host of the copy before the id is cleared, so
                    // the new record points back to the contract it supplements.
                    registercompactModelOld.REGISTERCOMPACT_HOSTID = registercompactModelOld.REGISTERCOMPACT_ID;
                    registercompactModelOld.COMPACT_DETAILS = contractSAModel.CompactDetails;
                    // DateTime.Parse throws when ClosedDate is null or not a recognisable date, so
                    // a bad value aborts the call before anything is saved.
                    registercompactModelOld.COMPACT_STARTDATE = System.DateTime.Parse(contractSAModel.ClosedDate);
                    registercompactModelOld.STAFF_ID = contractSAModel.StaffId;
                    registercompactModelOld.STAFF_NAME = contractSAModel.StaffName;
                    registercompactModelOld.OPERATE_DATE = System.DateTime.Now;
                    // Clearing the id makes SynchroREGISTERCOMPACT take its insert path and assign
                    // a fresh sequence id.
                    registercompactModelOld.REGISTERCOMPACT_ID = null;
                    if (SynchroREGISTERCOMPACT(transaction, registercompactModelOld, contractSAModel.StaffId, contractSAModel.StaffName))
                    {
                        // A null sub id makes the sub record save as a new row rather than
                        // overwrite the original's.
                        registercompactsubModelOld.REGISTERCOMPACTSUB_ID = null;
                        // Uses the id assigned by the insert above, so the copied sub record
                        // belongs to the new contract.
                        registercompactsubModelOld.REGISTERCOMPACT_ID = registercompactModelOld.REGISTERCOMPACT_ID;
                        registercompactsubModelOld.COMPACT_DPDESC = contractSAModel.CompactDPDesc;
                        if (REGISTERCOMPACTSUBHelper.SynchroREGISTERCOMPACTSUB(transaction, registercompactsubModelOld, contractSAModel.StaffId, contractSAModel.StaffName))
                        {
                            foreach (var project in contractSAModel.ProjectList)
                            {
                                // Each list entry's label is parsed as a business project id; that
                                // project's closing date is set to the agreement's ClosedDate and
                                // saved.
                                BUSINESSPROJECTModel business_project = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, project.label.TryParseToInt());
                                business_project.CLOSED_DATE = contractSAModel.ClosedDate;
                                BUSINESSPROJECTHelper.SynchroBUSINESSPROJECT(transaction, business_project, contractSAModel.StaffId, contractSAModel.StaffName);
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                    break;
                case 3000:
                    // Same copy pattern as 2002 except the start date is kept and the sub record
                    // also takes the new SettlementModes.
                    registercompactModelOld.REGISTERCOMPACT_HOSTID = registercompactModelOld.REGISTERCOMPACT_ID;
                    registercompactModelOld.COMPACT_DETAILS = contractSAModel.CompactDetails;
                    registercompactModelOld.STAFF_ID = contractSAModel.StaffId;
                    registercompactModelOld.STAFF_NAME = contractSAModel.StaffName;
                    registercompactModelOld.OPERATE_DATE = System.DateTime.Now;
                    registercompactModelOld.REGISTERCOMPACT_ID = null;
                    if (SynchroREGISTERCOMPACT(transaction, registercompactModelOld, contractSAModel.StaffId, contractSAModel.StaffName))
                    {
                        registercompactsubModelOld.REGISTERCOMPACTSUB_ID = null;
                        registercompactsubModelOld.REGISTERCOMPACT_ID = registercompactModelOld.REGISTERCOMPACT_ID;
                        registercompactsubModelOld.SETTLEMENT_MODES = contractSAModel.SettlementModes;
                        registercompactsubModelOld.COMPACT_DPDESC = contractSAModel.CompactDPDesc;
                        if (REGISTERCOMPACTSUBHelper.SynchroREGISTERCOMPACTSUB(transaction, registercompactsubModelOld, contractSAModel.StaffId, contractSAModel.StaffName))
                        {
                            foreach (var project in contractSAModel.ProjectList)
                            {
                                BUSINESSPROJECTModel business_project = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, project.label.TryParseToInt());
                                // With a SwitchDate given, the project keeps the earlier of its
                                // own and the new date; e.g. a stored date later than the given
                                // one is replaced, an earlier one is kept.
                                if (!string.IsNullOrWhiteSpace(contractSAModel.SwitchDate))
                                {
                                    if (string.IsNullOrWhiteSpace(business_project.SWITCH_DATE) || DateTime.Parse(business_project.SWITCH_DATE) > DateTime.Parse(contractSAModel.SwitchDate))
                                    {
                                        business_project.SWITCH_DATE = contractSAModel.SwitchDate;
                                    }
                                }
                                else if (string.IsNullOrWhiteSpace(contractSAModel.SwitchDate) && string.IsNullOrWhiteSpace(business_project.SWITCH_DATE))
                                {
                                    // With no date given and none stored, the earliest statistics
                                    // day (first eight characters) of checked type-10 business
                                    // logs for the project's shops is used; SERVERPARTSHOP_ID is
                                    // inserted as the IN list.
                                    string sqlSR = string.Format(@"SELECT 
                                            MIN(SUBSTR(B.STATISTICS_DATE,1,8)) 
                                        FROM 
	                                        PLATFORM_FRAMEWORK.T_BUSINESSLOG B,
	                                        HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                                        WHERE 
	                                        B.SERVERPARTCODE = C.SERVERPART_CODE AND B.SHOPCODE = C.SHOPCODE AND 
	                                        B.BUSINESSLOG_TYPE = 10 AND B.CHECK_STATE = 1 AND 
                                            C.SERVERPARTSHOP_ID IN ({0})", business_project.SERVERPARTSHOP_ID);
                                    DataTable businessLog = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sqlSR, null, 0, 0);
                                    // An empty MIN result means no matching log rows exist, and
                                    // SWITCH_DATE then stays blank.
                                    if (businessLog.Rows.Count > 0 && businessLog.Rows[0][0].ToString() != "")
                                    {
                                        //变更前转商期取当前数据中最早的销售日期
                                        business_project.SWITCH_DATE = businessLog.Rows[0][0].ToString().TranslateDateTime();
                                    }
                                }
                                // Each entry's value is parsed as the project's switch mode and
                                // saved together with any date change.
                                business_project.SWITCH_MODES = project.value.TryParseToInt();
                                BUSINESSPROJECTHelper.SynchroBUSINESSPROJECT(transaction, business_project, contractSAModel.StaffId, contractSAModel.StaffName);
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                    break;
                case 4000:
                case 5000:
                // These codes fall through with no writes, so the returned model is the loaded
                // original with its id intact.
                default:
                    break;
            }
            return registercompactModelOld;
        }

        /// <summary>
        /// Returns null when no province is given, "" when the province has no COMPACT_CHARACTER
        /// entries, otherwise their values joined by commas, e.g. "1,2,5".
        /// </summary>
        public static string GetCompactType(Transaction transaction, int? ProvinceCode)
        {
            if (ProvinceCode != null)
            {
                // Looks up the COMPACT_CHARACTER field enumeration for the province; the "1" and
                // "" arguments are passed as given.
                var listCompactType = CoreDictionaryHelper.GetFieldEnumByField(transaction, "COMPACT_CHARACTER", "1", "", ProvinceCode);
                if (listCompactType.Count > 0)
                {
                    return string.Join(",", listCompactType.Select(o => o.value));
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return null;
            }
        }

    }
}
