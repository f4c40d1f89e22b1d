/*
 * Lists, loads, saves, soft-deletes and authorizes commodity business records in
 * HIGHWAY_STORAGE.T_COMMODITY_BUSINESS, converting between storage business objects and
 * COMMODITY_BUSINESSModel. Every method builds its business objects on the caller's Transaction,
 * so all reads and writes in one call share that transaction. The list query filters in two
 * stages: SQL conditions narrow the rows the database returns, then an in-memory DataView filter
 * runs after UPPER_STATE and QUALIFICATION_ENDDATE have been recomputed from auxiliary tables,
 * followed by in-memory sorting, counting and paging. Updates first copy the current row into the
 * history table and then apply SynchroModelToObject, which derives COMMODITY_QTYPE and stamps
 * OPERATE_DATE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using System.Data;
using HZQR.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.History.Business;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public class COMMODITY_BUSINESSHelper
    {
        /// <summary>
        /// Returns one page of records matching searchModel and sets TotalCount to the row count
        /// after every filter but before paging. `where` collects SQL for the main query, `where1`
        /// collects SQL for a separate shelf-binding query, and `where3` collects a DataView filter
        /// that is applied only after the computed columns are rewritten.
        /// </summary>
        public static List<AlsaRen.Common.Model.COMMODITY_BUSINESSModel> GetCOMMODITY_BUSINESSList(Transaction transaction, ref int TotalCount, SearchModel<AlsaRen.Common.Model.COMMODITY_BUSINESSModel> searchModel)
        {
            List<AlsaRen.Common.Model.COMMODITY_BUSINESSModel> list = new List<AlsaRen.Common.Model.COMMODITY_BUSINESSModel>();

            // Null means UPPER_STATE keeps the value computed in SQL; any non-null table, even an
            // empty one, makes every row's UPPER_STATE be recomputed against it.
            DataTable dt_BindCommodity = null;
            // When filled, these qualification rows overwrite each record's QUALIFICATION_ENDDATE
            // before filtering and mapping.
            DataTable dt_BindQualification = null;
            // `where` always starts with " AND " when non-empty, because the SQL templates place
            // {0} directly after an existing condition.
            string where = "";
            string where1 = "";
            // DataView filter syntax with no leading keyword; parts are joined with " and ".
            string where3 = "";
            // Key is a comma-separated list of column names, and each one gets a LIKE on Value,
            // OR'ed together; for example Key "COMMODITY_NAME,COMMODITY_BARCODE" with Value "tea"
            // gives "(COMMODITY_NAME like '%tea%' or COMMODITY_BARCODE like '%tea%')". Because it
            // runs as a DataView filter, the names must be columns of the result table.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    where3 += (where3 == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value + "%'";
                }
                // The parentheses keep the OR group together once later conditions are appended
                // with " and ".
                where3 = "(" + where3 + ")";
            }
            // With no SearchParameter, only the keyword filter, the default sort and paging apply.
            // The names passed to GetWhereSQL are the fields handled by the dedicated branches
            // below.
            if (searchModel.SearchParameter != null)
            {
                where = OperationDataHelper<AlsaRen.Common.Model.COMMODITY_BUSINESSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "A.", "COMMODITY_TYPE,UPPER_STATE,SERVERPART_ID,SERVERPARTSHOP_IDS,BUSINESSMAN_ID,COMMODITY_QTYPE,QUALIFICATION_ID,QUALIFICATION_ENDDATE,QUALIFICATION_ENDDATE_Start,QUALIFICATION_ENDDATE_End".Split(','));
                if (where != "")
                {
                    where = " AND " + where;
                }

                // The merchant id is expanded into a comma list: wherestr starts as the id itself
                // and GetSubType extends it by ref, using the OWNERUNIT rows loaded from dtUnit.
                // The same list restricts both the records and the qualification rows loaded for
                // the end-date refresh.
                if (searchModel.SearchParameter.BUSINESSMAN_ID != null)
                {
                    
                    DataTable dtUnit = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).FillDataTable("WHERE OWNERUNIT_NATURE = 2000");
                    string _BUSINESSMAN_ID_sub = searchModel.SearchParameter.BUSINESSMAN_ID.ToString();

                    string wherestr = _BUSINESSMAN_ID_sub;
                    new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).GetSubType(ref wherestr, _BUSINESSMAN_ID_sub, "", true, dtUnit);
                    where += " AND A.BUSINESSMAN_ID IN (" + wherestr + ")";
                    //查出6000商户指向商户下资质关联数据
                    dt_BindQualification = new SuperMap.RealEstate.Coop.Merchant.Business.QUALIFICATION(transaction).FillDataTable("WHERE BUSINESSMAN_ID IN (" + wherestr + ")");
                }
                // Each comma-separated type becomes a quoted literal, with single quotes doubled;
                // for example "12,15" gives IN ('12','15').
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.COMMODITY_TYPE))
                {
                    where += " AND A.COMMODITY_TYPE IN ('" + searchModel.SearchParameter.COMMODITY_TYPE.Replace("'", "''").Replace(",", "','") + "')";
                }
                // "-1" selects records with no qualification type and "0" selects records with any
                // type. Any other value is treated as an id list and passed through GetSafeIdList.
                if (searchModel.SearchParameter.COMMODITY_QTYPE == "-1")
                {
                    where += " AND A.COMMODITY_QTYPE IS NULL";
                }
                else if (searchModel.SearchParameter.COMMODITY_QTYPE == "0")
                {
                    where += " AND A.COMMODITY_QTYPE IS NOT NULL";
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.COMMODITY_QTYPE))
                {
                    where += " AND A.COMMODITY_QTYPE IN (" + GetSafeIdList(searchModel.SearchParameter.COMMODITY_QTYPE) + ")";
                }
                // Same convention as COMMODITY_QTYPE: "-1" means none, "0" means any, and anything
                // else is an id list.
                if (searchModel.SearchParameter.QUALIFICATION_ID == "-1")
                {
                    where += " AND A.QUALIFICATION_ID IS NULL";
                }
                else if (searchModel.SearchParameter.QUALIFICATION_ID == "0")
                {
                    where += " AND A.QUALIFICATION_ID IS NOT NULL";
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.QUALIFICATION_ID))
                {
                    where += " AND A.QUALIFICATION_ID IN (" + GetSafeIdList(searchModel.SearchParameter.QUALIFICATION_ID) + ")";
                }
                // Service-area and shop filters do not touch the main query; they only restrict
                // the shelf-binding query, where A is the whole-commodity view and B is
                // T_SERVERPARTSHOP.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_ID))
                {
                    where1 += " AND A.SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_ID) + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_IDS))
                {
                    where1 += " AND B.SERVERPARTSHOP_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + ")";
                }
                // The binding query runs only when a place filter was given. It joins commodities
                // to shops on service area and BUSINESSTYPE = SHOPTRADE and to
                // T_RTCOMMODITYBUSINESS links, keeping only commodities with COMMODITY_STATE 1 and
                // links with VALID_STATUS 1. The result is the set of COMMODITY_BUSINESS_ID values
                // shelved in the matching places.
                if (!string.IsNullOrWhiteSpace(where1))
                {
                    string sql = string.Format(@"SELECT 
                            A.COMMODITY_NAME,A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE,
                            B.SERVERPART_ID,B.SERVERPART_NAME,B.SHOPSHORTNAME,C.COMMODITY_BUSINESS_ID 
                        FROM 
                            HIGHWAY_STORAGE.V_WHOLE_COMMODITY A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_STORAGE.T_RTCOMMODITYBUSINESS C 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID AND 
                            A.BUSINESSTYPE = B.SHOPTRADE AND 
                            A.COMMODITY_ID = C.COMMODITY_ID AND
                            A.COMMODITY_STATE = 1 AND C.VALID_STATUS = 1{0} 
                        GROUP BY 
                            A.COMMODITY_NAME,A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE,
                            B.SERVERPART_ID,B.SERVERPART_NAME,B.SHOPSHORTNAME,C.COMMODITY_BUSINESS_ID", where1);
                    dt_BindCommodity = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY(transaction).ExecuteDataTable(sql);
                }
                // An UPPER_STATE filter makes dt_BindCommodity non-null so the recompute loop
                // runs. With no place filter that table is empty, so every row becomes 0 and
                // filtering UPPER_STATE = 1 returns nothing.
                if (searchModel.SearchParameter.UPPER_STATE != null)
                {
                    if (dt_BindCommodity == null)
                    {
                        dt_BindCommodity = new System.Data.DataTable();
                    }
                    where3 += (where3 == "" ? "" : " and ") + "UPPER_STATE = " + searchModel.SearchParameter.UPPER_STATE.ToString();
                }
                // If no merchant filter loaded qualifications, all qualification rows are loaded
                // so end dates are refreshed before filtering. The bound is formatted yyyyMMdd, so
                // it compares numerically with the stored eight-digit value. DateTime.Parse throws
                // on text it cannot read.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.QUALIFICATION_ENDDATE_Start))
                {
                    if (dt_BindQualification == null)
                    {
                        dt_BindQualification = new SuperMap.RealEstate.Coop.Merchant.Business.QUALIFICATION(transaction).FillDataTable("");
                    }
                    where3 += (where3 == "" ? "" : " and ") + "QUALIFICATION_ENDDATE >= " + DateTime.Parse(searchModel.SearchParameter.QUALIFICATION_ENDDATE_Start).ToString("yyyyMMdd");
                }
                // Upper bound on the end date; it follows the same loading and yyyyMMdd rules as
                // the lower bound.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.QUALIFICATION_ENDDATE_End))
                {
                    if (dt_BindQualification == null)
                    {
                        dt_BindQualification = new SuperMap.RealEstate.Coop.Merchant.Business.QUALIFICATION(transaction).FillDataTable("");
                    }
                    where3 += (where3 == "" ? "" : " and ") + "QUALIFICATION_ENDDATE <= " + DateTime.Parse(searchModel.SearchParameter.QUALIFICATION_ENDDATE_End).ToString("yyyyMMdd");
                }
            }
            // The first branch returns typed records with their CUSTOMTYPE_NAME, and the second
            // returns records whose COMMODITY_TYPE is null with a NULL name. `where` is applied to
            // both branches. A record whose COMMODITY_TYPE is non-null but matches no
            // CUSTOMTYPE_ID appears in neither branch. The initial UPPER_STATE is 1 when
            // SERVERPART_NAME is set.
            string sql1 = string.Format(@"SELECT 
                    A.*,CASE WHEN SERVERPART_NAME IS NULL THEN 0 ELSE 1 END AS UPPER_STATE,
                    B.CUSTOMTYPE_NAME 
                FROM 
                    HIGHWAY_STORAGE.T_COMMODITY_BUSINESS A,
                    HIGHWAY_STORAGE.T_CUSTOMTYPE B 
                WHERE 
                    A.COMMODITY_TYPE = TO_CHAR(B.CUSTOMTYPE_ID){0} 
                UNION ALL 
                SELECT 
                    A.*,CASE WHEN SERVERPART_NAME IS NULL THEN 0 ELSE 1 END AS UPPER_STATE,NULL 
                FROM 
                    HIGHWAY_STORAGE.T_COMMODITY_BUSINESS A 
                WHERE 
                    A.COMMODITY_TYPE IS NULL{0}", where);
            // Every column of T_COMMODITY_BUSINESS comes back through A.*, which the mapping loop
            // below reads by name.
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction).ExecuteDataTable(sql1);
            // Overrides the SQL-derived UPPER_STATE: a row is 1 only if its id appears in the
            // binding table, and 0 otherwise, including when that table is empty.
            if (dt_BindCommodity != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dt_BindCommodity.Rows.Count > 0)
                    {
                        // The id is compared as a quoted literal in a DataTable.Select expression.
                        if (dt_BindCommodity.Select("COMMODITY_BUSINESS_ID = '" + dr["COMMODITY_BUSINESS_ID"] + "'").Length > 0)
                        {
                            dr["UPPER_STATE"] = 1;
                            continue;
                        }
                    }
                    dr["UPPER_STATE"] = 0;
                }
            }
            // QUALIFICATION_ID holds a comma list that is used directly in an IN filter. Matches
            // are sorted by end date descending, so drs[0] carries the latest end date; for
            // example ids "3,7" with end dates 20250101 and 20260101 store 20260101. Records with
            // no matching qualification keep their stored value.
            if (dt_BindQualification != null && dt_BindQualification.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (!string.IsNullOrWhiteSpace(dr["QUALIFICATION_ID"].ToString()))
                    {
                        DataRow[] drs = dt_BindQualification.Select("QUALIFICATION_ID in (" + dr["QUALIFICATION_ID"] + ")", "QUALIFICATION_ENDDATE desc");
                        if (drs.Length > 0)
                        {
                            dr["QUALIFICATION_ENDDATE"] = drs[0]["QUALIFICATION_ENDDATE"];
                        }
                    }
                }
            }
            // The filter runs only now, so UPPER_STATE and QUALIFICATION_ENDDATE conditions see
            // the recomputed values rather than the stored ones.
            if (where3 != "")
            {
                dt.DefaultView.RowFilter = where3;
            }
            // SortStr must use DataView sort syntax over result columns; when it is blank, the
            // newest OPERATE_DATE comes first.
            dt.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "OPERATE_DATE desc" : searchModel.SortStr;
            // ToTable materializes the filtered, sorted view, so the count and the paging below
            // operate on the filtered rows.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging is done in memory by CommonHelper after the full result has been loaded and
            // counted.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            // Nullable fields are set only when the cell's text is non-empty, since
            // DBNull.ToString() returns "". Otherwise the model default stays in place.
            foreach (DataRow dr in dt.Rows)
            {
                AlsaRen.Common.Model.COMMODITY_BUSINESSModel _COMMODITY_BUSINESSModel = new AlsaRen.Common.Model.COMMODITY_BUSINESSModel();
                _COMMODITY_BUSINESSModel.COMMODITY_BUSINESS_ID = TypeParseExtenions.TryParseToInt(dr["COMMODITY_BUSINESS_ID"], 0);
                _COMMODITY_BUSINESSModel.COMMODITY_TYPE = dr["COMMODITY_TYPE"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_TYPENAME = dr["CUSTOMTYPE_NAME"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_NAME = dr["COMMODITY_NAME"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_BARCODE = dr["COMMODITY_BARCODE"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_UNIT = dr["COMMODITY_UNIT"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_RULE = dr["COMMODITY_RULE"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_ORI = dr["COMMODITY_ORI"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_GRADE = dr["COMMODITY_GRADE"].ToString();
                if (dr["COMMODITY_RETAILPRICE"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.COMMODITY_RETAILPRICE = TypeParseExtenions.TryParseToDouble(dr["COMMODITY_RETAILPRICE"], 0);
                }
                if (dr["COMMODITY_MEMBERPRICE"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.COMMODITY_MEMBERPRICE = TypeParseExtenions.TryParseToDouble(dr["COMMODITY_MEMBERPRICE"], 0);
                }
                if (dr["COMMODITY_PURCHASEPRICE"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.COMMODITY_PURCHASEPRICE = TypeParseExtenions.TryParseToDouble(dr["COMMODITY_PURCHASEPRICE"], 0);
                }
                if (dr["METERINGMETHOD"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.METERINGMETHOD = TypeParseExtenions.TryParseToShort(dr["METERINGMETHOD"], (short)0);
                }
                if (dr["DUTY_PARAGRAPH"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.DUTY_PARAGRAPH = TypeParseExtenions.TryParseToDouble(dr["DUTY_PARAGRAPH"], 0);
                }
                if (dr["RETAIL_DUTY"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.RETAIL_DUTY = TypeParseExtenions.TryParseToDouble(dr["RETAIL_DUTY"], 0);
                }
                if (dr["BUSINESSMAN_ID"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.BUSINESSMAN_ID = TypeParseExtenions.TryParseToInt(dr["BUSINESSMAN_ID"], 0);
                }
                if (dr["SUPPLIER_ID"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.SUPPLIER_ID = TypeParseExtenions.TryParseToInt(dr["SUPPLIER_ID"], 0);
                }
                _COMMODITY_BUSINESSModel.QUALIFICATION_ID = dr["QUALIFICATION_ID"].ToString();
                if (!string.IsNullOrWhiteSpace(dr["QUALIFICATION_ENDDATE"].ToString()))
                {
                    // The stored end date is a yyyyMMdd number, which is converted to the model's
                    // date text by TranslateDateTime.
                    _COMMODITY_BUSINESSModel.QUALIFICATION_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(dr["QUALIFICATION_ENDDATE"].ToString());
                }
                _COMMODITY_BUSINESSModel.COMMODITY_QTYPE = dr["COMMODITY_QTYPE"].ToString();
                if (dr["STAFF_ID"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.STAFF_ID = TypeParseExtenions.TryParseToInt(dr["STAFF_ID"], 0);
                }
                _COMMODITY_BUSINESSModel.STAFF_NAME = dr["STAFF_NAME"].ToString();
                if (dr["OPERATE_DATE"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(dr["OPERATE_DATE"].ToString());
                }
                if (dr["COMMODITY_STATE"].ToString() != "")
                {
                    _COMMODITY_BUSINESSModel.COMMODITY_STATE = TypeParseExtenions.TryParseToShort(dr["COMMODITY_STATE"], (short)0);
                }
                // UPPER_STATE is always set, with 0 as the fallback when it cannot be parsed.
                _COMMODITY_BUSINESSModel.UPPER_STATE = TypeParseExtenions.TryParseToShort(dr["UPPER_STATE"], (short)0);
                _COMMODITY_BUSINESSModel.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
                _COMMODITY_BUSINESSModel.COMMODITY_DESC = dr["COMMODITY_DESC"].ToString();
                list.Add(_COMMODITY_BUSINESSModel);
            }
            return list;
        }

        /// <summary>
        /// 获取单挑记录详情
        /// </summary>
        public static COMMODITY_BUSINESSModel GetCOMMODITY_BUSINESSDetail(Transaction transaction, int COMMODITY_BUSINESSId)
        {
            // When no row has the given id, the model is returned with all fields at their
            // defaults, so callers can test COMMODITY_BUSINESS_ID to detect a miss.
            COMMODITY_BUSINESSModel _COMMODITY_BUSINESSModel = new COMMODITY_BUSINESSModel();
            SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS _COMMODITY_BUSINESS = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction);
            _COMMODITY_BUSINESS.COMMODITY_BUSINESS_ID = COMMODITY_BUSINESSId;
            // Select loads the row by the id assigned just above and returns false when none
            // exists.
            if (_COMMODITY_BUSINESS.Select())
            {
                _COMMODITY_BUSINESSModel.COMMODITY_BUSINESS_ID = _COMMODITY_BUSINESS.COMMODITY_BUSINESS_ID;
                _COMMODITY_BUSINESSModel.COMMODITY_TYPE = _COMMODITY_BUSINESS.COMMODITY_TYPE;
                if (!string.IsNullOrWhiteSpace(_COMMODITY_BUSINESSModel.COMMODITY_TYPE))
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE _CUSTOMTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.CUSTOMTYPE(transaction);
                    // The type is looked up through the encrypted-id property. The type name stays
                    // unset if no CUSTOMTYPE matches.
                    _CUSTOMTYPE.CUSTOMTYPE_ID_Encrypt = _COMMODITY_BUSINESSModel.COMMODITY_TYPE.ToEncrypt();
                    if (_CUSTOMTYPE.Select())
                    {
                        _COMMODITY_BUSINESSModel.COMMODITY_TYPENAME = _CUSTOMTYPE.CUSTOMTYPE_NAME;
                    }
                }
                _COMMODITY_BUSINESSModel.COMMODITY_NAME = _COMMODITY_BUSINESS.COMMODITY_NAME;
                _COMMODITY_BUSINESSModel.COMMODITY_BARCODE = _COMMODITY_BUSINESS.COMMODITY_BARCODE;
                _COMMODITY_BUSINESSModel.COMMODITY_UNIT = _COMMODITY_BUSINESS.COMMODITY_UNIT;
                _COMMODITY_BUSINESSModel.COMMODITY_RULE = _COMMODITY_BUSINESS.COMMODITY_RULE;
                _COMMODITY_BUSINESSModel.COMMODITY_ORI = _COMMODITY_BUSINESS.COMMODITY_ORI;
                _COMMODITY_BUSINESSModel.COMMODITY_GRADE = TypeParseExtenions.TryParseToString(_COMMODITY_BUSINESS.COMMODITY_GRADE);
                _COMMODITY_BUSINESSModel.COMMODITY_RETAILPRICE = _COMMODITY_BUSINESS.COMMODITY_RETAILPRICE;
                _COMMODITY_BUSINESSModel.COMMODITY_MEMBERPRICE = _COMMODITY_BUSINESS.COMMODITY_MEMBERPRICE;
                _COMMODITY_BUSINESSModel.COMMODITY_PURCHASEPRICE = _COMMODITY_BUSINESS.COMMODITY_PURCHASEPRICE;
                _COMMODITY_BUSINESSModel.METERINGMETHOD = _COMMODITY_BUSINESS.METERINGMETHOD;
                _COMMODITY_BUSINESSModel.DUTY_PARAGRAPH = _COMMODITY_BUSINESS.DUTY_PARAGRAPH;
                _COMMODITY_BUSINESSModel.RETAIL_DUTY = _COMMODITY_BUSINESS.RETAIL_DUTY;
                _COMMODITY_BUSINESSModel.BUSINESSMAN_ID = _COMMODITY_BUSINESS.BUSINESSMAN_ID;
                _COMMODITY_BUSINESSModel.SUPPLIER_ID = _COMMODITY_BUSINESS.SUPPLIER_ID;
                _COMMODITY_BUSINESSModel.QUALIFICATION_ID = _COMMODITY_BUSINESS.QUALIFICATION_ID;
                _COMMODITY_BUSINESSModel.STAFF_ID = _COMMODITY_BUSINESS.STAFF_ID;
                _COMMODITY_BUSINESSModel.STAFF_NAME = _COMMODITY_BUSINESS.STAFF_NAME;
                _COMMODITY_BUSINESSModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(TypeParseExtenions.TryParseToString(_COMMODITY_BUSINESS.OPERATE_DATE));
                _COMMODITY_BUSINESSModel.COMMODITY_STATE = _COMMODITY_BUSINESS.COMMODITY_STATE;
                _COMMODITY_BUSINESSModel.COMMODITY_DESC = _COMMODITY_BUSINESS.COMMODITY_DESC;
                // One QUALIFICATIONModel is added per comma-separated id, in the order the ids are
                // stored, each loaded through QUALIFICATIONHelper.
                if (!string.IsNullOrWhiteSpace(_COMMODITY_BUSINESSModel.QUALIFICATION_ID))
                {
                    _COMMODITY_BUSINESSModel.QUALIFICATIONList = new List<QUALIFICATIONModel>();
                    foreach (string QUALIFICATION_ID in _COMMODITY_BUSINESSModel.QUALIFICATION_ID.Split(','))
                    {
                        QUALIFICATIONModel _QUALIFICATIONModel = QUALIFICATIONHelper.GetQUALIFICATIONDetail(transaction, TypeParseExtenions.TryParseToInt(QUALIFICATION_ID));
                        _COMMODITY_BUSINESSModel.QUALIFICATIONList.Add(_QUALIFICATIONModel);
                    }
                }

                // The model's SERVERPART_NAME starts out null, so += leaves exactly the stored
                // value.
                _COMMODITY_BUSINESSModel.SERVERPART_NAME += _COMMODITY_BUSINESS.SERVERPART_NAME;
            }
            return _COMMODITY_BUSINESSModel;
        }

        /// <summary>
        /// Updates the record when the model carries an id and inserts a new one otherwise. Returns
        /// false only when an id is given but no row exists; the insert path always returns true.
        /// </summary>
        public static bool SynchroCOMMODITY_BUSINESS(Transaction transaction, COMMODITY_BUSINESSModel commodity_businessModel)
        {
            bool flag = true;
            SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS _COMMODITY_BUSINESS = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction);
            if (commodity_businessModel.COMMODITY_BUSINESS_ID != null)
            {
                _COMMODITY_BUSINESS.COMMODITY_BUSINESS_ID = commodity_businessModel.COMMODITY_BUSINESS_ID;
                if (_COMMODITY_BUSINESS.Select())
                {
                    // The history copy is inserted before the model is applied, so it holds the
                    // values from before the edit.
                    SuperMap.RealEstate.HighWay.History.Business.COMMODITY_BUSINESS _COMMODITY_BUSINESS_history = new SuperMap.RealEstate.HighWay.History.Business.COMMODITY_BUSINESS(transaction);
                    _COMMODITY_BUSINESS_history.CopyFrom(_COMMODITY_BUSINESS);
                    _COMMODITY_BUSINESS_history.Insert();
                    SynchroModelToObject(_COMMODITY_BUSINESS, commodity_businessModel);
                    // SynchroModelToObject keeps the stored barcode when the model's is blank, so
                    // this runs only when neither one has a barcode.
                    if (string.IsNullOrWhiteSpace(_COMMODITY_BUSINESS.COMMODITY_BARCODE))
                    {
                        _COMMODITY_BUSINESS.GetCommodityBarCode();
                    }
                    _COMMODITY_BUSINESS.Update();
                    // Re-links qualifications for every commodity tied to this record through
                    // T_RTCOMMODITYBUSINESS. A commodity that already has a T_COMMODITY link with
                    // this QUALIFICATION_ID is left unchanged.
                    if (_COMMODITY_BUSINESS.QUALIFICATION_ID != null)
                    {
                        // GetSafeIdList strips everything except digits, commas, minus signs and
                        // spaces before the value is compared with "=".
                        DataTable dt_RTQUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction).FillDataTable("WHERE QUALIFICATION_ID = " + GetSafeIdList(_COMMODITY_BUSINESS.QUALIFICATION_ID) + " AND TABLE_NAME = 'HIGHWAY_STORAGE.T_COMMODITY'");
                        foreach (SuperMap.RealEstate.HighWay.Storage.Business.RTCOMMODITYBUSINESS _RTCOMMODITYBUSINESS in new SuperMap.RealEstate.HighWay.Storage.Business.RTCOMMODITYBUSINESS(transaction).FillCollection("WHERE COMMODITY_BUSINESS_ID = " + _COMMODITY_BUSINESS.COMMODITY_BUSINESS_ID.ToString()))
                        {
                            if (dt_RTQUALIFICATION.Select("TABLE_ID = " + _RTCOMMODITYBUSINESS.COMMODITY_ID.ToString()).Length == 0)
                            {
                                SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION _RTQUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction);
                                // Removes every existing T_COMMODITY qualification link for this
                                // commodity, so that after the insert it has exactly one link,
                                // pointing at the current qualification.
                                _RTQUALIFICATION.ExecuteNonQuery("DELETE FROM COOP_MERCHANT.T_RTQUALIFICATION WHERE TABLE_ID = " + _RTCOMMODITYBUSINESS.COMMODITY_ID.ToString() + " AND TABLE_NAME = 'HIGHWAY_STORAGE.T_COMMODITY'");
                                // The qualification id is parsed from the record's string field
                                // with TryParseToInt.
                                _RTQUALIFICATION.QUALIFICATION_ID = TypeParseExtenions.TryParseToInt(_COMMODITY_BUSINESS.QUALIFICATION_ID);
                                _RTQUALIFICATION.TABLE_ID = _RTCOMMODITYBUSINESS.COMMODITY_ID;
                                _RTQUALIFICATION.TABLE_NAME = "HIGHWAY_STORAGE.T_COMMODITY";
                                _RTQUALIFICATION.Insert();
                            }
                        }
                    }
                }
                else
                {
                    // An id was supplied but Select found no row, so nothing is written, not even
                    // a history copy.
                    flag = false;
                }
            }
            else
            {
                // Insert path: when no barcode was supplied, one is generated after the Insert and
                // saved with a second Update.
                SynchroModelToObject(_COMMODITY_BUSINESS, commodity_businessModel);
                _COMMODITY_BUSINESS.Insert();
                if (string.IsNullOrWhiteSpace(_COMMODITY_BUSINESS.COMMODITY_BARCODE))
                {
                    _COMMODITY_BUSINESS.GetCommodityBarCode();
                    _COMMODITY_BUSINESS.Update();
                }
            }
            return flag;
        }

        #region 转换模型       
        /// <summary>
        /// Copies model values onto the business object. Barcode and grade are copied only when
        /// non-blank, so existing values survive blank input. COMMODITY_QTYPE and
        /// QUALIFICATION_ENDDATE are derived rather than copied, and OPERATE_DATE is always
        /// stamped.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS _COMMODITY_BUSINESS, COMMODITY_BUSINESSModel commodity_businessModel)
        {
            _COMMODITY_BUSINESS.COMMODITY_TYPE = commodity_businessModel.COMMODITY_TYPE;
            _COMMODITY_BUSINESS.COMMODITY_NAME = commodity_businessModel.COMMODITY_NAME;
            if (!string.IsNullOrWhiteSpace(commodity_businessModel.COMMODITY_BARCODE))
            {
                _COMMODITY_BUSINESS.COMMODITY_BARCODE = commodity_businessModel.COMMODITY_BARCODE;
            }
            _COMMODITY_BUSINESS.COMMODITY_UNIT = commodity_businessModel.COMMODITY_UNIT;
            _COMMODITY_BUSINESS.COMMODITY_RULE = commodity_businessModel.COMMODITY_RULE;
            _COMMODITY_BUSINESS.COMMODITY_ORI = commodity_businessModel.COMMODITY_ORI;
            if (!string.IsNullOrWhiteSpace(commodity_businessModel.COMMODITY_GRADE))
            {
                // The grade text is parsed to a short; the model holds it as a string and the
                // table stores a number.
                _COMMODITY_BUSINESS.COMMODITY_GRADE = TypeParseExtenions.TryParseToShort(commodity_businessModel.COMMODITY_GRADE);
            }
            _COMMODITY_BUSINESS.COMMODITY_RETAILPRICE = commodity_businessModel.COMMODITY_RETAILPRICE;
            _COMMODITY_BUSINESS.COMMODITY_MEMBERPRICE = commodity_businessModel.COMMODITY_MEMBERPRICE;
            _COMMODITY_BUSINESS.COMMODITY_PURCHASEPRICE = commodity_businessModel.COMMODITY_PURCHASEPRICE;
            _COMMODITY_BUSINESS.METERINGMETHOD = commodity_businessModel.METERINGMETHOD;
            _COMMODITY_BUSINESS.DUTY_PARAGRAPH = commodity_businessModel.DUTY_PARAGRAPH;
            _COMMODITY_BUSINESS.RETAIL_DUTY = commodity_businessModel.RETAIL_DUTY;
            _COMMODITY_BUSINESS.BUSINESSMAN_ID = commodity_businessModel.BUSINESSMAN_ID;
            _COMMODITY_BUSINESS.SUPPLIER_ID = commodity_businessModel.SUPPLIER_ID;
            _COMMODITY_BUSINESS.QUALIFICATION_ID = commodity_businessModel.QUALIFICATION_ID;
            // A linked qualification takes precedence: type 1 with the end date cleared. Otherwise
            // an explicit end date gives type 2 stored as yyyyMMdd; for example 2025-06-30 becomes
            // 20250630. With neither, both fields are cleared.
            if (!string.IsNullOrWhiteSpace(_COMMODITY_BUSINESS.QUALIFICATION_ID))
            {
                _COMMODITY_BUSINESS.COMMODITY_QTYPE = 1;
                _COMMODITY_BUSINESS.QUALIFICATION_ENDDATE = null;
            }
            else if (!string.IsNullOrWhiteSpace(commodity_businessModel.QUALIFICATION_ENDDATE))
            {
                _COMMODITY_BUSINESS.COMMODITY_QTYPE = 2;
                _COMMODITY_BUSINESS.QUALIFICATION_ENDDATE = long.Parse(DateTime.Parse(commodity_businessModel.QUALIFICATION_ENDDATE).ToString("yyyyMMdd"));
            }
            else
            {
                _COMMODITY_BUSINESS.COMMODITY_QTYPE = null;
                _COMMODITY_BUSINESS.QUALIFICATION_ENDDATE = null;
            }
            _COMMODITY_BUSINESS.STAFF_ID = commodity_businessModel.STAFF_ID;
            _COMMODITY_BUSINESS.STAFF_NAME = commodity_businessModel.STAFF_NAME;
            // A blank OPERATE_DATE is stamped with the current time; either way the value is
            // stored as a yyyyMMddHHmmss long, for example 20250630142501.
            if (string.IsNullOrWhiteSpace(commodity_businessModel.OPERATE_DATE))
            {
                _COMMODITY_BUSINESS.OPERATE_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            else
            {
                _COMMODITY_BUSINESS.OPERATE_DATE = long.Parse(DateTime.Parse(commodity_businessModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            _COMMODITY_BUSINESS.COMMODITY_STATE = commodity_businessModel.COMMODITY_STATE;
            _COMMODITY_BUSINESS.SERVERPART_NAME = commodity_businessModel.SERVERPART_NAME;
            _COMMODITY_BUSINESS.COMMODITY_DESC = commodity_businessModel.COMMODITY_DESC;
        }
        #endregion
        /// <summary>
        /// 删除记录
        /// </summary>
        public static bool DeleteCOMMODITY_BUSINESS(Transaction transaction, int? COMMODITY_BUSINESSId)
        {
            bool flag = false;
            if (COMMODITY_BUSINESSId != null)
            {
                SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS _COMMODITY_BUSINESS = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction);
                _COMMODITY_BUSINESS.COMMODITY_BUSINESS_ID = COMMODITY_BUSINESSId;
                if (_COMMODITY_BUSINESS.Select())
                {
                    _COMMODITY_BUSINESS.COMMODITY_STATE = 0;
                    flag = _COMMODITY_BUSINESS.Update();
                }
            }
            return flag;
        }

        /// <summary>
        /// Grants a manual qualification end date. The record is snapshotted to history first, then
        /// the end date is set to the given date or to one year from now, and the editing staff
        /// member and current time are stamped. Returns true whenever the record exists.
        /// </summary>
        public static bool AuthorizeQualification(Transaction transaction, int CommodityBusinessId, string QualificationEnddate,int? Staff_ID,string Staff_Name)
        {
            bool flag = false;
            SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS _COMMODITY_BUSINESS = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY_BUSINESS(transaction);
            _COMMODITY_BUSINESS.COMMODITY_BUSINESS_ID = CommodityBusinessId;
            if (_COMMODITY_BUSINESS.Select())
            {
                SuperMap.RealEstate.HighWay.History.Business.COMMODITY_BUSINESS _COMMODITY_BUSINESS_history = new SuperMap.RealEstate.HighWay.History.Business.COMMODITY_BUSINESS(transaction);
                _COMMODITY_BUSINESS_history.CopyFrom(_COMMODITY_BUSINESS);
                _COMMODITY_BUSINESS_history.Insert();
                if (string.IsNullOrWhiteSpace(QualificationEnddate))
                {
                    _COMMODITY_BUSINESS.QUALIFICATION_ENDDATE = long.Parse(DateTime.Now.AddYears(1).ToString("yyyyMMdd"));
                }
                else
                {
                    _COMMODITY_BUSINESS.QUALIFICATION_ENDDATE = long.Parse(DateTime.Parse(QualificationEnddate).ToString("yyyyMMdd"));
                }
                // QTYPE becomes 2 only when no qualification is linked; a record with a linked
                // qualification keeps its current type but still receives the end date.
                if (string.IsNullOrWhiteSpace(_COMMODITY_BUSINESS.QUALIFICATION_ID))
                {
                    _COMMODITY_BUSINESS.COMMODITY_QTYPE = 2;
                }
                _COMMODITY_BUSINESS.STAFF_ID = Staff_ID;
                _COMMODITY_BUSINESS.STAFF_NAME = Staff_Name;
                _COMMODITY_BUSINESS.OPERATE_DATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                _COMMODITY_BUSINESS.Update();
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Keeps only digits, commas, minus signs and spaces, in their original order; for example
        /// "1, 2;x3" becomes "1, 23". Input with none of these characters yields an empty string.
        /// </summary>
        private static string GetSafeIdList(string ids)
        {
            return new string(ids.Where(c => (c >= '0' && c <= '9') || c == ',' || c == '-' || c == ' ').ToArray());
        }
    }
}
