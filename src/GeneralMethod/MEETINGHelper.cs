/*
 * Reads, writes and soft-deletes rows of HIGHWAY_STORAGE.T_MEETING, and imports meetings from a
 * remote HTTP service into that table. Every method builds its own HIGHWAYPROINST on the caller's
 * transaction, so all statements run inside whatever transaction the caller opened. GetMEETINGList
 * and GetMEETINGDetail both turn rows into models through BindDataRowToModel. SynchroMEETING
 * chooses between update and insert by whether MEETING_ID is set. GetMeeting ties these together:
 * it fetches a page of remote meetings, loads the local meetings in the same date range through
 * GetMEETINGList, and inserts through SynchroMEETING each remote record whose Id is not yet stored
 * as a MEETING_GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using HZQR.Common;
using HZQR.Common.Common;
using System.Configuration;
using System.Net;
using AlsaRen.Common.Model;
using RealEstate = SuperMap.RealEstate;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static and share no fields, so calls need no set-up and can be made in any
    /// order.
    /// </summary>
    public class MEETINGHelper
    {
        #region 获取列表
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>

        public static List<MEETINGModel> GetMEETINGList(RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, 
            SearchModel<MEETINGModel> searchModel)
        {
            List<MEETINGModel> list = new List<MEETINGModel>();
            string whereSql = "";
            string keyWordSql = "";
            if (searchModel.SearchParameter != null)
            {
                // The SQL filter is built in two parts: the generic builder receives the search
                // model, and the five names passed here are the same fields that get hand-written
                // clauses below, where dates are compared on their first eight characters and ID
                // lists become IN clauses.
                whereSql = OperationDataHelper<MEETINGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    new string[] { "MEETING_DATE_Start", "MEETING_DATE_End", "MEETING_IDS", "SERVERPART_IDS", "SPREGIONTYPE_IDS" });
                if (whereSql != "")
                {
                    // The builder returns a bare condition, so the prefix is added only when it is
                    // non-empty; each later clause checks whether whereSql is still empty to
                    // choose between WHERE and AND.
                    whereSql = " WHERE " + whereSql;
                }
                if (searchModel.SearchParameter.MEETING_DATE_Start.TryParseToString() != "")
                {
                    // MEETING_DATE is stored as yyyyMMddHHmmss text (see SynchroMEETING), so its
                    // first eight characters are compared with the bound reformatted as yyyyMMdd.
                    // DateTime.Parse throws if the bound is not a parseable date. Because the time
                    // part is cut off, the End bound includes that whole day.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "SUBSTR(MEETING_DATE,1,8) >= " + DateTime.Parse(
                        searchModel.SearchParameter.MEETING_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.MEETING_DATE_End.TryParseToString() != "")
                {
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "SUBSTR(MEETING_DATE,1,8) <= " + DateTime.Parse(
                        searchModel.SearchParameter.MEETING_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.MEETING_IDS.TryParseToString() != "")
                {
                    // Only the integer tokens of the comma list reach the IN clause; see
                    // SafeIdList.
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "MEETING_ID IN (" + SafeIdList(searchModel.SearchParameter.MEETING_IDS) + ")";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + SafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString() != "")
                {
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "SPREGIONTYPE_ID IN (" + SafeIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS) + ")";
                }
            }

            // The filters above run in the database; the keyword filter, sort and paging below run
            // in memory on the returned table.
            string sql = "SELECT * FROM HIGHWAY_STORAGE.T_MEETING" + whereSql;
            DataTable dt = new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable(sql);

            #region 关键字查询
            // Key holds one or more column names separated by commas, and each becomes a LIKE test
            // against the same Value, joined with or. For example, Key
            // MEETING_PLACE,MEETING_CONTENT with Value a'b gives MEETING_PLACE like '%a''b%' or
            // MEETING_CONTENT like '%a''b%', with the quote doubled as RowFilter literals require.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    keyWordSql += (keyWordSql == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            #endregion

            if (keyWordSql != "")
            {
                dt.DefaultView.RowFilter = keyWordSql;
            }

            // RowFilter and Sort are set on DefaultView, and ToTable then materialises the
            // filtered, ordered rows as a new table.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();

            // TotalCount is taken after filtering but before paging, so it counts every matching
            // row, not just the page returned.
            TotalCount = dt.Rows.Count;

            // Paging is delegated to CommonHelper, using PageSize and PageIndex from the search
            // model.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                MEETINGModel meetingModel = new MEETINGModel();
                BindDataRowToModel(dr, meetingModel);
                list.Add(meetingModel);
            }
            return list;
        }

        /// <summary>
        /// Splits on commas, trims each token and keeps only tokens made of digits with an optional
        /// leading minus, then rejoins them with commas. For example, "3, 12,x,-4" gives "3,12,-4".
        /// </summary>
        private static string SafeIdList(string ids)
        {
            return string.Join(",", ids.Split(',').Select(s => s.Trim())
                .Where(s => System.Text.RegularExpressions.Regex.IsMatch(s, @"^-?\d+$")));
        }
        #endregion

        #region 实体赋值
        /// <summary>
        /// Copies one T_MEETING row into the model. Numeric columns are assigned only when the cell
        /// text is non-empty, so a DBNull (whose ToString is empty) leaves the nullable property
        /// untouched. Text columns are copied directly, and a DBNull becomes an empty string. Every
        /// column read here must exist in the row, or the indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drMEETING, MEETINGModel meetingModel)
        {
            if (drMEETING["MEETING_ID"].ToString() != "")
            {
                meetingModel.MEETING_ID = drMEETING["MEETING_ID"].TryParseToInt();
            }
            if (drMEETING["SPREGIONTYPE_ID"].ToString() != "")
            {
                meetingModel.SPREGIONTYPE_ID = drMEETING["SPREGIONTYPE_ID"].TryParseToInt();
            }
            meetingModel.MEETING_GUID = drMEETING["MEETING_GUID"].ToString();
            meetingModel.SPREGIONTYPE_NAME = drMEETING["SPREGIONTYPE_NAME"].ToString();
            if (drMEETING["SERVERPART_ID"].ToString() != "")
            {
                meetingModel.SERVERPART_ID = drMEETING["SERVERPART_ID"].TryParseToInt();
            }
            meetingModel.SERVERPART_NAME = drMEETING["SERVERPART_NAME"].ToString();
            meetingModel.SERVERPART_REGION = drMEETING["SERVERPART_REGION"].ToString();
            if (drMEETING["CONVENE_DAY"].ToString() != "")
            {
                meetingModel.CONVENE_DAY = drMEETING["CONVENE_DAY"].TryParseToInt();
            }
            if (drMEETING["EXCEPTION_COUNT"].ToString() != "")
            {
                meetingModel.EXCEPTION_COUNT = drMEETING["EXCEPTION_COUNT"].TryParseToInt();
            }
            if (drMEETING["DEDUCTION_SCORE"].ToString() != "")
            {
                meetingModel.DEDUCTION_SCORE = drMEETING["DEDUCTION_SCORE"].TryParseToInt();
            }
            // MEETING_DATE is converted from its stored text with TranslateDateTime, while
            // MEETING_OPERATEDATE below is kept as raw text.
            if (!string.IsNullOrWhiteSpace(drMEETING["MEETING_DATE"].ToString()))
            {
                meetingModel.MEETING_DATE = drMEETING["MEETING_DATE"].ToString().TranslateDateTime();
            }
            meetingModel.MEETING_PLACE = drMEETING["MEETING_PLACE"].ToString();
            meetingModel.MEETING_PERSONS = drMEETING["MEETING_PERSONS"].ToString();
            meetingModel.MEETING_CONTENT = drMEETING["MEETING_CONTENT"].ToString();
            if (drMEETING["MEETING_TYPE"].ToString() != "")
            {
                meetingModel.MEETING_TYPE = drMEETING["MEETING_TYPE"].TryParseToInt();
            }
            if (drMEETING["MEETING_STATE"].ToString() != "")
            {
                meetingModel.MEETING_STATE = drMEETING["MEETING_STATE"].TryParseToInt();
            }
            if (drMEETING["MEETING_STAFFID"].ToString() != "")
            {
                meetingModel.MEETING_STAFFID = drMEETING["MEETING_STAFFID"].TryParseToInt();
            }
            meetingModel.MEETING_STAFFNAME = drMEETING["MEETING_STAFFNAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drMEETING["MEETING_OPERATEDATE"].ToString()))
            {
                meetingModel.MEETING_OPERATEDATE = drMEETING["MEETING_OPERATEDATE"].ToString();
            }
            meetingModel.MEETING_DESC = drMEETING["MEETING_DESC"].ToString();
        }
        #endregion


        #region 获取对象
       /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="MEETINGId"></param>
        /// <returns></returns>
        public static MEETINGModel GetMEETINGDetail(RealEstate.ServiceModel.Transaction transaction, int MEETINGId)
        {
            // A fresh model is returned even when no row matches, so callers get an empty model
            // rather than null and should check MEETING_ID.
            MEETINGModel meetingModel = new MEETINGModel();
            string whereSql = "WHERE MEETING_ID = " + MEETINGId;
            string sql = "SELECT * FROM HIGHWAY_STORAGE.T_MEETING " + whereSql;
            DataTable dt = new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], meetingModel);
            }
            return meetingModel;
        }

        #endregion

        #region 同步数据
        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="meetingModel"></param>
        /// <returns>成功结果</returns>
        public static bool SynchroMEETING(RealEstate.ServiceModel.Transaction transaction, MEETINGModel meetingModel)
        {
            // Stays true throughout; the only false return is the missing-row case in the update
            // branch below.
            bool IsSuccess = true;
            string strSql;
            #region 初始化
            // listSearchKey names the search-only properties of the model, and
            // controlNeedTranslate maps column names to ready-made SQL expression text. Both are
            // passed to GetTableExcuteSQL together with the model.
            List<string> listSearchKey = new List<string>();
            Dictionary<string, string> controlNeedTranslate = new Dictionary<string, string>();

            string tableName = "HIGHWAY_STORAGE.T_MEETING";
            string keyName = "MEETING_ID";
            string seqName = "SEQ_MEETING";

            RealEstate.HighWay.Storage.Business.HIGHWAYPROINST highwayproinstBLL =
                new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            // A blank operate date is replaced with the current local time in the default string
            // format before it is wrapped in TO_DATE below.
            if (string.IsNullOrWhiteSpace(meetingModel.MEETING_OPERATEDATE))
            {
                meetingModel.MEETING_OPERATEDATE = DateTime.Now.ToString();
            }
            listSearchKey.Add("MEETING_IDS");
            listSearchKey.Add("SPREGIONTYPE_IDS");
            listSearchKey.Add("SERVERPART_IDS");
            listSearchKey.Add("MEETING_DATE_Start");
            listSearchKey.Add("MEETING_DATE_End");
            if (!string.IsNullOrWhiteSpace(meetingModel.MEETING_DATE))
            {
                // MEETING_DATE is normalised to yyyyMMddHHmmss text, the form whose first eight
                // characters GetMEETINGList compares. GetMeeting passes "date time" strings that
                // DateTime.Parse must accept, or this line throws.
                controlNeedTranslate.Add("MEETING_DATE", DateTime.Parse(meetingModel.MEETING_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                controlNeedTranslate.Add("MEETING_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(meetingModel.MEETING_OPERATEDATE))
            {
                // The text is embedded in TO_DATE with the pattern YYYY/MM/DD HH24:MI:SS, so the
                // stored text has to follow that pattern; single quotes are doubled to keep them
                // inside the literal.
                controlNeedTranslate.Add("MEETING_OPERATEDATE", "TO_DATE('" + meetingModel.MEETING_OPERATEDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                controlNeedTranslate.Add("MEETING_OPERATEDATE", "NULL");
            }
            #endregion

            // An existing ID means update: the row is looked up first and mode 1 is used with the
            // same WHERE clause. If the row is missing, the method returns false without writing
            // anything.
            if (meetingModel.MEETING_ID.HasValue)
            {
                string whereSql = " WHERE MEETING_ID = " + meetingModel.MEETING_ID.ToString();
                DataTable dt = highwayproinstBLL.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_MEETING" + whereSql);
                if (dt.Rows.Count > 0)
                {
                    strSql = OperationDataHelper<MEETINGModel>.GetTableExcuteSQL(meetingModel, 1, tableName,
                        keyName, seqName, controlNeedTranslate, listSearchKey, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A missing ID means insert: the next SEQ_MEETING value is read and stored on the
                // model first, so after the call the caller's model carries the new key. Mode 0 is
                // used with no WHERE clause.
                DataTable dtSeq = highwayproinstBLL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                meetingModel.MEETING_ID = dtSeq.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<MEETINGModel>.GetTableExcuteSQL(meetingModel, 0, tableName,
                    keyName, seqName, controlNeedTranslate, listSearchKey, "");
            }

            highwayproinstBLL.ExecuteNonQuery(strSql);

            return IsSuccess;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public static bool DeleteMEETING(RealEstate.ServiceModel.Transaction transaction, int? MEETINGId)
        {
            bool IsSuccess = false;
            if (MEETINGId.HasValue)
            {
                // Soft delete: the row stays and MEETING_STATE is set to 0. Returns true only when
                // an ID was given and at least one row was updated; a null or unknown ID returns
                // false.
                string sql = "UPDATE HIGHWAY_STORAGE.T_MEETING SET MEETING_STATE = 0 WHERE MEETING_ID = " + MEETINGId;
                if (new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteNonQuery(sql) > 0)
                {
                    IsSuccess = true;
                }
            }
            return IsSuccess;
        }
        #endregion

        #region 接口获取远端例会
        /// <summary>
        /// 获取社会监督员接口远端例会信息
        /// </summary>
        /// <returns></returns>
        public static StatResult<selMeetInfoModel> GetMeeting(RealEstate.ServiceModel.Transaction transaction, 
            int page, int rows, string sdate_is, string edate_is)
        {
            #region 参数
            // The endpoint comes from the Meeting_Url app setting. Paging and the date range are
            // sent as a form-encoded POST body, with the date strings inserted exactly as given.
            string url = ConfigurationManager.AppSettings["Meeting_Url"] + "?";
            string content = "page=" + page.ToString() + "&rows=" + rows.ToString()
                + "&sdate_is=" + sdate_is
                + "&edate_is=" + edate_is;
            string jsonText = HttpUtil.HttpUrlPost(content, url, "application/x-www-form-urlencoded", 0, SecurityProtocolType.SystemDefault);
            // The response JSON is deserialized straight into StatResult, and local rows are
            // written only when success is set; otherwise the result is returned as received.
            StatResult<selMeetInfoModel> result = Newtonsoft.Json.JsonConvert.
                DeserializeObject<StatResult<selMeetInfoModel>>(jsonText);
            #endregion
            if (result.success)
            {
                // These server-part rows form the lookup table passed to ServerpartHelper for
                // every remote record.
                string sql = "SELECT * FROM HIGHWAY_STORAGE.T_SERVERPART WHERE PROVINCE_CODE = 3544 AND STATISTICS_TYPE = 1000";
                DataTable serverpartTable = new RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(sql);

                int TotalCount = 0;
                // All local meetings in the same date range are loaded as one page of up to 99999
                // rows, so the loop can test each remote Id against the stored MEETING_GUID
                // values. Duplicates are detected only among local rows that fall in this range.
                var serModel = new SearchModel<MEETINGModel>()
                {
                    SearchParameter = new MEETINGModel() { MEETING_DATE_Start = sdate_is, MEETING_DATE_End = edate_is },
                    PageIndex = 1,
                    PageSize = 99999
                };
                List<MEETINGModel> meetings = GetMEETINGList(transaction, ref TotalCount, serModel);
                foreach (selMeetInfoModel sel in result.data.content)
                {
                    // Records already imported, matched by remote Id against MEETING_GUID, are
                    // skipped.
                    if (!meetings.Exists(o=>o.MEETING_GUID == sel.Id))
                    {
                        string spregiontype_Id = "";
                        string spregiontype_Name = sel.pname;
                        string serverpart_Id = "";
                        string serverpart_Name = sel.sname;
                        // The ref variables start as the remote region and server-part names with
                        // empty ids. Whatever the helper leaves in them is copied into the model,
                        // and the ids are parsed only when non-blank.
                        ServerpartHelper.GetServerpartId(serverpartTable, ref spregiontype_Id,
                            ref spregiontype_Name, ref serverpart_Id, ref serverpart_Name);
                        MEETINGModel meetingModel = new MEETINGModel();
                        meetingModel.MEETING_GUID = sel.Id;
                        if (!string.IsNullOrWhiteSpace(spregiontype_Id))
                        {
                            meetingModel.SPREGIONTYPE_ID = ((object)spregiontype_Id).TryParseToInt();
                        }
                        meetingModel.SPREGIONTYPE_NAME = spregiontype_Name;
                        if (!string.IsNullOrWhiteSpace(serverpart_Id))
                        {
                            meetingModel.SERVERPART_ID = ((object)serverpart_Id).TryParseToInt();
                        }
                        meetingModel.SERVERPART_NAME = serverpart_Name;
                        meetingModel.MEETING_PLACE = sel.mplace;
                        meetingModel.MEETING_PERSONS = sel.persons;
                        meetingModel.MEETING_CONTENT = sel.content;
                        // Date and time are joined with a space so SynchroMEETING can parse them
                        // into yyyyMMddHHmmss.
                        meetingModel.MEETING_DATE = sel.mdate + " " + sel.mtime;
                        meetingModel.MEETING_TYPE = 1000;
                        meetingModel.MEETING_STATE = 1;
                        // MEETING_ID is unset, so SynchroMEETING takes its insert path and draws a
                        // new key from the sequence.
                        SynchroMEETING(transaction, meetingModel);
                    }
                }
                // The remote list is cleared, so the caller receives only the status and other
                // fields of the response.
                result.data.content = null;//不用返回数据
            }
            return result;
        }
        #endregion
    }

}
