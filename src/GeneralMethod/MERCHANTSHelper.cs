/*
 * Lists, reads, saves and deactivates merchant records by moving fields between the MERCHANTS
 * business object and MERCHANTSModel, with every method building a fresh MERCHANTS on the caller's
 * Transaction. The list path builds a SQL WHERE from the search parameter, fills a DataTable, then
 * filters by keyword, sorts, counts and pages in memory before mapping rows to models. Saving
 * updates when an id is given and inserts otherwise, with both paths sharing SynchroModelToObject
 * for the field copy. Deleting does not remove the row; it sets MERCHANTS_STATE to 0 and updates.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public class MERCHANTSHelper
    {
        /// <summary>
        /// TotalCount is an out-style result set to the number of rows after the keyword filter but
        /// before paging, so callers get the full match count while the list holds only one page.
        /// </summary>
        public static List<MERCHANTSModel> GetMERCHANTSList(Transaction transaction, ref int TotalCount, SearchModel<MERCHANTSModel> searchModel)
        {
            List<MERCHANTSModel> list = new List<MERCHANTSModel>();
            string condition = "";
            string keyWordCondition = "";
            if (searchModel.SearchParameter != null)
            {
                // WHERE is prefixed only to a non-empty condition, so a search parameter that
                // yields no clauses fills every row just as a null parameter does.
                condition = OperationDataHelper<MERCHANTSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (condition != "")
                {
                    condition = "WHERE " + condition;
                }
            }
            DataTable dt = new MERCHANTS(transaction).FillDataTable(condition);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names, for example "MERCHANTS_NAME,
                // MERCHANTS_CODE", which gives two names that are trimmed below.
                string[] keys = searchModel.keyWord.Key.Split(',');
                // Single quotes are doubled so the value stays inside the RowFilter string
                // literal; a null Value concatenates as empty, giving like '%%'.
                string keyWordValue = searchModel.keyWord.Value?.Replace("'", "''");
                foreach (string key in keys)
                {
                    string columnName = key.Trim();
                    // Names that are not columns of the filled table are skipped, so an unknown
                    // key cannot make the RowFilter expression fail on a missing column.
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // The table's own spelling of the name is used, and it is wrapped in brackets
                    // with backslash and ] escaped as RowFilter syntax requires for bracketed
                    // names.
                    columnName = "[" + dt.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
                    // Matches are OR-joined, so with the two keys above and value abc the filter
                    // is "[MERCHANTS_NAME] like '%abc%' or [MERCHANTS_CODE] like '%abc%'".
                    keyWordCondition += (keyWordCondition == "" ? "" : " or ") + columnName + " like '%" + keyWordValue + "%'";
                }
            }
            // When no key named a real column, no row filter is set and all filled rows stay.
            if (keyWordCondition != "")
            {
                dt.DefaultView.RowFilter = keyWordCondition;
            }
            // ToTable copies the filtered and sorted view into a new table, so the count and the
            // paging below see only matching rows, in the sorted order.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging runs after TotalCount is taken, so the page size and index only limit which
            // rows are mapped.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in dt.Rows)
            {
                MERCHANTSModel merchantsModel = new MERCHANTSModel();
                // String fields use ToString, so a DBNull column becomes an empty string rather
                // than null.
                merchantsModel.OPERATE_DATE = row["OPERATE_DATE"].TryParseToDateTime();
                merchantsModel.MERCHANTS_DESC = row["MERCHANTS_DESC"].ToString();
                merchantsModel.BANK_ACCOUNT = row["BANK_ACCOUNT"].ToString();
                merchantsModel.MERCHANTS_LINKMAN = row["MERCHANTS_LINKMAN"].ToString();
                merchantsModel.MERCHANTS_TELEPHONE = row["MERCHANTS_TELEPHONE"].ToString();
                merchantsModel.BANK_NAME = row["BANK_NAME"].ToString();
                merchantsModel.STAFF_NAME = row["STAFF_NAME"].ToString();
                merchantsModel.MERCHANTS_ID = row["MERCHANTS_ID"].TryParseToInt();
                merchantsModel.PROVINCE_CODE = row["PROVINCE_CODE"].TryParseToInt();
                merchantsModel.MERCHANTS_CATEGORY = row["MERCHANTS_CATEGORY"].TryParseToInt();
                merchantsModel.MERCHANTS_TYPE = row["MERCHANTS_TYPE"].ToString();
                merchantsModel.MERCHANTS_NATURE = row["MERCHANTS_NATURE"].TryParseToInt();
                merchantsModel.MERCHANTS_CODE = row["MERCHANTS_CODE"].ToString();
                merchantsModel.MERCHANTS_NAME = row["MERCHANTS_NAME"].ToString();
                merchantsModel.MERCHANTS_EN = row["MERCHANTS_EN"].ToString();
                merchantsModel.TAXPAYER_IDENTIFYCODE = row["TAXPAYER_IDENTIFYCODE"].ToString();
                merchantsModel.MERCHANTS_DRAWER = row["MERCHANTS_DRAWER"].ToString();
                merchantsModel.MERCHANTS_FAX = row["MERCHANTS_FAX"].ToString();
                merchantsModel.MERCHANTS_EMAIL = row["MERCHANTS_EMAIL"].ToString();
                merchantsModel.MERCHANTS_ADDRESS = row["MERCHANTS_ADDRESS"].ToString();
                // The parsed state is narrowed to short to fit the model's field.
                merchantsModel.MERCHANTS_STATE = (short)row["MERCHANTS_STATE"].TryParseToInt();
                merchantsModel.STAFF_ID = row["STAFF_ID"].TryParseToInt();
                merchantsModel.MERCHANTS_MOBILEPHONE = row["MERCHANTS_MOBILEPHONE"].ToString();

                list.Add(merchantsModel);
            }
            return list;
        }
        /// <summary>
        /// A new model is always returned; when Select fails its fields keep their defaults, so a
        /// missing record shows up as an unset MERCHANTS_ID rather than a null result.
        /// </summary>
        public static MERCHANTSModel GetMERCHANTSDetail(Transaction transaction, int MERCHANTSId)
        {
            MERCHANTSModel merchantsModel = new MERCHANTSModel();
            MERCHANTS _MERCHANTS = new MERCHANTS(transaction);
            // The key must be set before Select; fields are copied only when Select returns true.
            _MERCHANTS.MERCHANTS_ID = MERCHANTSId;
            if (_MERCHANTS.Select())
            {
                merchantsModel.OPERATE_DATE = _MERCHANTS.OPERATE_DATE;
                merchantsModel.MERCHANTS_DESC = _MERCHANTS.MERCHANTS_DESC;
                merchantsModel.BANK_ACCOUNT = _MERCHANTS.BANK_ACCOUNT;
                merchantsModel.MERCHANTS_LINKMAN = _MERCHANTS.MERCHANTS_LINKMAN;
                merchantsModel.MERCHANTS_TELEPHONE = _MERCHANTS.MERCHANTS_TELEPHONE;
                merchantsModel.BANK_NAME = _MERCHANTS.BANK_NAME;
                merchantsModel.STAFF_NAME = _MERCHANTS.STAFF_NAME;
                merchantsModel.MERCHANTS_ID = _MERCHANTS.MERCHANTS_ID;
                merchantsModel.PROVINCE_CODE = _MERCHANTS.PROVINCE_CODE;
                merchantsModel.MERCHANTS_CATEGORY = _MERCHANTS.MERCHANTS_CATEGORY;
                merchantsModel.MERCHANTS_TYPE = _MERCHANTS.MERCHANTS_TYPE;
                merchantsModel.MERCHANTS_NATURE = _MERCHANTS.MERCHANTS_NATURE;
                merchantsModel.MERCHANTS_CODE = _MERCHANTS.MERCHANTS_CODE;
                merchantsModel.MERCHANTS_NAME = _MERCHANTS.MERCHANTS_NAME;
                merchantsModel.MERCHANTS_EN = _MERCHANTS.MERCHANTS_EN;
                merchantsModel.TAXPAYER_IDENTIFYCODE = _MERCHANTS.TAXPAYER_IDENTIFYCODE;
                merchantsModel.MERCHANTS_DRAWER = _MERCHANTS.MERCHANTS_DRAWER;
                merchantsModel.MERCHANTS_FAX = _MERCHANTS.MERCHANTS_FAX;
                merchantsModel.MERCHANTS_EMAIL = _MERCHANTS.MERCHANTS_EMAIL;
                merchantsModel.MERCHANTS_ADDRESS = _MERCHANTS.MERCHANTS_ADDRESS;
                merchantsModel.MERCHANTS_STATE = _MERCHANTS.MERCHANTS_STATE;
                merchantsModel.STAFF_ID = _MERCHANTS.STAFF_ID;
                merchantsModel.MERCHANTS_MOBILEPHONE = _MERCHANTS.MERCHANTS_MOBILEPHONE;
            }
            return merchantsModel;
        }
        /// <summary>
        /// Returns false only when an id is given and no record is selected; in that case nothing
        /// is written and no insert takes place.
        /// </summary>
        public static bool SynchroMERCHANTS(Transaction transaction, MERCHANTSModel merchantsModel)
        {
            bool bol = true;
            MERCHANTS _MERCHANTS = new MERCHANTS(transaction);
            if (merchantsModel.MERCHANTS_ID.HasValue)
            {
                _MERCHANTS.MERCHANTS_ID = merchantsModel.MERCHANTS_ID;
                // Select confirms the record exists before its fields are overwritten and updated.
                if (_MERCHANTS.Select())
                {
                    SynchroModelToObject(_MERCHANTS, merchantsModel);
                    _MERCHANTS.Update();
                }
                else
                {
                    bol = false;
                }
            }
            else
            {
                // With no id, the model's fields are copied onto a fresh object and inserted.
                SynchroModelToObject(_MERCHANTS, merchantsModel);
                _MERCHANTS.Insert();
            }
            return bol;
        }

        /// <summary>
        /// Copies every field except MERCHANTS_ID, so the key set before Select is kept on update
        /// and left unset for insert.
        /// </summary>
        public static void SynchroModelToObject(MERCHANTS _MERCHANTS, MERCHANTSModel merchantsModel)
        {
            _MERCHANTS.OPERATE_DATE = merchantsModel.OPERATE_DATE;
            _MERCHANTS.MERCHANTS_DESC = merchantsModel.MERCHANTS_DESC;
            _MERCHANTS.BANK_ACCOUNT = merchantsModel.BANK_ACCOUNT;
            _MERCHANTS.MERCHANTS_LINKMAN = merchantsModel.MERCHANTS_LINKMAN;
            _MERCHANTS.MERCHANTS_TELEPHONE = merchantsModel.MERCHANTS_TELEPHONE;
            _MERCHANTS.BANK_NAME = merchantsModel.BANK_NAME;
            _MERCHANTS.STAFF_NAME = merchantsModel.STAFF_NAME;
            _MERCHANTS.PROVINCE_CODE = merchantsModel.PROVINCE_CODE;
            _MERCHANTS.MERCHANTS_CATEGORY = merchantsModel.MERCHANTS_CATEGORY;
            _MERCHANTS.MERCHANTS_TYPE = merchantsModel.MERCHANTS_TYPE;
            _MERCHANTS.MERCHANTS_NATURE = merchantsModel.MERCHANTS_NATURE;
            _MERCHANTS.MERCHANTS_CODE = merchantsModel.MERCHANTS_CODE;
            _MERCHANTS.MERCHANTS_NAME = merchantsModel.MERCHANTS_NAME;
            _MERCHANTS.MERCHANTS_EN = merchantsModel.MERCHANTS_EN;
            _MERCHANTS.TAXPAYER_IDENTIFYCODE = merchantsModel.TAXPAYER_IDENTIFYCODE;
            _MERCHANTS.MERCHANTS_DRAWER = merchantsModel.MERCHANTS_DRAWER;
            _MERCHANTS.MERCHANTS_FAX = merchantsModel.MERCHANTS_FAX;
            _MERCHANTS.MERCHANTS_EMAIL = merchantsModel.MERCHANTS_EMAIL;
            _MERCHANTS.MERCHANTS_ADDRESS = merchantsModel.MERCHANTS_ADDRESS;
            _MERCHANTS.MERCHANTS_STATE = merchantsModel.MERCHANTS_STATE;
            _MERCHANTS.STAFF_ID = merchantsModel.STAFF_ID;
            _MERCHANTS.MERCHANTS_MOBILEPHONE = merchantsModel.MERCHANTS_MOBILEPHONE;
        }
        /// <summary>
        /// 删除商户信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="MERCHANTSId"></param>
        /// <returns></returns>
        public static bool DeleteMERCHANTS(Transaction transaction, int? MERCHANTSId)
        {
            // Stays false for a null id or a record that Select does not find; otherwise it takes
            // the result of Update.
            bool bol = false;
            if (MERCHANTSId.HasValue)
            {
                MERCHANTS _MERCHANTS = new MERCHANTS(transaction);
                _MERCHANTS.MERCHANTS_ID = MERCHANTSId;
                if (_MERCHANTS.Select())
                {
                    // Setting the state to 0 marks the merchant as deleted while the row itself
                    // stays in the table.
                    _MERCHANTS.MERCHANTS_STATE = 0;
                    bol = _MERCHANTS.Update();
                }
            }
            return bol;
        }
    }
}
