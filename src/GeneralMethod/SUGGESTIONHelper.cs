/*
 * Queries, maps, saves and soft-deletes rows of MOBILESERVICE_PLATFORM.T_SUGGESTION, each method
 * building its SQL text and running it through an APPMANAGE business object created on the
 * caller's Transaction. The list method builds a WHERE clause from the search model and loads the
 * matching rows. It then filters them by keyword, sorts, counts and pages them in memory, and maps
 * each row with BindDataRowToModel, which the detail method also uses for its single row. The save
 * method fills in missing service-area and shop codes, then either updates an existing row or
 * takes a new key from a sequence and inserts. Deletion only sets the state column to 0, and the
 * class keeps no state between calls.
 */
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common;
using MobileServicePlatform = SuperMap.RealEstate.MobileServicePlatform;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; every database call goes through the Transaction passed in, and nothing
    /// here commits or rolls it back.
    /// </summary>
    public class SUGGESTIONHelper
    {
        /// <summary>
        /// 获取建议管理列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">总数</param>
        /// <param name="searchModel">搜索模型</param>
        /// <returns></returns>
        public static List<Model.SUGGESTIONModel> GetSUGGESTIONList(Transaction transaction, ref int TotalCount, Model.SearchModel<Model.SUGGESTIONModel> searchModel)
        {
            // The result list is returned empty, not null, when no rows match.
            List<Model.SUGGESTIONModel> mSUGGESTIONList = new List<Model.SUGGESTIONModel>();

            // strWhere stays empty when SearchParameter is null, so the SELECT then reads the
            // whole table before the keyword filter.
            string strWhere = $@"";
            string filterString = $@"";

            if (searchModel.SearchParameter != null)
            {
                // Multi-value and range properties are excluded so the generic builder skips them;
                // each gets its own clause below against a column whose name differs from the
                // property, e.g. SUGGESTION_TYPES filters SUGGESTION_TYPE.
                strWhere = OperationDataHelper<Model.SUGGESTIONModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                new string[] { "SUGGESTION_TYPES", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "MEMBERSHIP_IDS", "SUGGESTION_CREATEDATE_Start", "SUGGESTION_CREATEDATE_End", "SUGGESTION_STATES" });

                if (strWhere != "")
                {
                    // The keyword is added once here so each later clause only has to check
                    // whether strWhere is still empty to choose between WHERE and AND.
                    strWhere = " WHERE " + strWhere;
                }

                if (searchModel.SearchParameter.SUGGESTION_TYPES.TryParseToString() != "")
                {
                    // The comma-separated IDs are reduced to numeric entries before going into the
                    // IN list; e.g. "1, 2,x" yields SUGGESTION_TYPE IN (1,2).
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUGGESTION_TYPE IN (" + GetSafeIdList(searchModel.SearchParameter.SUGGESTION_TYPES.TryParseToString()) + ")";
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }

                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString()) + ")";
                }

                if (searchModel.SearchParameter.MEMBERSHIP_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "MEMBERSHIP_ID IN (" + GetSafeIdList(searchModel.SearchParameter.MEMBERSHIP_IDS.TryParseToString()) + ")";
                }

                if (searchModel.SearchParameter.SUGGESTION_CREATEDATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used, so a value carrying a time
                    // part is cut to its date and read with the YYYY/MM/DD mask; single quotes are
                    // doubled to keep the literal closed.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUGGESTION_CREATEDATE >= TO_DATE('" + searchModel.SearchParameter.SUGGESTION_CREATEDATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }

                if (searchModel.SearchParameter.SUGGESTION_CREATEDATE_End.TryParseToString() != "")
                {
                    // The end bound is exclusive and one day past the given date, so rows created
                    // at any time on the end date are included, whereas comparing to the bare date
                    // would stop at its midnight.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUGGESTION_CREATEDATE < TO_DATE('" + searchModel.SearchParameter.SUGGESTION_CREATEDATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }

                if (searchModel.SearchParameter.SUGGESTION_STATES.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUGGESTION_STATE IN (" + GetSafeIdList(searchModel.SearchParameter.SUGGESTION_STATES.TryParseToString()) + ")";
                }
            }

            // Every row passing the SQL filter is loaded into memory here; keyword filtering,
            // sorting and paging all run afterwards on this table.
            System.Data.DataTable dtSUGGESTION = new MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SUGGESTION" + strWhere, null, 0, 0);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key names one or more columns separated by commas, and each becomes a
                // LIKE test against the same value, joined with OR.
                string[] fields = searchModel.keyWord.Key.Split(',');
                foreach (string k in fields)
                {
                    // For keys "A,B" and value x this yields "A like '%x%' or B like '%x%'";
                    // quotes in the value are doubled and a null value becomes an empty search
                    // text.
                    filterString += (filterString == "" ? "" : " or ") + k + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (filterString != "")
            {
                // RowFilter uses DataView expression syntax, not Oracle SQL, so the key names must
                // be columns of the loaded table.
                dtSUGGESTION.DefaultView.RowFilter = filterString;
            }

            dtSUGGESTION.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the view with its filter and sort applied, so the following steps see
            // only matching rows in sorted order.
            dtSUGGESTION = dtSUGGESTION.DefaultView.ToTable();

            // TotalCount is taken before paging, so it reports all matching rows rather than the
            // size of the returned page.
            TotalCount = dtSUGGESTION.Rows.Count;

            // Paging works on the sorted copy, so page boundaries follow the SortStr order.
            dtSUGGESTION = CommonHelper.GetDataTableWithPageSize(dtSUGGESTION, searchModel.PageSize, searchModel.PageIndex);

            foreach (System.Data.DataRow drSUGGESTION in dtSUGGESTION.Rows)
            {
                Model.SUGGESTIONModel mSUGGESTION = new Model.SUGGESTIONModel();
                // Each row gets a fresh model, which BindDataRowToModel fills in place.
                BindDataRowToModel(drSUGGESTION, mSUGGESTION);
                mSUGGESTIONList.Add(mSUGGESTION);
            }

            return mSUGGESTIONList;
        }

        /// <summary>
        /// 过滤ID列表，只保留数字
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            List<string> idList = new List<string>();
            // A null input is treated as empty; an empty or all-invalid list returns an empty
            // string.
            foreach (string id in (ids ?? "").Split(','))
            {
                long value;
                // Entries are trimmed and must parse as a 64-bit integer; anything else, including
                // blanks from doubled commas, is dropped without error.
                if (long.TryParse(id.Trim(), out value))
                {
                    // The parsed value is written back out, so input "3, 007,abc" becomes "3,7".
                    idList.Add(value.ToString());
                }
            }
            return string.Join(",", idList);
        }

        /// <summary>
        /// 将DataRow数据赋值到Model中
        /// </summary>
        /// <param name="drSUGGESTION"></param>
        /// <param name="suggestionModel"></param>
        public static void BindDataRowToModel(System.Data.DataRow drSUGGESTION, Model.SUGGESTIONModel suggestionModel)
        {
            // Every column named below must exist in the row's table, since DataRow's string
            // indexer throws for an unknown column. Numeric and date properties are assigned only
            // when the cell text is non-empty, so a DBNull cell, whose ToString is empty, leaves
            // the property at the model's default.
            if (drSUGGESTION["SUGGESTION_ID"].ToString() != "")
            {
                suggestionModel.SUGGESTION_ID = drSUGGESTION["SUGGESTION_ID"].TryParseToInt();
            }
            if (drSUGGESTION["SUGGESTION_TYPE"].ToString() != "")
            {
                suggestionModel.SUGGESTION_TYPE = drSUGGESTION["SUGGESTION_TYPE"].TryParseToShort();
            }
            // Text columns are copied unconditionally; a DBNull cell becomes an empty string, not
            // null.
            suggestionModel.WECHAT_OPENID = drSUGGESTION["WECHAT_OPENID"].ToString();
            if (drSUGGESTION["SERVERPART_ID"].ToString() != "")
            {
                suggestionModel.SERVERPART_ID = drSUGGESTION["SERVERPART_ID"].TryParseToInt();
            }
            suggestionModel.SERVERPART_CODE = drSUGGESTION["SERVERPART_CODE"].ToString();
            suggestionModel.SERVERPART_NAME = drSUGGESTION["SERVERPART_NAME"].ToString();
            if (drSUGGESTION["SERVERPARTSHOP_ID"].ToString() != "")
            {
                suggestionModel.SERVERPARTSHOP_ID = drSUGGESTION["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            suggestionModel.SHOPCODE = drSUGGESTION["SHOPCODE"].ToString();
            suggestionModel.SHOPNAME = drSUGGESTION["SHOPNAME"].ToString();
            if (drSUGGESTION["PROVINCE_CODE"].ToString() != "")
            {
                suggestionModel.PROVINCE_CODE = drSUGGESTION["PROVINCE_CODE"].TryParseToInt();
            }
            if (drSUGGESTION["MEMBERSHIP_ID"].ToString() != "")
            {
                suggestionModel.MEMBERSHIP_ID = drSUGGESTION["MEMBERSHIP_ID"].TryParseToInt();
            }
            suggestionModel.SUGGESTION_NAME = drSUGGESTION["SUGGESTION_NAME"].ToString();
            suggestionModel.PHONE_NUMBER = drSUGGESTION["PHONE_NUMBER"].ToString();
            suggestionModel.SUGGESTION_TITLE = drSUGGESTION["SUGGESTION_TITLE"].ToString();
            suggestionModel.SUGGESTION_REASON = drSUGGESTION["SUGGESTION_REASON"].ToString();
            // The creation date stays a string, in whatever form the cell's ToString gives, and is
            // skipped when blank.
            if (!string.IsNullOrWhiteSpace(drSUGGESTION["SUGGESTION_CREATEDATE"].ToString()))
            {
                suggestionModel.SUGGESTION_CREATEDATE = drSUGGESTION["SUGGESTION_CREATEDATE"].ToString();
            }
            suggestionModel.SUGGESTION_INFO = drSUGGESTION["SUGGESTION_INFO"].ToString();
            if (drSUGGESTION["SUGGESTION_STATE"].ToString() != "")
            {
                suggestionModel.SUGGESTION_STATE = drSUGGESTION["SUGGESTION_STATE"].TryParseToInt();
            }
            suggestionModel.DISPOSITION_PERSON = drSUGGESTION["DISPOSITION_PERSON"].ToString();
            if (drSUGGESTION["OPERATE_DATE"].ToString() != "")
            {
                suggestionModel.OPERATE_DATE = drSUGGESTION["OPERATE_DATE"].TryParseToDateTime();
            }
            suggestionModel.FEEDBACK_INFO = drSUGGESTION["FEEDBACK_INFO"].ToString();
            if (drSUGGESTION["FEEDBACK_SCORE"].ToString() != "")
            {
                suggestionModel.FEEDBACK_SCORE = drSUGGESTION["FEEDBACK_SCORE"].TryParseToShort();
            }
            if (drSUGGESTION["FEEDBACK_DATE"].ToString() != "")
            {
                suggestionModel.FEEDBACK_DATE = drSUGGESTION["FEEDBACK_DATE"].TryParseToDateTime();
            }
            suggestionModel.SUGGESTION_DESC = drSUGGESTION["SUGGESTION_DESC"].ToString();
            if (drSUGGESTION["DISPOSITION_ID"].ToString() != "")
            {
                suggestionModel.DISPOSITION_ID = drSUGGESTION["DISPOSITION_ID"].TryParseToInt();
            }
            if (drSUGGESTION["MANAGER_STAFFID"].ToString() != "")
            {
                suggestionModel.MANAGER_STAFFID = drSUGGESTION["MANAGER_STAFFID"].TryParseToInt();
            }
            if (drSUGGESTION["MANAGER_ID"].ToString() != "")
            {
                suggestionModel.MANAGER_ID = drSUGGESTION["MANAGER_ID"].TryParseToInt();
            }
            suggestionModel.MANAGER_NAME = drSUGGESTION["MANAGER_NAME"].ToString();
            if (drSUGGESTION["DISPOSITION_STAFFID"].ToString() != "")
            {
                suggestionModel.DISPOSITION_STAFFID = drSUGGESTION["DISPOSITION_STAFFID"].TryParseToInt();
            }
            suggestionModel.ENUM_LABEL = drSUGGESTION["ENUM_LABEL"].ToString();
            if (drSUGGESTION["LEADERSHIP_STAFFID"].ToString() != "")
            {
                suggestionModel.LEADERSHIP_STAFFID = drSUGGESTION["LEADERSHIP_STAFFID"].TryParseToInt();
            }
            if (drSUGGESTION["LEADERSHIP_ID"].ToString() != "")
            {
                suggestionModel.LEADERSHIP_ID = drSUGGESTION["LEADERSHIP_ID"].TryParseToInt();
            }
            suggestionModel.LEADERSHIP_NAME = drSUGGESTION["LEADERSHIP_NAME"].ToString();
            if (drSUGGESTION["LEADERSHIP_DATE"].ToString() != "")
            {
                suggestionModel.LEADERSHIP_DATE = drSUGGESTION["LEADERSHIP_DATE"].TryParseToDateTime();
            }
            suggestionModel.LEADERSHIP_INFO = drSUGGESTION["LEADERSHIP_INFO"].ToString();
            if (drSUGGESTION["CHAIRMAN_ID"].ToString() != "")
            {
                suggestionModel.CHAIRMAN_ID = drSUGGESTION["CHAIRMAN_ID"].TryParseToInt();
            }
            if (drSUGGESTION["CHAIRMAN_STAFFID"].ToString() != "")
            {
                suggestionModel.CHAIRMAN_STAFFID = drSUGGESTION["CHAIRMAN_STAFFID"].TryParseToInt();
            }
            suggestionModel.CHAIRMAN_NAME = drSUGGESTION["CHAIRMAN_NAME"].ToString();
            suggestionModel.CHAIRMAN_INFO = drSUGGESTION["CHAIRMAN_INFO"].ToString();
            if (drSUGGESTION["CHAIRMAN_DATE"].ToString() != "")
            {
                suggestionModel.CHAIRMAN_DATE = drSUGGESTION["CHAIRMAN_DATE"].TryParseToDateTime();
            }
        }

        /// <summary>
        /// 获取建议管理详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SUGGESTIONId"></param>
        /// <returns></returns>
        public static Model.SUGGESTIONModel GetSUGGESTIONDetail(Transaction transaction, int SUGGESTIONId)
        {
            // A new model is returned even when no row has the given id, so callers detect absence
            // by its fields staying at their defaults rather than by null.
            Model.SUGGESTIONModel mSUGGESTION = new Model.SUGGESTIONModel();

            string strWhere = $@"WHERE SUGGESTION_ID = {SUGGESTIONId}";

            System.Data.DataTable dtSUGGESTION = new MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SUGGESTION " + strWhere, null, 0, 0);

            // Only the first row is used, since SUGGESTION_ID is the key the save method selects
            // and updates by.
            if (dtSUGGESTION.Rows.Count > 0)
            {
                BindDataRowToModel(dtSUGGESTION.Rows[0], mSUGGESTION);

                // Images are fetched after binding, keyed by the bound SUGGESTION_ID and the table
                // name; .Value requires that row's SUGGESTION_ID cell to be non-empty.
                mSUGGESTION.ImageList = PictureHelper.GetPictureList(transaction, "1306", mSUGGESTION.SUGGESTION_ID.Value, "T_SUGGESTION", "", "");
            }

            return mSUGGESTION;
        }

        /// <summary>
        /// 同步建议管理数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="suggestionModel"></param>
        /// <returns></returns>
        public static bool SynchroSUGGESTION(Transaction transaction, Model.SUGGESTIONModel suggestionModel)
        {
            // Stays true on every path that reaches the end; the only false result is an id that
            // names no existing row, and exceptions from the calls are not caught here.
            bool bSynchroSUGGESTION = true;

            // ignoreFields lists model properties left out of the generated statement;
            // ignoreFieldsAddValue maps a column to a raw SQL expression used in place of its
            // property value.
            List<string> ignoreFields = new List<string>();

            Dictionary<string, string> ignoreFieldsAddValue = new Dictionary<string, string>();

            string tableName = "MOBILESERVICE_PLATFORM.T_SUGGESTION";
            string primaryKey = "SUGGESTION_ID";
            string seqName = "SEQ_SUGGESTION";

            string strWhere;

            MobileServicePlatform.Business.APPMANAGE appManageBLL = new MobileServicePlatform.Business.APPMANAGE(transaction);
            #region  增加前检查                

            // These are the search-only properties and the image list, which the generated
            // statement must not write as columns.
            ignoreFields.Add("SUGGESTION_TYPES");
            ignoreFields.Add("SERVERPART_IDS");
            ignoreFields.Add("SERVERPARTSHOP_IDS");
            ignoreFields.Add("MEMBERSHIP_IDS");
            ignoreFields.Add("SUGGESTION_CREATEDATE_Start");
            ignoreFields.Add("SUGGESTION_CREATEDATE_End");
            ignoreFields.Add("SUGGESTION_STATES");
            ignoreFields.Add("ImageList");

            if (!string.IsNullOrWhiteSpace(suggestionModel.SUGGESTION_CREATEDATE))
            {
                // The string is parsed with DateTime.Parse, which throws on text it cannot read,
                // then formatted by DateTime.ToString() under the current culture; that output has
                // to fit the YYYY/MM/DD HH24:MI:SS mask for TO_DATE to accept it.
                ignoreFieldsAddValue.Add("SUGGESTION_CREATEDATE", "TO_DATE('" + DateTime.Parse(suggestionModel.SUGGESTION_CREATEDATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // A blank creation date becomes SYSDATE, and this mapping is passed to both the
                // update and the insert call.
                ignoreFieldsAddValue.Add("SUGGESTION_CREATEDATE", "SYSDATE");
            }

            // Lookups run only when PROVINCE_CODE is set, since both searches filter by it;
            // without it, missing codes and names stay empty.
            if (suggestionModel.PROVINCE_CODE.HasValue)
            {
                // The service-area code and name are filled only when an id is given and the code
                // is blank, so a code supplied by the caller is kept; if Search finds nothing, the
                // fields stay as they were.
                if (suggestionModel.SERVERPART_ID.HasValue && string.IsNullOrWhiteSpace(suggestionModel.SERVERPART_CODE))
                {
                    MobileServicePlatform.Business.SERVERPART sERVERPART = new MobileServicePlatform.Business.SERVERPART(transaction);
                    sERVERPART.AddSearchParameter("PROVINCE_CODE", suggestionModel.PROVINCE_CODE);
                    sERVERPART.AddSearchParameter("SERVERPART_ID", suggestionModel.SERVERPART_ID);
                    if (sERVERPART.Search())
                    {
                        suggestionModel.SERVERPART_CODE = sERVERPART.SERVERPART_CODE;
                        suggestionModel.SERVERPART_NAME = sERVERPART.SERVERPART_NAME;
                    }
                }
                // Same rule for the shop: SHOPCODE and SHOPNAME come from SERVERPARTSHOP only when
                // the shop id is set and SHOPCODE is blank.
                if (suggestionModel.SERVERPARTSHOP_ID.HasValue && string.IsNullOrWhiteSpace(suggestionModel.SHOPCODE))
                {
                    MobileServicePlatform.Business.SERVERPARTSHOP sERVERPARTSHOP = new MobileServicePlatform.Business.SERVERPARTSHOP(transaction);
                    sERVERPARTSHOP.AddSearchParameter("PROVINCE_CODE", suggestionModel.PROVINCE_CODE);
                    sERVERPARTSHOP.AddSearchParameter("SERVERPARTSHOP_ID", suggestionModel.SERVERPARTSHOP_ID);
                    if (sERVERPARTSHOP.Search())
                    {
                        suggestionModel.SHOPCODE = sERVERPARTSHOP.SHOPCODE;
                        suggestionModel.SHOPNAME = sERVERPARTSHOP.SHOPNAME;
                    }
                }

            }

            #endregion

            string strSQLText;

            // A set SUGGESTION_ID means update, and the row must already exist; otherwise the
            // method returns false without inserting.
            if (suggestionModel.SUGGESTION_ID.HasValue)
            {
                strWhere = $@" WHERE SUGGESTION_ID = {suggestionModel.SUGGESTION_ID}";

                if (appManageBLL.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SUGGESTION" + strWhere, null, 0, 0).Rows.Count > 0)
                {
                    // The existing-row branch passes 1 together with the WHERE clause on the key.
                    strSQLText = OperationDataHelper<Model.SUGGESTIONModel>.GetTableExcuteSQL(suggestionModel, 1, tableName, primaryKey, seqName, ignoreFieldsAddValue, ignoreFields, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For a new record the key is drawn from SEQ_SUGGESTION first and written back
                // into the model, so the caller sees the new SUGGESTION_ID after the call.
                System.Data.DataTable dtSeq = appManageBLL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null, 0, 0);

                suggestionModel.SUGGESTION_ID = dtSeq.Rows[0][0].TryParseToInt();

                // The new-record branch passes 0 and no WHERE clause.
                strSQLText = OperationDataHelper<Model.SUGGESTIONModel>.GetTableExcuteSQL(suggestionModel, 0, tableName, primaryKey, seqName, ignoreFieldsAddValue, ignoreFields, "");
            }

            // The affected-row count is not checked; reaching this line returns true.
            appManageBLL.ExecuteNonQuery(strSQLText, null);

            return bSynchroSUGGESTION;
        }

        /// <summary>
        /// 删除建议管理
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SUGGESTIONId"></param>
        /// <returns></returns>
        public static bool DeleteSUGGESTION(Transaction transaction, int? SUGGESTIONId)
        {
            // A null id returns false without touching the database.
            bool bDeleteSUGGESTION = false;

            if (SUGGESTIONId.HasValue)
            {
                // Deletion is logical: the row stays and only SUGGESTION_STATE becomes 0, so the
                // list method still returns it unless its state filter leaves out 0.
                string strSqlText = $@"UPDATE MOBILESERVICE_PLATFORM.T_SUGGESTION SET SUGGESTION_STATE = 0 WHERE SUGGESTION_ID = {SUGGESTIONId}";

                // True only when at least one row was updated, so an id with no row gives false.
                if (new MobileServicePlatform.Business.APPMANAGE(transaction).ExecuteNonQuery(strSqlText, null) > 0)
                {
                    bDeleteSUGGESTION = true;
                }
            }

            return bDeleteSUGGESTION;
        }
    }
}
