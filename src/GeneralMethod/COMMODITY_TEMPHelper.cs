/*
 * Reads, writes and retires rows of the COMMODITY_TEMP table for callers that pass in an open
 * Transaction, on which every business object here is built. Listing filters in two stages: search
 * fields become a SQL WHERE clause run by FillDataTable, then a keyword filter, sort and paging
 * are applied to the returned DataTable in memory, and BindDataRowToModel turns each remaining row
 * into a model. QUALIFICATION_DATE, QUALIFICATION_DELAYDATE and STATISTICS_DATE are stored as
 * eight-digit yyyyMMdd integers but carried as strings on the model, so SynchroModelToObject
 * converts one way and TranslateDateTime the other. Saving either inserts or updates. An update
 * that changes the delay date of an active record also spreads that date to matching records,
 * their images and the linked qualification, all through the same transaction object.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class COMMODITY_TEMPHelper
    {
        /// <summary>
        /// 获取COMMODITY_TEMP列表
        /// </summary>
        public static List<Model.COMMODITY_TEMPModel> GetCOMMODITY_TEMPList(Transaction transaction, ref int TotalCount, SearchModel<Model.COMMODITY_TEMPModel> searchModel)
        {
            List<Model.COMMODITY_TEMPModel> commodity_tempList = new List<Model.COMMODITY_TEMPModel>();
            // strWhere holds the SQL clause sent to the database, and strWhere2 holds the DataView
            // row filter built from the keyword. They are kept apart because the second one runs
            // on rows that have already been fetched.
            string strWhere = "";
            string strWhere2 = "";
            // With no SearchParameter the WHERE clause stays empty and FillDataTable is called
            // with an empty string.
            if (searchModel.SearchParameter != null)
            {
                // The listed names are excluded from the generic clause because they are not plain
                // column equality tests; each one gets its own condition below. Each later
                // condition is appended with WHERE if nothing is there yet, otherwise with AND.
                strWhere = OperationDataHelper<Model.COMMODITY_TEMPModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS", "STATISTICS_DATE", "SEARCH_STARTDATE", "SEARCH_ENDDATE", "OPERATE_STARTDATE", "OPERATE_ENDDATE" });
                if (strWhere != "") strWhere = "WHERE " + strWhere;
                // Each comma-separated id is trimmed and kept only if it parses as an int, so an
                // input of "12, x ,7" becomes SERVERPART_ID IN (12,7).
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                    strWhere = strWhere + (strWhere == "" ? "WHERE " : " AND ") + "SERVERPART_ID IN (" + string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',').Select(id => id.Trim()).Where(id => int.TryParse(id, out int serverpartId))) + ")";
                // STATISTICS_DATE is compared as a number: the text is parsed with DateTime.Parse
                // and written as yyyyMMdd, matching the integers SynchroModelToObject stores.
                // DateTime.Parse throws on text it cannot parse, which ends the whole listing
                // call.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.STATISTICS_DATE))
                    strWhere = strWhere + (strWhere == "" ? "WHERE " : " AND ") + "STATISTICS_DATE = " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE).ToString("yyyyMMdd");
                // SEARCH_STARTDATE and SEARCH_ENDDATE bound QUALIFICATION_DATE inclusively at both
                // ends, again as yyyyMMdd integers.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SEARCH_STARTDATE))
                    strWhere = strWhere + (strWhere == "" ? "WHERE " : " AND ") + "QUALIFICATION_DATE >= " + DateTime.Parse(searchModel.SearchParameter.SEARCH_STARTDATE).ToString("yyyyMMdd");
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SEARCH_ENDDATE))
                    strWhere = strWhere + (strWhere == "" ? "WHERE " : " AND ") + "QUALIFICATION_DATE <= " + DateTime.Parse(searchModel.SearchParameter.SEARCH_ENDDATE).ToString("yyyyMMdd");
                // OPERATE_DATE is a real date column, so the bound goes through TO_DATE. Only the
                // text before the first space is parsed, which drops any time part the caller
                // sent.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.OPERATE_STARTDATE))
                    strWhere = strWhere + (strWhere == "" ? "WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + DateTime.Parse(searchModel.SearchParameter.OPERATE_STARTDATE.Split(' ')[0]).ToString("yyyy-MM-dd") + "','YYYY-MM-DD')";
                // The end bound is strictly less than the day after the given day (TO_DATE(...) +
                // 1 in Oracle date arithmetic), so records operated at any time on the end day are
                // still included.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.OPERATE_ENDDATE))
                    strWhere = strWhere + (strWhere == "" ? "WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + DateTime.Parse(searchModel.SearchParameter.OPERATE_ENDDATE.Split(' ')[0]).ToString("yyyy-MM-dd") + "','YYYY-MM-DD') + 1";
            }

            // Rows matching the SQL clause are loaded into one DataTable, and all later filtering,
            // sorting and paging work on this in-memory copy.
            DataTable dt_COMMODITY_TEMP = new COMMODITY_TEMP(transaction).FillDataTable(strWhere);

            // keyWord.Key may list several column names separated by commas. The value is searched
            // for as a substring in each of them, joined with or, so a row matches if any listed
            // column contains it.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // The value is escaped once for RowFilter LIKE syntax and then reused for every
                // column.
                string likeValue = EscapeRowFilterLikeValue(searchModel.keyWord.Value);
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    string columnName = key.Trim();
                    // Names that are not columns of the loaded table are skipped rather than
                    // passed to RowFilter, which throws on an unknown column.
                    if (!dt_COMMODITY_TEMP.Columns.Contains(columnName))
                        continue;
                    strWhere2 = strWhere2 + (strWhere2 == "" ? "" : " or ") + "[" + columnName + "] like '%" + likeValue + "%'";
                }
            }
            if (strWhere2 != "")
                dt_COMMODITY_TEMP.DefaultView.RowFilter = strWhere2;
            // A caller-supplied SortStr replaces the default order (newest STATISTICS_DATE first,
            // then COMMODITY_TEMP_ID ascending) and is handed to DefaultView.Sort as given.
            dt_COMMODITY_TEMP.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "STATISTICS_DATE desc,COMMODITY_TEMP_ID" : searchModel.SortStr;
            // ToTable materializes the filtered, sorted view, so the count and paging below see
            // only those rows, in that order.
            dt_COMMODITY_TEMP = dt_COMMODITY_TEMP.DefaultView.ToTable();
            // TotalCount is read before the paging call, so it counts every row left after both
            // filters, not only the rows of the returned page.
            TotalCount = dt_COMMODITY_TEMP.Rows.Count;
            dt_COMMODITY_TEMP = CommonHelper.GetDataTableWithPageSize(dt_COMMODITY_TEMP, searchModel.PageSize, searchModel.PageIndex);

            // Only the rows that come back from the paging call are converted to models.
            foreach (DataRow drCOMMODITY_TEMP in dt_COMMODITY_TEMP.Rows)
            {
                Model.COMMODITY_TEMPModel commodity_tempModel = new Model.COMMODITY_TEMPModel();
                BindDataRowToModel(drCOMMODITY_TEMP, commodity_tempModel);
                commodity_tempList.Add(commodity_tempModel);
            }
            return commodity_tempList;
        }
        /// <summary>
        /// Escapes a value for use inside a RowFilter LIKE pattern. *, %, [ and ] are wrapped in
        /// brackets so they match literally, and a single quote is doubled so it cannot close the
        /// quoted string; for example ab%c' becomes ab[%]c''. Null or empty input returns an empty
        /// string, which leaves only the surrounding wildcards in the pattern.
        /// </summary>
        private static string EscapeRowFilterLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 转换属性
        /// </summary>
        /// <param name="commodity_tempModel"></param>
        public static void BindDataRowToModel(DataRow drCOMMODITY_TEMP, Model.COMMODITY_TEMPModel commodity_tempModel)
        {
            // DBNull.ToString() is empty, so each nullable numeric or date field is set only when
            // its cell has a value and otherwise keeps the model's default. The text columns are
            // copied without this check, so a null cell becomes an empty string.
            if (drCOMMODITY_TEMP["COMMODITY_TEMP_ID"].ToString() != "")
            {
                commodity_tempModel.COMMODITY_TEMP_ID = drCOMMODITY_TEMP["COMMODITY_TEMP_ID"].TryParseToInt();
            }
            if (drCOMMODITY_TEMP["DATA_TYPE"].ToString() != "")
            {
                commodity_tempModel.DATA_TYPE = drCOMMODITY_TEMP["DATA_TYPE"].TryParseToShort();
            }
            if (drCOMMODITY_TEMP["COMMODITY_ID"].ToString() != "")
            {
                commodity_tempModel.COMMODITY_ID = drCOMMODITY_TEMP["COMMODITY_ID"].TryParseToInt();
            }
            if (drCOMMODITY_TEMP["COMMODITY_TYPE"].ToString() != "")
            {
                commodity_tempModel.COMMODITY_TYPE = drCOMMODITY_TEMP["COMMODITY_TYPE"].TryParseToInt();
            }
            commodity_tempModel.COMMODITY_TYPENAME = drCOMMODITY_TEMP["COMMODITY_TYPENAME"].ToString();
            commodity_tempModel.COMMODITY_NAME = drCOMMODITY_TEMP["COMMODITY_NAME"].ToString();
            commodity_tempModel.COMMODITY_BARCODE = drCOMMODITY_TEMP["COMMODITY_BARCODE"].ToString();
            if (drCOMMODITY_TEMP["SERVERPART_ID"].ToString() != "")
            {
                commodity_tempModel.SERVERPART_ID = drCOMMODITY_TEMP["SERVERPART_ID"].TryParseToInt();
            }
            commodity_tempModel.SERVERPART_NAME = drCOMMODITY_TEMP["SERVERPART_NAME"].ToString();
            if (drCOMMODITY_TEMP["BUSINESSTYPE"].ToString() != "")
            {
                commodity_tempModel.BUSINESSTYPE = drCOMMODITY_TEMP["BUSINESSTYPE"].TryParseToInt();
            }
            if (drCOMMODITY_TEMP["QUALIFICATION_ID"].ToString() != "")
            {
                commodity_tempModel.QUALIFICATION_ID = drCOMMODITY_TEMP["QUALIFICATION_ID"].TryParseToInt();
            }
            // These three columns hold yyyyMMdd integers, so their text goes through
            // TranslateDateTime to reach the model's string form. CREATE_DATE and OPERATE_DATE are
            // instead read as DateTime values.
            if (drCOMMODITY_TEMP["QUALIFICATION_DATE"].ToString() != "")
            {
                commodity_tempModel.QUALIFICATION_DATE = HZQR.Common.Common.Common.TranslateDateTime(drCOMMODITY_TEMP["QUALIFICATION_DATE"].ToString());
            }
            if (drCOMMODITY_TEMP["QUALIFICATION_DELAYDATE"].ToString() != "")
            {
                commodity_tempModel.QUALIFICATION_DELAYDATE = HZQR.Common.Common.Common.TranslateDateTime(drCOMMODITY_TEMP["QUALIFICATION_DELAYDATE"].ToString());
            }
            if (drCOMMODITY_TEMP["STATISTICS_DATE"].ToString() != "")
            {
                commodity_tempModel.STATISTICS_DATE = HZQR.Common.Common.Common.TranslateDateTime(drCOMMODITY_TEMP["STATISTICS_DATE"].ToString());
            }
            if (drCOMMODITY_TEMP["CREATE_DATE"].ToString() != "")
            {
                commodity_tempModel.CREATE_DATE = drCOMMODITY_TEMP["CREATE_DATE"].TryParseToDateTime();
            }
            if (drCOMMODITY_TEMP["STAFF_ID"].ToString() != "")
            {
                commodity_tempModel.STAFF_ID = drCOMMODITY_TEMP["STAFF_ID"].TryParseToInt();
            }
            commodity_tempModel.STAFF_NAME = drCOMMODITY_TEMP["STAFF_NAME"].ToString();
            if (drCOMMODITY_TEMP["OPERATE_DATE"].ToString() != "")
            {
                commodity_tempModel.OPERATE_DATE = drCOMMODITY_TEMP["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drCOMMODITY_TEMP["COMMODITY_TEMP_STATE"].ToString() != "")
            {
                commodity_tempModel.COMMODITY_TEMP_STATE = drCOMMODITY_TEMP["COMMODITY_TEMP_STATE"].TryParseToShort();
            }
            commodity_tempModel.COMMODITY_TEMP_DESC = drCOMMODITY_TEMP["COMMODITY_TEMP_DESC"].ToString();
        }
        /// <summary>
        /// 根据COMMODITY_TEMPId获取COMMODITY_TEMP实例
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="COMMODITY_TEMPId"></param>
        /// <returns></returns>
        public static Model.COMMODITY_TEMPModel GetCOMMODITY_TEMPDetail(Transaction transaction, int? COMMODITY_TEMPId, int? data_type, int? commodity_id, int? statistics_date)
        {
            // A new model is returned even when nothing is found, never null; a miss shows as a
            // model whose COMMODITY_TEMP_ID is null.
            Model.COMMODITY_TEMPModel commodity_tempModel = new Model.COMMODITY_TEMPModel();
            COMMODITY_TEMP _COMMODITY_TEMP = new COMMODITY_TEMP(transaction);
            // An id takes precedence: when it is given, the other three arguments are ignored and
            // the row is loaded by that id.
            if (COMMODITY_TEMPId.HasValue)
            {
                _COMMODITY_TEMP.COMMODITY_TEMP_ID = COMMODITY_TEMPId;
                _COMMODITY_TEMP.Select();
            }
            else
            {
                // Without an id, only the arguments that have values become search parameters.
                // statistics_date is matched against the stored yyyyMMdd integer, not a DateTime.
                if (data_type.HasValue)
                    _COMMODITY_TEMP.AddSearchParameter("DATA_TYPE", data_type);
                if (commodity_id.HasValue)
                    _COMMODITY_TEMP.AddSearchParameter("COMMODITY_ID", commodity_id);
                if (statistics_date.HasValue)
                    _COMMODITY_TEMP.AddSearchParameter("STATISTICS_DATE", statistics_date);
                _COMMODITY_TEMP.Search();
            }
            // Fields are copied only when the lookup produced an object that carries an id.
            if (_COMMODITY_TEMP.PropertyObject != null)
            {
                if (_COMMODITY_TEMP.COMMODITY_TEMP_ID.HasValue)
                {
                    commodity_tempModel.COMMODITY_TEMP_ID = _COMMODITY_TEMP.COMMODITY_TEMP_ID;
                    commodity_tempModel.DATA_TYPE = _COMMODITY_TEMP.DATA_TYPE;
                    commodity_tempModel.COMMODITY_ID = _COMMODITY_TEMP.COMMODITY_ID;
                    commodity_tempModel.COMMODITY_TYPE = _COMMODITY_TEMP.COMMODITY_TYPE;
                    commodity_tempModel.COMMODITY_TYPENAME = _COMMODITY_TEMP.COMMODITY_TYPENAME;
                    commodity_tempModel.COMMODITY_NAME = _COMMODITY_TEMP.COMMODITY_NAME;
                    commodity_tempModel.COMMODITY_BARCODE = _COMMODITY_TEMP.COMMODITY_BARCODE;
                    commodity_tempModel.SERVERPART_ID = _COMMODITY_TEMP.SERVERPART_ID;
                    commodity_tempModel.SERVERPART_NAME = _COMMODITY_TEMP.SERVERPART_NAME;
                    commodity_tempModel.BUSINESSTYPE = _COMMODITY_TEMP.BUSINESSTYPE;
                    commodity_tempModel.QUALIFICATION_ID = _COMMODITY_TEMP.QUALIFICATION_ID;
                    // Integer date fields are converted through TranslateDateTime, as in
                    // BindDataRowToModel, and are left unset when null.
                    if (_COMMODITY_TEMP.QUALIFICATION_DATE.HasValue)
                    {
                        commodity_tempModel.QUALIFICATION_DATE = HZQR.Common.Common.Common.TranslateDateTime(_COMMODITY_TEMP.QUALIFICATION_DATE.ToString());
                    }
                    if (_COMMODITY_TEMP.QUALIFICATION_DELAYDATE.HasValue)
                    {
                        commodity_tempModel.QUALIFICATION_DELAYDATE = HZQR.Common.Common.Common.TranslateDateTime(_COMMODITY_TEMP.QUALIFICATION_DELAYDATE.ToString());
                    }
                    if (_COMMODITY_TEMP.STATISTICS_DATE.HasValue)
                    {
                        commodity_tempModel.STATISTICS_DATE = HZQR.Common.Common.Common.TranslateDateTime(_COMMODITY_TEMP.STATISTICS_DATE.ToString());
                    }
                    commodity_tempModel.CREATE_DATE = _COMMODITY_TEMP.CREATE_DATE;
                    commodity_tempModel.STAFF_ID = _COMMODITY_TEMP.STAFF_ID;
                    commodity_tempModel.STAFF_NAME = _COMMODITY_TEMP.STAFF_NAME;
                    commodity_tempModel.OPERATE_DATE = _COMMODITY_TEMP.OPERATE_DATE;
                    commodity_tempModel.COMMODITY_TEMP_STATE = _COMMODITY_TEMP.COMMODITY_TEMP_STATE;
                    commodity_tempModel.COMMODITY_TEMP_DESC = _COMMODITY_TEMP.COMMODITY_TEMP_DESC;
                }
            }
            return commodity_tempModel;
        }
        /// <summary>
        /// 同步COMMODITY_TEMP
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="commodity_tempModel"></param>
        /// <returns></returns>
        public static bool SynchroCOMMODITY_TEMP(Transaction transaction, Model.COMMODITY_TEMPModel commodity_tempModel)
        {
            // Returns false only when an id is given and no row with that id exists; both the
            // insert and the update paths report true.
            bool result = true;
            COMMODITY_TEMP _COMMODITY_TEMP = new COMMODITY_TEMP(transaction);
            if (commodity_tempModel.COMMODITY_TEMP_ID.HasValue)
            {
                _COMMODITY_TEMP.COMMODITY_TEMP_ID = commodity_tempModel.COMMODITY_TEMP_ID;
                if (_COMMODITY_TEMP.Select())
                {
                    bool CHANGE_DELAY = false;
                    // This test must run before SynchroModelToObject overwrites the loaded values.
                    // It holds when the stored state is above zero (a null state compares as
                    // false), the incoming delay date is not blank, and the stored delay is null
                    // or differs from the incoming one once that is converted to a yyyyMMdd
                    // integer.
                    if (_COMMODITY_TEMP.COMMODITY_TEMP_STATE?.TryParseToInt() > 0 && !string.IsNullOrWhiteSpace(commodity_tempModel.QUALIFICATION_DELAYDATE)
                        && (_COMMODITY_TEMP.QUALIFICATION_DELAYDATE == null || _COMMODITY_TEMP.QUALIFICATION_DELAYDATE != int.Parse(DateTime.Parse(commodity_tempModel.QUALIFICATION_DELAYDATE).ToString("yyyyMMdd"))))
                    {
                        CHANGE_DELAY = true;
                    }
                    // From here on, _COMMODITY_TEMP carries the new values, including the
                    // converted delay date that is copied to the related rows below.
                    SynchroModelToObject(_COMMODITY_TEMP, commodity_tempModel);
                    _COMMODITY_TEMP.Update();
                    if (CHANGE_DELAY)
                    {
                        // Related records are the other rows with a state above zero that share
                        // this row's QUALIFICATION_ID, STATISTICS_DATE and SERVERPART_ID, with the
                        // values placed directly into the filter text.
                        foreach (COMMODITY_TEMP _COMMODITY_TEMP_next in new COMMODITY_TEMP(transaction).FillCollection($"WHERE COMMODITY_TEMP_STATE > 0 AND QUALIFICATION_ID = {_COMMODITY_TEMP.QUALIFICATION_ID} AND STATISTICS_DATE = {_COMMODITY_TEMP.STATISTICS_DATE} AND SERVERPART_ID = {_COMMODITY_TEMP.SERVERPART_ID} AND COMMODITY_TEMP_ID <> {_COMMODITY_TEMP.COMMODITY_TEMP_ID}"))
                        {
                            // Each related record takes the new delay date, plus the operator,
                            // operate date and description from the incoming model, and is marked
                            // CollectState.完成 whatever its previous state was.
                            _COMMODITY_TEMP_next.QUALIFICATION_DELAYDATE = _COMMODITY_TEMP.QUALIFICATION_DELAYDATE;
                            _COMMODITY_TEMP_next.STAFF_ID = commodity_tempModel.STAFF_ID;
                            _COMMODITY_TEMP_next.STAFF_NAME = commodity_tempModel.STAFF_NAME;
                            _COMMODITY_TEMP_next.OPERATE_DATE = commodity_tempModel.OPERATE_DATE;
                            _COMMODITY_TEMP_next.COMMODITY_TEMP_STATE = (short)CollectState.完成;
                            _COMMODITY_TEMP_next.COMMODITY_TEMP_DESC = commodity_tempModel.COMMODITY_TEMP_DESC;
                            _COMMODITY_TEMP_next.Update();
                            // T_IMAGE rows attached to the edited record are duplicated for the
                            // related record. Each copy gets a new SEQ_IMAGE id, the related
                            // record's id as TABLE_ID and SYSDATE as IMAGE_DATE, while images the
                            // related record already had are left in place.
                            string insertSql = $@"INSERT INTO HIGHWAY_STORAGE.T_IMAGE (
                                    IMAGE_ID,IMAGE_PATH,IMAGE_TYPE,IMAGE_INDEX,TABLE_ID,TABLE_NAME,
                                    IMAGE_CONTENT,IMAGE_DESC,IMAGE_URL,IMAGE_TITLE,IMAGE_DATE,ISVALID)
                                SELECT HIGHWAY_STORAGE.SEQ_IMAGE.NEXTVAL,IMAGE_PATH,IMAGE_TYPE,IMAGE_INDEX,
                                    {_COMMODITY_TEMP_next.COMMODITY_TEMP_ID},TABLE_NAME,IMAGE_CONTENT,IMAGE_DESC,IMAGE_URL,IMAGE_TITLE,SYSDATE,ISVALID 
                                FROM HIGHWAY_STORAGE.T_IMAGE 
                                WHERE TABLE_ID = {_COMMODITY_TEMP.COMMODITY_TEMP_ID} AND TABLE_NAME = 'T_COMMODITY_TEMP'";
                            _COMMODITY_TEMP_next.ExecuteNonQuery(insertSql);
                        }
                        // The qualification shared by these records is handled last, and only if a
                        // row with that id is found.
                        QUALIFICATION _QUALIFICATION = new QUALIFICATION(transaction);
                        _QUALIFICATION.QUALIFICATION_ID = _COMMODITY_TEMP.QUALIFICATION_ID;
                        if (_QUALIFICATION.Select())
                        {
                            QUALIFICATION_HIS _QUALIFICATION_HIS = new QUALIFICATION_HIS(transaction);
                            // The history row is built from the qualification before its end date
                            // is changed below, and is then given the new delay date and this
                            // operator.
                            _QUALIFICATION_HIS.CopyFrom(_QUALIFICATION, true);
                            _QUALIFICATION_HIS.QUALIFICATION_DELAYDATE = (long?)_COMMODITY_TEMP.QUALIFICATION_DELAYDATE;
                            _QUALIFICATION_HIS.STAFF_ID = commodity_tempModel.STAFF_ID;
                            _QUALIFICATION_HIS.STAFF_NAME = commodity_tempModel.STAFF_NAME;
                            _QUALIFICATION_HIS.OPERATE_DATE = commodity_tempModel.OPERATE_DATE;
                            _QUALIFICATION_HIS.Insert();
                            // The qualification's QUALIFICATION_ENDDATE becomes the new yyyyMMdd
                            // delay date, cast to long? for that property.
                            _QUALIFICATION.QUALIFICATION_ENDDATE = (long?)_COMMODITY_TEMP.QUALIFICATION_DELAYDATE;
                            _QUALIFICATION.STAFF_ID = commodity_tempModel.STAFF_ID;
                            _QUALIFICATION.STAFF_NAME = commodity_tempModel.STAFF_NAME;
                            _QUALIFICATION.OPERATE_DATE = commodity_tempModel.OPERATE_DATE;
                            _QUALIFICATION.Update();
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // Without an id the model is inserted. The id assigned by Insert is written back
                // into the caller's model so the caller can read it after the call.
                SynchroModelToObject(_COMMODITY_TEMP, commodity_tempModel);
                _COMMODITY_TEMP.Insert();
                commodity_tempModel.COMMODITY_TEMP_ID = _COMMODITY_TEMP.COMMODITY_TEMP_ID;
            }

            return result;
        }
        /// <summary>
        /// 领域模型转数据库模型
        /// </summary>
        /// <param name="_COMMODITY_TEMP"></param>
        /// <param name="commodity_tempModel"></param>
        public static void SynchroModelToObject(COMMODITY_TEMP _COMMODITY_TEMP, Model.COMMODITY_TEMPModel commodity_tempModel)
        {
            // COMMODITY_TEMP_ID is not copied here: the update path sets it before Select, and the
            // insert path reads it back after Insert.
            _COMMODITY_TEMP.DATA_TYPE = commodity_tempModel.DATA_TYPE;
            _COMMODITY_TEMP.COMMODITY_ID = commodity_tempModel.COMMODITY_ID;
            _COMMODITY_TEMP.COMMODITY_TYPE = commodity_tempModel.COMMODITY_TYPE;
            _COMMODITY_TEMP.COMMODITY_TYPENAME = commodity_tempModel.COMMODITY_TYPENAME;
            _COMMODITY_TEMP.COMMODITY_NAME = commodity_tempModel.COMMODITY_NAME;
            _COMMODITY_TEMP.COMMODITY_BARCODE = commodity_tempModel.COMMODITY_BARCODE;
            _COMMODITY_TEMP.SERVERPART_ID = commodity_tempModel.SERVERPART_ID;
            _COMMODITY_TEMP.SERVERPART_NAME = commodity_tempModel.SERVERPART_NAME;
            _COMMODITY_TEMP.BUSINESSTYPE = commodity_tempModel.BUSINESSTYPE;
            _COMMODITY_TEMP.QUALIFICATION_ID = commodity_tempModel.QUALIFICATION_ID;
            // Blank date strings leave the object's current value untouched instead of clearing
            // it. Non-blank ones are parsed and stored as yyyyMMdd integers, so any parseable form
            // of the same day maps to the same eight digits, and unparseable text makes
            // DateTime.Parse throw.
            if (!string.IsNullOrWhiteSpace(commodity_tempModel.QUALIFICATION_DATE))
            {
                _COMMODITY_TEMP.QUALIFICATION_DATE = int.Parse(DateTime.Parse(commodity_tempModel.QUALIFICATION_DATE).ToString("yyyyMMdd"));
            }
            if (!string.IsNullOrWhiteSpace(commodity_tempModel.QUALIFICATION_DELAYDATE))
            {
                _COMMODITY_TEMP.QUALIFICATION_DELAYDATE = int.Parse(DateTime.Parse(commodity_tempModel.QUALIFICATION_DELAYDATE).ToString("yyyyMMdd"));
            }
            if (!string.IsNullOrWhiteSpace(commodity_tempModel.STATISTICS_DATE))
            {
                _COMMODITY_TEMP.STATISTICS_DATE = int.Parse(DateTime.Parse(commodity_tempModel.STATISTICS_DATE).ToString("yyyyMMdd"));
            }
            // The remaining fields overwrite the object as given, nulls included.
            _COMMODITY_TEMP.CREATE_DATE = commodity_tempModel.CREATE_DATE;
            _COMMODITY_TEMP.STAFF_ID = commodity_tempModel.STAFF_ID;
            _COMMODITY_TEMP.STAFF_NAME = commodity_tempModel.STAFF_NAME;
            _COMMODITY_TEMP.OPERATE_DATE = commodity_tempModel.OPERATE_DATE;
            _COMMODITY_TEMP.COMMODITY_TEMP_STATE = commodity_tempModel.COMMODITY_TEMP_STATE;
            _COMMODITY_TEMP.COMMODITY_TEMP_DESC = commodity_tempModel.COMMODITY_TEMP_DESC;
        }
        /// <summary>
        /// 变更状态
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="COMMODITY_TEMPId"></param>
        /// <returns></returns>
        public static bool DeleteCOMMODITY_TEMP(Transaction transaction, int? COMMODITY_TEMPId)
        {
            // Nothing is removed: the record is kept and only its state is set to CollectState.作废.
            // The result is false when the id is null or no row matches; otherwise it is whatever
            // Update returns.
            bool result = false;
            if (COMMODITY_TEMPId.HasValue)
            {
                COMMODITY_TEMP _COMMODITY_TEMP = new COMMODITY_TEMP(transaction);
                _COMMODITY_TEMP.COMMODITY_TEMP_ID = COMMODITY_TEMPId;
                if (_COMMODITY_TEMP.Select())
                {
                    _COMMODITY_TEMP.COMMODITY_TEMP_STATE = (short)CollectState.作废;
                    result = _COMMODITY_TEMP.Update();
                }
            }
            return result;
        }
    }
}
