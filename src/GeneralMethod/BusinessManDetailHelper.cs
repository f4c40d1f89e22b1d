/*
 * Moves owner-unit detail records between OWNERUNITDETAIL data objects and BusinessManDetailModel
 * instances, covering paged listing, single lookup, insert-or-update and delete, each run on a
 * caller-supplied Transaction. The list path turns search parameters into a SQL WHERE clause,
 * fills a DataTable, then filters by keyword, sorts and pages in memory before mapping each row
 * through BindDataRowToModel. The save path copies model fields onto the data object with
 * SynchroModelToObject and picks Update or Insert by whether the model carries an ID. Lookup,
 * update and delete all select by ID first, so a missing row gives an empty model or false instead
 * of an action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Interface;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public class BusinessManDetailHelper
    {
        /// <summary>
        /// TotalCount gets the number of rows left after the SQL condition and the keyword filter
        /// but before paging, so callers see the full match count while the returned list holds
        /// only one page.
        /// </summary>
        public static List<BusinessManDetailModel> GetBusinessManDetailList(Transaction transaction, ref int TotalCount, SearchModel<BusinessManDetailModel> searchModel)
        {
            List<BusinessManDetailModel> searchResultModel = new List<BusinessManDetailModel>();
            string whereSQL = "";
            string queryKeyWord = "";
            if (searchModel.SearchParameter != null)
            {
                // The WHERE keyword is added only when GetWhereSQL produced a condition, so with
                // no parameters, or parameters that yield nothing, FillDataTable receives an empty
                // string.
                whereSQL = OperationDataHelper<BusinessManDetailModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSQL != "")
                {
                    whereSQL = "WHERE " + whereSQL;
                }
            }
            DataTable resultTable = new OWNERUNITDETAIL(transaction).FillDataTable(whereSQL);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so the value stays inside the quoted literal of the
                // DataView filter expression; a null Value becomes empty, which gives a pattern of
                // '%%'.
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                // Key is a comma-separated list of column names, and each one becomes a LIKE term
                // joined with or. For example, Key "OWNERUNIT_NAME,BANK_NAME" with Value "ab"
                // gives "OWNERUNIT_NAME like '%ab%' or BANK_NAME like '%ab%'". Names are not
                // trimmed, so any spaces around the commas stay in the column name.
                string[] columnNames = searchModel.keyWord.Key.Split(',');
                foreach (string item in columnNames)
                {
                    queryKeyWord += (queryKeyWord == "" ? "" : " or ") + item + " like '%" + keyWordValue + "%'";
                }
            }
            if (queryKeyWord != "")
            {
                // The keyword filter runs in memory on the DataView, so it only narrows rows the
                // SQL condition already returned.
                resultTable.DefaultView.RowFilter = queryKeyWord;
            }
            // SortStr goes straight into the DataView sort, so it must use DataView syntax, for
            // example "OWNERUNIT_NAME DESC", and name existing columns.
            resultTable.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered and sorted view so that the count and the paging
            // both work on matching rows in sort order.
            resultTable = resultTable.DefaultView.ToTable();
            TotalCount = resultTable.Rows.Count;
            // The page is cut only after TotalCount is taken; only the rows of this page are
            // mapped to models below.
            resultTable = CommonHelper.GetDataTableWithPageSize(resultTable, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drOWNERUNITDETAIL in resultTable.Rows)
            {
                BusinessManDetailModel ownerunitdetailModel = new BusinessManDetailModel();
                BindDataRowToModel(drOWNERUNITDETAIL, ownerunitdetailModel);
                searchResultModel.Add(ownerunitdetailModel);
            }
            return searchResultModel;
        }

        /// <summary>
        /// Integer and date columns are assigned only when their text is non-empty, so a DBNull
        /// cell leaves the model property at its default. String columns are always assigned, and a
        /// DBNull cell becomes an empty string because DBNull.ToString returns "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drOWNERUNITDETAIL, BusinessManDetailModel ownerunitdetailModel)
        {
            if (drOWNERUNITDETAIL["OWNERUNITDETAIL_ID"].ToString() != "")
            {
                ownerunitdetailModel.OWNERUNITDETAIL_ID = drOWNERUNITDETAIL["OWNERUNITDETAIL_ID"].TryParseToInt();
            }
            if (drOWNERUNITDETAIL["OWNERUNIT_ID"].ToString() != "")
            {
                ownerunitdetailModel.OWNERUNIT_ID = drOWNERUNITDETAIL["OWNERUNIT_ID"].TryParseToInt();
            }
            if (drOWNERUNITDETAIL["OWNERUNIT_TYPE"].ToString() != "")
            {
                ownerunitdetailModel.OWNERUNIT_TYPE = drOWNERUNITDETAIL["OWNERUNIT_TYPE"].TryParseToInt();
            }
            if (drOWNERUNITDETAIL["OWNERUNIT_NATURE"].ToString() != "")
            {
                ownerunitdetailModel.OWNERUNIT_NATURE = drOWNERUNITDETAIL["OWNERUNIT_NATURE"].TryParseToInt();
            }
            ownerunitdetailModel.OWNERUNIT_NAME = drOWNERUNITDETAIL["OWNERUNIT_NAME"].ToString();
            ownerunitdetailModel.TAXPAYER_IDENTIFYCODE = drOWNERUNITDETAIL["TAXPAYER_IDENTIFYCODE"].ToString();
            ownerunitdetailModel.OWNERUNIT_DRAWER = drOWNERUNITDETAIL["OWNERUNIT_DRAWER"].ToString();
            ownerunitdetailModel.BANK_NAME = drOWNERUNITDETAIL["BANK_NAME"].ToString();
            ownerunitdetailModel.BANK_ACCOUNT = drOWNERUNITDETAIL["BANK_ACCOUNT"].ToString();
            ownerunitdetailModel.OWNERUNIT_LINKMAN = drOWNERUNITDETAIL["OWNERUNIT_LINKMAN"].ToString();
            ownerunitdetailModel.OWNERUNIT_LINKMANIDCARD = drOWNERUNITDETAIL["OWNERUNIT_LINKMANIDCARD"].ToString();
            ownerunitdetailModel.OWNERUNIT_TELEPHONE = drOWNERUNITDETAIL["OWNERUNIT_TELEPHONE"].ToString();
            ownerunitdetailModel.OWNERUNIT_MOBILEPHONE = drOWNERUNITDETAIL["OWNERUNIT_MOBILEPHONE"].ToString();
            ownerunitdetailModel.OWNERUNIT_ADDRESS = drOWNERUNITDETAIL["OWNERUNIT_ADDRESS"].ToString();
            if (drOWNERUNITDETAIL["STAFF_ID"].ToString() != "")
            {
                ownerunitdetailModel.STAFF_ID = drOWNERUNITDETAIL["STAFF_ID"].TryParseToInt();
            }
            ownerunitdetailModel.STAFF_NAME = drOWNERUNITDETAIL["STAFF_NAME"].ToString();
            if (drOWNERUNITDETAIL["OPERATE_DATE"].ToString() != "")
            {
                ownerunitdetailModel.OPERATE_DATE = drOWNERUNITDETAIL["OPERATE_DATE"].TryParseToDateTime();
            }
            ownerunitdetailModel.OWNERUNITDETAIL_DESC = drOWNERUNITDETAIL["OWNERUNITDETAIL_DESC"].ToString();
        }
        /// <summary>
        /// When Select finds no row for the ID, a new model is still returned with every property
        /// at its default rather than null, so callers must check its OWNERUNITDETAIL_ID to tell a
        /// miss from a hit.
        /// </summary>
        public static BusinessManDetailModel GetBusinessManDetailDetail(Transaction transaction, int OWNERUNITDETAILId)
        {
            BusinessManDetailModel ownerunitdetailModel = new BusinessManDetailModel();
            var _OWNERUNITDETAIL = new OWNERUNITDETAIL(transaction);
            _OWNERUNITDETAIL.OWNERUNITDETAIL_ID = OWNERUNITDETAILId;
            if (_OWNERUNITDETAIL.Select())
            {
                ownerunitdetailModel.OWNERUNITDETAIL_ID = _OWNERUNITDETAIL.OWNERUNITDETAIL_ID;
                ownerunitdetailModel.OWNERUNIT_ID = _OWNERUNITDETAIL.OWNERUNIT_ID;
                ownerunitdetailModel.OWNERUNIT_TYPE = _OWNERUNITDETAIL.OWNERUNIT_TYPE;
                ownerunitdetailModel.OWNERUNIT_NATURE = _OWNERUNITDETAIL.OWNERUNIT_NATURE;
                ownerunitdetailModel.OWNERUNIT_NAME = _OWNERUNITDETAIL.OWNERUNIT_NAME;
                ownerunitdetailModel.TAXPAYER_IDENTIFYCODE = _OWNERUNITDETAIL.TAXPAYER_IDENTIFYCODE;
                ownerunitdetailModel.OWNERUNIT_DRAWER = _OWNERUNITDETAIL.OWNERUNIT_DRAWER;
                ownerunitdetailModel.BANK_NAME = _OWNERUNITDETAIL.BANK_NAME;
                ownerunitdetailModel.BANK_ACCOUNT = _OWNERUNITDETAIL.BANK_ACCOUNT;
                ownerunitdetailModel.OWNERUNIT_LINKMAN = _OWNERUNITDETAIL.OWNERUNIT_LINKMAN;
                ownerunitdetailModel.OWNERUNIT_LINKMANIDCARD = _OWNERUNITDETAIL.OWNERUNIT_LINKMANIDCARD;
                ownerunitdetailModel.OWNERUNIT_TELEPHONE = _OWNERUNITDETAIL.OWNERUNIT_TELEPHONE;
                ownerunitdetailModel.OWNERUNIT_MOBILEPHONE = _OWNERUNITDETAIL.OWNERUNIT_MOBILEPHONE;
                ownerunitdetailModel.OWNERUNIT_ADDRESS = _OWNERUNITDETAIL.OWNERUNIT_ADDRESS;
                ownerunitdetailModel.STAFF_ID = _OWNERUNITDETAIL.STAFF_ID;
                ownerunitdetailModel.STAFF_NAME = _OWNERUNITDETAIL.STAFF_NAME;
                ownerunitdetailModel.OPERATE_DATE = _OWNERUNITDETAIL.OPERATE_DATE;
                ownerunitdetailModel.OWNERUNITDETAIL_DESC = _OWNERUNITDETAIL.OWNERUNITDETAIL_DESC;
            }
            return ownerunitdetailModel;
        }
        public static bool SynchroBusinessManDetail(Transaction transaction, BusinessManDetailModel ownerunitdetailModel)
        {
            bool result = true;
            var _OWNERUNITDETAIL = new OWNERUNITDETAIL(transaction);
            // A null ID means a new record and is always inserted, returning true. A non-null ID
            // must match an existing row; otherwise the method returns false and writes nothing.
            if (ownerunitdetailModel.OWNERUNITDETAIL_ID != null)
            {
                _OWNERUNITDETAIL.OWNERUNITDETAIL_ID = ownerunitdetailModel.OWNERUNITDETAIL_ID;
                // Select loads the stored row first, so the following Update works on an object
                // that already holds its key.
                if (_OWNERUNITDETAIL.Select())
                {
                    SynchroModelToObject(_OWNERUNITDETAIL, ownerunitdetailModel);
                    _OWNERUNITDETAIL.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // No ID is set here, so the insert relies on the data object to supply or generate
                // its key.
                SynchroModelToObject(_OWNERUNITDETAIL, ownerunitdetailModel);
                _OWNERUNITDETAIL.Insert();
            }
            return result;
        }
        /// <summary>
        /// Every field except OWNERUNITDETAIL_ID is copied, so the key stays whatever Select loaded
        /// or stays unset for an insert. Null values in the model overwrite stored values rather
        /// than being skipped.
        /// </summary>
        public static void SynchroModelToObject(OWNERUNITDETAIL _OWNERUNITDETAIL, BusinessManDetailModel ownerunitdetailModel)
        {
            _OWNERUNITDETAIL.OWNERUNIT_ID = ownerunitdetailModel.OWNERUNIT_ID;
            _OWNERUNITDETAIL.OWNERUNIT_TYPE = ownerunitdetailModel.OWNERUNIT_TYPE;
            _OWNERUNITDETAIL.OWNERUNIT_NATURE = ownerunitdetailModel.OWNERUNIT_NATURE;
            _OWNERUNITDETAIL.OWNERUNIT_NAME = ownerunitdetailModel.OWNERUNIT_NAME;
            _OWNERUNITDETAIL.TAXPAYER_IDENTIFYCODE = ownerunitdetailModel.TAXPAYER_IDENTIFYCODE;
            _OWNERUNITDETAIL.OWNERUNIT_DRAWER = ownerunitdetailModel.OWNERUNIT_DRAWER;
            _OWNERUNITDETAIL.BANK_NAME = ownerunitdetailModel.BANK_NAME;
            _OWNERUNITDETAIL.BANK_ACCOUNT = ownerunitdetailModel.BANK_ACCOUNT;
            _OWNERUNITDETAIL.OWNERUNIT_LINKMAN = ownerunitdetailModel.OWNERUNIT_LINKMAN;
            _OWNERUNITDETAIL.OWNERUNIT_LINKMANIDCARD = ownerunitdetailModel.OWNERUNIT_LINKMANIDCARD;
            _OWNERUNITDETAIL.OWNERUNIT_TELEPHONE = ownerunitdetailModel.OWNERUNIT_TELEPHONE;
            _OWNERUNITDETAIL.OWNERUNIT_MOBILEPHONE = ownerunitdetailModel.OWNERUNIT_MOBILEPHONE;
            _OWNERUNITDETAIL.OWNERUNIT_ADDRESS = ownerunitdetailModel.OWNERUNIT_ADDRESS;
            _OWNERUNITDETAIL.STAFF_ID = ownerunitdetailModel.STAFF_ID;
            _OWNERUNITDETAIL.STAFF_NAME = ownerunitdetailModel.STAFF_NAME;
            _OWNERUNITDETAIL.OPERATE_DATE = ownerunitdetailModel.OPERATE_DATE;
            _OWNERUNITDETAIL.OWNERUNITDETAIL_DESC = ownerunitdetailModel.OWNERUNITDETAIL_DESC;
        }
        /// <summary>
        /// Returns true only when an ID is given and Select finds the row before Delete is called;
        /// a null ID or a missing row returns false without touching data.
        /// </summary>
        public static bool DeleteBusinessManDetail(Transaction transaction, int? OWNERUNITDETAILId)
        {
            bool result = false;
            if (OWNERUNITDETAILId.HasValue)
            {
                var _OWNERUNITDETAIL = new OWNERUNITDETAIL(transaction);
                _OWNERUNITDETAIL.OWNERUNITDETAIL_ID = OWNERUNITDETAILId;
                if (_OWNERUNITDETAIL.Select())
                {
                    _OWNERUNITDETAIL.Delete();
                    result = true;
                }
            }
            return result;
        }
    }
}
