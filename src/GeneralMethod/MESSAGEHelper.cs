/*
 * Reads, writes and soft-deletes message records through the MESSAGE business object, converting
 * between it and MESSAGEModel. The list query builds a SQL WHERE from the search model and loads
 * the matching rows. It then applies keyword filtering, sorting and paging in memory on the
 * DataTable before mapping each row to a model. Writes go through SynchroMESSAGE, which fills in
 * missing dates and then inserts or updates via SynchroModelToObject. Dates are strings in the
 * model and yyyyMMddHHmmss numbers in the object, and the model's ACCEPT_CODE always maps to the
 * MESSAGE_DESC column.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class MESSAGEHelper
    { 
        /// <summary>
        /// 获取消息列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<MESSAGEModel> GetMESSAGEList(Transaction transaction, ref int TotalCount, SearchModel<MESSAGEModel> searchModel)
        {
            List<MESSAGEModel> result = new List<MESSAGEModel>();
            string empWhere = "";
            string filter = "";
            if (searchModel.SearchParameter != null)
            {
                // ACCEPT_CODE is named in the array handed to GetWhereSQL and is matched
                // separately below against MESSAGE_DESC, because that is the column the model's
                // ACCEPT_CODE maps to.
                empWhere = OperationDataHelper<MESSAGEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "ACCEPT_CODE" });
                if (empWhere != "")
                {
                    empWhere = "WHERE " + empWhere;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.ACCEPT_CODE))
                {
                    // The condition joins with AND if GetWhereSQL already produced a WHERE, and
                    // otherwise starts one; single quotes are doubled so the value stays inside
                    // the SQL literal.
                    empWhere += (empWhere == "" ? "WHERE " : " AND ") + "MESSAGE_DESC = '" + searchModel.SearchParameter.ACCEPT_CODE.Replace("'", "''") + "'";
                }
            }
            MESSAGE _MESSAGE = new MESSAGE(transaction);
            DataTable dt = _MESSAGE.FillDataTable(empWhere, null, 0, 0);
            // keyWord.Key is a comma-separated list of column names. For example, Key
            // "MESSAGE_TITLE, NOPE" with Value "a'b" skips NOPE and yields "[MESSAGE_TITLE] like
            // '%a''b%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string keyValue = searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''");
                foreach (var k in searchModel.keyWord.Key.Split(','))
                {
                    string column = k.Trim();
                    if (!dt.Columns.Contains(column))
                    {
                        continue;
                    }
                    // The column's own ColumnName is used, so a key in different letter case still
                    // produces the table's exact name. Conditions are joined with or, so a row
                    // stays if any listed column contains the value.
                    filter += (filter == "" ? "" : " or ") + "[" + dt.Columns[column].ColumnName + "] like '%" + keyValue + "%'";
                }
            }
            if (filter != "")
            {
                dt.DefaultView.RowFilter = filter;
            }
            // A caller's sort string is used only if every part names an existing column with an
            // optional asc or desc. Otherwise, for example with "SEND_DATE descending",
            // newest-first by SEND_DATE is used.
            dt.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) || !IsValidSortExpression(dt, searchModel.SortStr) ? "SEND_DATE desc" : searchModel.SortStr;
            // ToTable materialises the filtered, sorted view, so the count and paging below see
            // only the surviving rows in their final order.
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so it is the number of all matching rows, not
            // just the rows on the returned page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                MESSAGEModel model = new MESSAGEModel();
                model.MESSAGE_ID = dr["MESSAGE_ID"].TryParseToInt(0);

                // Nullable fields are assigned only when the cell text is non-blank, so empty or
                // DBNull cells leave them unset instead of being parsed.
                if (!string.IsNullOrWhiteSpace(dr["MESSAGE_TYPE"].ToString()))
                {
                    model.MESSAGE_TYPE = dr["MESSAGE_TYPE"].TryParseToInt(0);
                }
                model.MESSAGE_TITLE = dr["MESSAGE_TITLE"].ToString();
                model.MESSAGE_CONTENT = dr["MESSAGE_CONTENT"].ToString();
                if (!string.IsNullOrWhiteSpace(dr["TABLE_ID"].ToString()))
                {
                    model.TABLE_ID = dr["TABLE_ID"].TryParseToInt(0);
                }
                model.TABLE_NAME = dr["TABLE_NAME"].ToString();
                if (!string.IsNullOrWhiteSpace(dr["SENDSTAFF_ID"].ToString()))
                {
                    model.SENDSTAFF_ID = dr["SENDSTAFF_ID"].TryParseToInt(0);
                }
                model.SENDSTAFF_NAME = dr["SENDSTAFF_NAME"].ToString();

                if (!string.IsNullOrWhiteSpace(dr["SEND_DATE"].ToString()))
                {
                    model.SEND_DATE = HZQR.Common.Common.Common.TranslateDateTime(dr["SEND_DATE"].ToString());
                }
                if (!string.IsNullOrWhiteSpace(dr["RECSTAFF_ID"].ToString()))
                {
                    model.RECSTAFF_ID = dr["RECSTAFF_ID"].TryParseToInt(0);
                }
                model.RECSTAFF_NAME = dr["RECSTAFF_NAME"].ToString();
                // MESSAGE_STATE and OPERATE_DATE are read without a blank check, unlike the
                // optional fields above.
                model.MESSAGE_STATE = dr["MESSAGE_STATE"].TryParseToShort(0);
                model.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(dr["OPERATE_DATE"].ToString());
                // The stored MESSAGE_DESC column is exposed to callers as ACCEPT_CODE.
                model.ACCEPT_CODE = dr["MESSAGE_DESC"].ToString();
                if (dr["BUSINESSPROCESS_STATE"].ToString() != "")
                {
                    model.BUSINESSPROCESS_STATE = dr["BUSINESSPROCESS_STATE"].TryParseToInt(0);
                }
                result.Add(model);
            }
            return result;
        }

        /// <summary>
        /// Checks a DataView sort string part by part. A part must be a column name, optionally
        /// followed by asc or desc in any letter case.
        /// </summary>
        private static bool IsValidSortExpression(DataTable dt, string sortStr)
        {
            foreach (string part in sortStr.Split(','))
            {
                string[] tokens = part.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // An empty part, as in "SEND_DATE," with a trailing comma, has no tokens and
                // fails. A part with three or more words, or one naming an unknown column, also
                // fails.
                if (tokens.Length == 0 || tokens.Length > 2 || !dt.Columns.Contains(tokens[0]))
                {
                    return false;
                }
                if (tokens.Length == 2 && !tokens[1].Equals("asc", StringComparison.OrdinalIgnoreCase) && !tokens[1].Equals("desc", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取消息详情
        /// </summary>
        /// <param name="MESSAGEId"></param>
        /// <returns></returns>
        public static MESSAGEModel GetMESSAGEDetail(Transaction transaction, int MESSAGEId)
        {
            // If no row has this id, the returned model keeps its defaults rather than being null,
            // so callers must check MESSAGE_ID themselves.
            MESSAGEModel model = new MESSAGEModel();
            MESSAGE _MESSAGE = new MESSAGE(transaction);
            _MESSAGE.MESSAGE_ID = MESSAGEId;
            if (_MESSAGE.Select())
            {
                model.MESSAGE_ID = _MESSAGE.MESSAGE_ID;
                model.MESSAGE_TYPE = _MESSAGE.MESSAGE_TYPE;
                model.MESSAGE_TITLE = _MESSAGE.MESSAGE_TITLE;
                model.MESSAGE_CONTENT = _MESSAGE.MESSAGE_CONTENT;
                model.TABLE_ID = _MESSAGE.TABLE_ID;
                model.TABLE_NAME = _MESSAGE.TABLE_NAME;
                model.SENDSTAFF_ID = _MESSAGE.SENDSTAFF_ID;
                model.SENDSTAFF_NAME = _MESSAGE.SENDSTAFF_NAME;
                if (_MESSAGE.SEND_DATE.HasValue)
                {
                    // The stored date is a yyyyMMddHHmmss number, so it is passed through
                    // TranslateDateTime to give the model's string form.
                    model.SEND_DATE = HZQR.Common.Common.Common.TranslateDateTime(_MESSAGE.SEND_DATE.ToString());
                }
                model.RECSTAFF_ID = _MESSAGE.RECSTAFF_ID;
                model.RECSTAFF_NAME = _MESSAGE.RECSTAFF_NAME;
                model.MESSAGE_STATE = _MESSAGE.MESSAGE_STATE;
                if (_MESSAGE.OPERATE_DATE.HasValue)
                {
                    model.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(_MESSAGE.OPERATE_DATE.ToString());
                }
                model.ACCEPT_CODE = _MESSAGE.MESSAGE_DESC;
                model.BUSINESSPROCESS_STATE = _MESSAGE.BUSINESSPROCESS_STATE;

            }
            return model;
        }

        /// <summary>
        /// 同步Message表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="messageModel">消息Model</param>
        /// <returns></returns>
        public static bool SynchroMESSAGE(Transaction transaction, MESSAGEModel messageModel) {
            // Only an update of a missing id makes this false. The return values of Insert and
            // Update are not used.
            bool result = true;
            if (string.IsNullOrWhiteSpace(messageModel.SEND_DATE))
            {
                // Blank dates become the current time in the current culture's text form.
                // DateTime.Parse in SynchroModelToObject reads it back under that same culture.
                messageModel.SEND_DATE = DateTime.Now.ToString();
            }
            if (string.IsNullOrWhiteSpace(messageModel.OPERATE_DATE))
            {
                messageModel.OPERATE_DATE = DateTime.Now.ToString();
            }
            MESSAGE _MESSAGE = new MESSAGE(transaction);
            // A model with an id is treated as an update and must already exist. A model without
            // an id is inserted as a new record.
            if (messageModel.MESSAGE_ID.HasValue)
            {
                _MESSAGE.MESSAGE_ID = messageModel.MESSAGE_ID;
                if (_MESSAGE.Select())
                {
                    SynchroModelToObject(_MESSAGE, messageModel);
                    _MESSAGE.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                SynchroModelToObject(_MESSAGE, messageModel);
                _MESSAGE.Insert();
            }
            return result;
        }

        /// <summary>
        /// Model转换成业务对象
        /// </summary>
        /// <param name="_MESSAGE"></param>
        /// <param name="messageModel"></param>
        public static void SynchroModelToObject(MESSAGE _MESSAGE, MESSAGEModel messageModel) {
            // Copies every field except MESSAGE_ID, so the key set by the caller on the object is
            // left untouched.
            _MESSAGE.MESSAGE_TYPE = messageModel.MESSAGE_TYPE;
            _MESSAGE.MESSAGE_TITLE = messageModel.MESSAGE_TITLE;
            _MESSAGE.MESSAGE_CONTENT = messageModel.MESSAGE_CONTENT;
            _MESSAGE.TABLE_ID = messageModel.TABLE_ID;
            _MESSAGE.TABLE_NAME = messageModel.TABLE_NAME;
            _MESSAGE.SENDSTAFF_ID = messageModel.SENDSTAFF_ID;
            _MESSAGE.SENDSTAFF_NAME = messageModel.SENDSTAFF_NAME;            
            // The date string is parsed and reformatted as a 14-digit number. For example, a time
            // of 21:05:07 gives 210507 as the last six digits. DateTime.Parse throws a
            // FormatException on text it cannot read, and SynchroMESSAGE fills blank dates before
            // calling this.
            _MESSAGE.SEND_DATE = long.Parse(DateTime.Parse(messageModel.SEND_DATE).ToString("yyyyMMddHHmmss"));
            _MESSAGE.RECSTAFF_ID = messageModel.RECSTAFF_ID;
            _MESSAGE.RECSTAFF_NAME = messageModel.RECSTAFF_NAME;
            _MESSAGE.MESSAGE_STATE = messageModel.MESSAGE_STATE;
            _MESSAGE.OPERATE_DATE = long.Parse(DateTime.Parse(messageModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            // ACCEPT_CODE is stored in the MESSAGE_DESC column, mirroring the mapping in the read
            // methods.
            _MESSAGE.MESSAGE_DESC = messageModel.ACCEPT_CODE;
            _MESSAGE.BUSINESSPROCESS_STATE = messageModel.BUSINESSPROCESS_STATE;
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="MESSAGEId"></param>
        /// <returns></returns>
        public static bool DeleteMESSAGE(Transaction transaction, int? MESSAGEId)
        {
            // The result is false when no id is given or no row has that id; otherwise it is
            // whatever Update returns.
            bool result = false;
            if (MESSAGEId.HasValue)
            {
                //跟新是删除时，原因：消息产生不多，可以不删除直接修改
                MESSAGE _MESSAGE = new MESSAGE(transaction);
                _MESSAGE.MESSAGE_ID = MESSAGEId;
                if (_MESSAGE.Select())
                {
                    // The row is kept and only its state changes, so readers must treat state 0 as
                    // deleted.
                    _MESSAGE.MESSAGE_STATE = 0;//删除标记
                    result = _MESSAGE.Update();
                }
            }
            return result;
        }
        /// <summary>
        /// 修改短信状态
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="messageIds"></param>
        /// <param name="recStaffId"></param>
        /// <param name="messageState"></param>
        /// <returns></returns>
        public static bool SetMessageState(Transaction transaction, string messageIds, int? recStaffId, int messageState)
        {
            bool result = false;
            string empWhere = "";
            if (!string.IsNullOrWhiteSpace(messageIds))
            {
                // Entries that do not parse as integers are dropped, so "3, x,5" becomes "3,5".
                string safeIds = string.Join(",", messageIds.Split(',').Select(id => id.Trim()).Where(id => int.TryParse(id, out int parsedId)));
                empWhere = " WHERE MESSAGE_ID IN (" + safeIds + ")";
            }
            if (recStaffId.HasValue)
            {
                // For example, ids "3,5" with recStaffId 7 give " WHERE MESSAGE_ID IN (3,5) AND
                // RECSTAFF_ID = 7". With only a staff id, every message for that staff member is
                // updated.
                empWhere += (empWhere == "" ? " WHERE " : " AND ") + "RECSTAFF_ID = " + recStaffId;
            }
            // OPERATE_DATE is written as the current time in the same yyyyMMddHHmmss numeric
            // format that SynchroModelToObject stores.
            string strSql = "UPDATE PLATFORM_FRAMEWORK.T_MESSAGE SET MESSAGE_STATE = " + messageState + ",OPERATE_DATE = " + DateTime.Now.ToString("yyyyMMddHHmmss") + empWhere;
            MESSAGE _MESSAGE = new MESSAGE(transaction);
            // Success means at least one row was changed; matching no rows returns false.
            if (_MESSAGE.ExecuteNonQuery(strSql, null) > 0)
            {
                result = true;
            }
            return result;
        }
    }
}
