/*
 * Reads, saves, soft-deletes and imports inspection records held in HIGHWAY_STORAGE.T_EXAMINE.
 * Each method runs raw SQL through a table helper built on the caller's transaction, and no method
 * here commits or rolls it back. GetEXAMINEList and GetEXAMINEDetail turn rows into models through
 * BindDataRowToModel. GetExamine posts a date range to a remote service and skips records whose
 * GUID already exists in that range. It saves each new record through SynchroEXAMINE, which writes
 * the new sequence ID back into the model, and then passes that model to GetExamineDetail so the
 * imported detail lines carry that ID.
 */
using StackExchange.Redis;
using AlsaRen.Common.Config;
using AlsaRen.Common.Enums;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.Model;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using HZQR.Common;
using SuperMap.RealEstate.Enums;
using System.Data.OracleClient;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using AlsaRen.Common.Model;
using Newtonsoft.Json;
using System.Web;
using System.Dynamic;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.HighWay.References;
using System.Data.SqlClient;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helper; every method gets its database access from the transaction
    /// argument.
    /// </summary>
    public class EXAMINEHelper
    {
        #region 获取EXAMINE的列表
        /// <summary>
        /// 获取T_EXAMINE的列表
        /// </summary>
        /// <param name="transaction">事务实例</param>
        /// <param name="TotalCount">获取数据的总数</param>
        /// <param name="searchModel">搜索模型</param>
        /// <returns></returns>
        public static List<EXAMINEModel> GetEXAMINEList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<EXAMINEModel> searchModel)
        {
            List<EXAMINEModel> listEntity = new List<EXAMINEModel>();
            // strWhere collects SQL conditions run in the database, while strSW collects a
            // DataView filter expression applied in memory after the query.
            string strWhere = "", strSW = "";

            if (searchModel.SearchParameter != null)
            {
                // The six names passed here are exactly the ones the blocks below turn into SQL by
                // hand, so the generic builder must not turn them into plain equality tests.
                strWhere = OperationDataHelper<EXAMINEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                new string[] {
                        "EXAMINE_DATE_Start",
                        "EXAMINE_DATE_End",
                        "EXAMINE_IDS",
                        "EXAMINE_TYPES",
                        "SERVERPART_IDS",
                        "SPREGIONTYPE_IDS"
                });
                // WHERE is added only when the generic builder produced something, so each block
                // below can choose between starting the clause and appending with AND.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }

                if (searchModel.SearchParameter.EXAMINE_DATE_Start.TryParseToString() != "")
                {
                    // EXAMINE_DATE is written by SynchroEXAMINE as yyyyMMddHHmmss, so its first
                    // eight characters compare against a yyyyMMdd bound. A start value given as
                    // year/month parses to the first day of that month. DateTime.Parse throws on
                    // text it cannot read.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(EXAMINE_DATE,1,8) >= " + DateTime.Parse(searchModel.SearchParameter.EXAMINE_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EXAMINE_DATE_End.TryParseToString() != "")
                {
                    // The end bound also uses yyyyMMdd, so a year/month value parses to day one of
                    // that month, and only records from that first day get through.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SUBSTR(EXAMINE_DATE,1,8) <= " + DateTime.Parse(searchModel.SearchParameter.EXAMINE_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.EXAMINE_IDS.TryParseToString() != "")
                {
                    // The ID list passes through GetSafeIdList, so only numeric entries reach the
                    // IN clause. The same rule applies to types, service areas and region types
                    // below.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "EXAMINE_ID IN (" + GetSafeIdList(searchModel.SearchParameter.EXAMINE_IDS.TryParseToString()) + ")";
                }

                if (searchModel.SearchParameter.EXAMINE_TYPES.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "EXAMINE_TYPE IN (" + GetSafeIdList(searchModel.SearchParameter.EXAMINE_TYPES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SPREGIONTYPE_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString()) + ")";
                }
            }

            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST tableHelper = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            // All rows that match the SQL conditions are loaded. The keyword filter, the sort and
            // the paging are then applied in memory on this table.
            DataTable dataSource = tableHelper.ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_EXAMINE" + strWhere, null, 0, 0);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    // Each comma-separated name in keyWord.Key is treated as a column, and the
                    // columns are OR-ed with LIKE. Key "SERVERPART_NAME,EXAMINE_PERSON" with Value
                    // abc gives "SERVERPART_NAME like '%abc%' or EXAMINE_PERSON like '%abc%'".
                    // Single quotes in the value are doubled.
                    strSW += (strSW == "" ? "" : " or ") + item + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (strSW != "")
            {
                dataSource.DefaultView.RowFilter = strSW;
            }
            // SortStr is passed straight to DataView.Sort, so it must use column names of
            // T_EXAMINE.
            dataSource.DefaultView.Sort = searchModel.SortStr;
            dataSource = dataSource.DefaultView.ToTable();
            // TotalCount is taken after filtering but before paging, so it reports every matching
            // row and not just the current page.
            TotalCount = dataSource.Rows.Count;
            dataSource = CommonHelper.GetDataTableWithPageSize(dataSource, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dataSource.Rows)
            {
                EXAMINEModel model = new EXAMINEModel();
                // Each row of the requested page is mapped into a fresh model.
                BindDataRowToModel(dr, model);
                listEntity.Add(model);
            }
            return listEntity;
        }

        /// <summary>
        /// 只保留逗号分隔列表中的数字项
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            // Trims each comma-separated piece and keeps only the ones that parse as a long. For
            // example, " 3, x ,5" becomes "3,5".
            return string.Join(",", ids.Split(',').Select(o => o.Trim()).Where(o =>
            {
                long id;
                return long.TryParse(o, out id);
            }));
        }

        /// <summary>
        /// datarow转Model
        /// </summary>
        /// <param name="drEXAMINE">原数据</param>
        /// <param name="examineModel">模型</param>
        /// <returns></returns>
        public static void BindDataRowToModel(DataRow drEXAMINE, EXAMINEModel examineModel)
        {
            // A DBNull column turns into "" through ToString, so empty checks like this leave the
            // nullable property unset for NULL columns.
            if (drEXAMINE["EXAMINE_ID"].ToString() != "")
            {
                examineModel.EXAMINE_ID = (int?)drEXAMINE["EXAMINE_ID"].TryParseToInt();
            }
            if (drEXAMINE["SPREGIONTYPE_ID"].ToString() != "")
            {
                examineModel.SPREGIONTYPE_ID = (int?)drEXAMINE["SPREGIONTYPE_ID"].TryParseToInt();
            }
            examineModel.EXAMINE_GUID = drEXAMINE["EXAMINE_GUID"].ToString();
            examineModel.SPREGIONTYPE_NAME = drEXAMINE["SPREGIONTYPE_NAME"].ToString();
            if (drEXAMINE["SERVERPART_ID"].ToString() != "")
            {
                examineModel.SERVERPART_ID = (int?)drEXAMINE["SERVERPART_ID"].TryParseToInt();
            }
            examineModel.SERVERPART_NAME = drEXAMINE["SERVERPART_NAME"].ToString();
            examineModel.SERVERPART_REGION= drEXAMINE["SERVERPART_REGION"].ToString();
            examineModel.EXAMINE_MYEAR = drEXAMINE["EXAMINE_MYEAR"].ToString();
            if (drEXAMINE["EXAMINE_MONTH"].ToString() != "")
            {
                examineModel.EXAMINE_MONTH = (int?)drEXAMINE["EXAMINE_MONTH"].TryParseToInt();
            }
            if (drEXAMINE["EXAMINE_COUNT"].ToString() != "")
            {
                examineModel.EXAMINE_COUNT = (int?)drEXAMINE["EXAMINE_COUNT"].TryParseToInt();
            }
            examineModel.EXAMINE_MQUARTER = drEXAMINE["EXAMINE_MQUARTER"].ToString();
            if (drEXAMINE["EXAMINE_SCORE"].ToString() != "")
            {
                // The score is rounded to two decimals, the same rounding GetExamine uses on
                // incoming scores.
                examineModel.EXAMINE_SCORE = drEXAMINE["EXAMINE_SCORE"].TryParseToDouble().Round(2);
            }
            if (drEXAMINE["EXAMINE_LINENUM"].ToString() != "")
            {
                examineModel.EXAMINE_LINENUM = (int?)drEXAMINE["EXAMINE_LINENUM"].TryParseToInt();
            }

            examineModel.EXAMINE_PERSON = drEXAMINE["EXAMINE_PERSON"].ToString();
            if (!string.IsNullOrWhiteSpace(drEXAMINE["EXAMINE_DATE"].ToString()))
            {
                // The stored compact date text is converted through TranslateDateTime before it
                // reaches the model.
                examineModel.EXAMINE_DATE = drEXAMINE["EXAMINE_DATE"].ToString().TranslateDateTime();
            }
            if (drEXAMINE["EXAMINE_TYPE"].ToString() != "")
            {
                examineModel.EXAMINE_TYPE = (int?)drEXAMINE["EXAMINE_TYPE"].TryParseToInt();
            }
            if (drEXAMINE["EXAMINE_STATE"].ToString() != "")
            {
                examineModel.EXAMINE_STATE = (int?)drEXAMINE["EXAMINE_STATE"].TryParseToInt();
            }
            if (drEXAMINE["EXAMINE_STAFFID"].ToString() != "")
            {
                examineModel.EXAMINE_STAFFID = (int?)drEXAMINE["EXAMINE_STAFFID"].TryParseToInt();
            }
            examineModel.EXAMINE_STAFFNAME = drEXAMINE["EXAMINE_STAFFNAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drEXAMINE["EXAMINE_OPERATEDATE"].ToString()))
            {
                // The operate date is copied as the column's ToString text, without any
                // reformatting.
                examineModel.EXAMINE_OPERATEDATE = drEXAMINE["EXAMINE_OPERATEDATE"].ToString();
            }
            examineModel.EXAMINE_DESC = drEXAMINE["EXAMINE_DESC"].ToString();
        }
        #endregion

        #region 获取EXAMINE的单个明细
        /// <summary>
        /// 获取EXAMINE的单个明细
        /// </summary>
        /// <param name="transaction">事务实例</param>
        /// <param name="EXAMINEId">考核ID</param>
        /// <returns></returns>
        public static EXAMINEModel GetEXAMINEDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int EXAMINEId)
        {
            // When no row matches, this empty model is returned as is, so callers can tell a miss
            // by EXAMINE_ID being null.
            EXAMINEModel examineModel = new EXAMINEModel();
            // EXAMINEId is an int, so only digits and a sign can enter this condition.
            string strWhere = "WHERE EXAMINE_ID = " + EXAMINEId.ToString();

            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST tableHelper = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            DataTable dt = tableHelper.ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_EXAMINE " + strWhere, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], examineModel);
            }
            return examineModel;
        }
        #endregion

        #region 同步考核（新增或更新）
        /// <summary>
        /// 同步考核（新增或更新）
        /// </summary>
        /// <param name="transaction">事务实例</param>
        /// <param name="examineModel">序时考核</param>
        /// <returns></returns>
        public static bool SynchroEXAMINE(SuperMap.RealEstate.ServiceModel.Transaction transaction, EXAMINEModel examineModel)
        {
            var result = true;
            string strSQL;
            
            List<string> excludedColumns = new List<string>();
            Dictionary<string, string> ExtendedColumns = new Dictionary<string, string>();
            string tableName = "HIGHWAY_STORAGE.T_EXAMINE";
            string primaryName = "EXAMINE_ID";
            string sequenceName = "SEQ_EXAMINE";
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST tableHelper = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);

            // A missing operate date is filled with the current time before the column values are
            // built, so the saved row always gets one.
            if (string.IsNullOrWhiteSpace(examineModel.EXAMINE_OPERATEDATE))
            {
                examineModel.EXAMINE_OPERATEDATE = DateTime.Now.ToString();
            }
            // These search-only properties are excluded from the generated INSERT or UPDATE
            // because they are not table columns.
            excludedColumns.Add("EXAMINE_IDS");
            excludedColumns.Add("SPREGIONTYPE_IDS");
            excludedColumns.Add("SERVERPART_IDS");
            excludedColumns.Add("EXAMINE_DATE_Start");
            excludedColumns.Add("EXAMINE_DATE_End");
            excludedColumns.Add("EXAMINE_TYPES");

            if (!string.IsNullOrWhiteSpace(examineModel.EXAMINE_DATE))
            {
                // The date is stored as yyyyMMddHHmmss text, which is the shape the
                // SUBSTR(EXAMINE_DATE,1,8) filter in GetEXAMINEList depends on.
                ExtendedColumns.Add("EXAMINE_DATE", DateTime.Parse(examineModel.EXAMINE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                ExtendedColumns.Add("EXAMINE_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(examineModel.EXAMINE_OPERATEDATE))
            {
                // The operate date goes into Oracle TO_DATE with the format YYYY/MM/DD HH24:MI:SS,
                // and quotes are doubled to keep the literal intact.
                ExtendedColumns.Add("EXAMINE_OPERATEDATE", "TO_DATE('" + examineModel.EXAMINE_OPERATEDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                ExtendedColumns.Add("EXAMINE_OPERATEDATE", "NULL");
            }

            // A model with an ID is only ever updated. If no row has that ID, the method returns
            // false and writes nothing.
            if (examineModel.EXAMINE_ID != null)
            {
                var strWhere = " WHERE EXAMINE_ID = " + examineModel.EXAMINE_ID.ToString();
                if (tableHelper.ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_EXAMINE" + strWhere, null, 0, 0).Rows.Count > 0)
                {
                    // Mode 1 together with the WHERE clause asks the shared SQL builder for an
                    // update of the matching row.
                    strSQL = OperationDataHelper<EXAMINEModel>.GetTableExcuteSQL(examineModel, 1, tableName, primaryName, sequenceName, ExtendedColumns, excludedColumns, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A model without an ID gets the next SEQ_EXAMINE value before the insert. The
                // value is written back into the model, so callers such as GetExamine can use it
                // afterwards.
                DataTable dtID = tableHelper.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL", null, 0, 0);
                examineModel.EXAMINE_ID = dtID.Rows[0][0].TryParseToInt(0);

                // Mode 0 with an empty WHERE clause asks the builder for an insert.
                strSQL = OperationDataHelper<EXAMINEModel>.GetTableExcuteSQL(examineModel, 0, tableName, primaryName, sequenceName, ExtendedColumns, excludedColumns, "");
            }
            tableHelper.ExecuteNonQuery(strSQL, null);
            // When the statement runs, the result stays true; only the missing-row case above
            // returns false.
            return result;
        }
        #endregion

        #region 删除EXAMINE
        /// <summary>
        /// 删除EXAMINE
        /// </summary>
        /// <param name="transaction">事务实例</param>
        /// <param name="EXAMINEId">考核ID</param>
        /// <returns></returns>
        public static bool DeleteEXAMINE(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? EXAMINEId)
        {
            // A null ID returns false without touching the database.
            var result = false;
            if (EXAMINEId != null)
            {
                SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST tableHelper = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);

                // Deletion is soft: EXAMINE_STATE is set to 0 and the row is kept. The result is
                // true only when at least one row was updated.
                var strSql = "UPDATE HIGHWAY_STORAGE.T_EXAMINE SET EXAMINE_STATE = 0 WHERE EXAMINE_ID = " + EXAMINEId;
                if (tableHelper.ExecuteNonQuery(strSql, null) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion

        #region 远程获取考核数据
        /// <summary>
        /// 获取考核数据
        /// </summary>
        /// <param name="transaction">事务实例</param>
        /// <param name="page">页码</param>
        /// <param name="rows">当前取第N行数据</param>
        /// <param name="sdate_is">起始日期(yyyy/MM)</param>
        /// <param name="edate_is">终止日期(yyyy/MM)</param>
        public static StatResult<AlsaRen.Common.Model.selAssessInfoModel> GetExamine(SuperMap.RealEstate.ServiceModel.Transaction transaction, int page, int rows, string sdate_is, string edate_is)
        {
            // The endpoint comes from the Examine_Url app setting. Paging and the date range are
            // sent as a form-encoded body, with the date strings concatenated as given.
            string url = ConfigurationManager.AppSettings["Examine_Url"] + "?";
            StatResult<AlsaRen.Common.Model.selAssessInfoModel> statResult = JsonConvert.DeserializeObject<StatResult<AlsaRen.Common.Model.selAssessInfoModel>>(HttpUtil.HttpUrlPost("page=" + page.ToString() + "&rows=" + rows.ToString() + "&sdate_is=" + sdate_is + "&edate_is=" + edate_is, url, "application/x-www-form-urlencoded", 0, SecurityProtocolType.SystemDefault));
            // If the remote call reports failure, nothing is saved and the remote result is
            // returned unchanged.
            if (statResult.success)
            {
                //数据保存
                string sql = @"SELECT * FROM HIGHWAY_STORAGE.T_SERVERPART WHERE PROVINCE_CODE = 3544 AND STATISTICS_TYPE = 1000";
                // These T_SERVERPART rows, picked by the fixed filters in the query, let
                // ServerpartHelper map the remote names to local IDs.
                SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART tableHelper = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
                var dt = tableHelper.ExecuteDataTable(sql, null, 0, 0);

                int TotalCount = 0;
                // Local records in the same date range are loaded as one page of up to 99999 rows,
                // so they can be compared by GUID against the remote records.
                SearchModel<EXAMINEModel> searchModel = new SearchModel<EXAMINEModel>()
                {
                    SearchParameter = new EXAMINEModel()
                    {
                        EXAMINE_DATE_Start = sdate_is,
                        EXAMINE_DATE_End = edate_is,
                    },
                    PageIndex = 1,
                    PageSize = 99999
                };
                var listExts = GetEXAMINEList(transaction, ref TotalCount, searchModel);

                // A remote record is skipped when its Id already appears as EXAMINE_GUID in the
                // local list loaded before the loop.
                foreach (AlsaRen.Common.Model.selAssessInfoModel sel in statResult.data.content)
                {
                    //去重
                    if (listExts.Exists(o => o.EXAMINE_GUID == sel.Id))
                    {
                        continue;
                    }
                    var spregiontypeId = "";
                    var spregiontypeName = sel.pname;
                    var serverpartId = "";
                    var serverpartName = sel.sname;
                    // The name variables start with the remote province and service-area names.
                    // The helper fills the ID variables when it finds a match and may also change
                    // the names.
                    ServerpartHelper.GetServerpartId(dt, ref spregiontypeId, ref spregiontypeName, ref serverpartId, ref serverpartName);
                    EXAMINEModel model = new EXAMINEModel()
                    {
                        EXAMINE_GUID = sel.Id,
                        EXAMINE_MQUARTER = sel.mquarter,
                        EXAMINE_LINENUM = sel.lineNum,
                        EXAMINE_SCORE = sel.sumScore.TryParseToDouble().Round(2),
                        EXAMINE_PERSON = sel.names,
                        EXAMINE_DATE = sel.writeDate,
                        EXAMINE_TYPE = sel.type.TryParseToInt(),
                        EXAMINE_STATE = 1
                    };
                    // IDs are set only when a match was found; otherwise they stay null while the
                    // remote names are still saved.
                    if (!string.IsNullOrWhiteSpace(spregiontypeId))
                    {
                        model.SPREGIONTYPE_ID = spregiontypeId.TryParseToInt();
                    }
                    model.SPREGIONTYPE_NAME = spregiontypeName;
                    if (!string.IsNullOrWhiteSpace(serverpartId))
                    {
                        model.SERVERPART_ID = serverpartId.TryParseToInt();
                    }
                    model.SERVERPART_NAME = serverpartName;
                    if (!string.IsNullOrWhiteSpace(sel.loc))
                    {
                        // The numeric loc value is mapped to a member name of ExamineEnum.Region.
                        // Enum.GetName returns null when no member has that value.
                        model.SERVERPART_REGION = Enum.GetName(typeof(ExamineEnum.Region), sel.loc.TryParseToInt());

                    }
                    model.EXAMINE_MYEAR = sel.myear;
                    if (!string.IsNullOrWhiteSpace(sel.mmonth))
                    {
                        model.EXAMINE_MONTH = sel.mmonth.TryParseToInt();
                    }
                    // The model has no ID at this point, so SynchroEXAMINE always takes the insert
                    // path and fills EXAMINE_ID from the sequence. Its return value is not
                    // checked.
                    SynchroEXAMINE(transaction, model);

                    // Details are fetched only after the insert, because they are linked by the
                    // EXAMINE_ID that was just assigned.
                    GetExamineDetail(transaction, model);
                }

                // The remote list is removed before the result is returned, so callers get the
                // status fields but not the imported records.
                statResult.data.content = null;
            }
            return statResult;
        }
        #endregion

        #region 远程获取考核数据明细
        /// <summary>
        /// 获取考核数据明细
        /// </summary>
        /// <param name="transaction">事务实例</param>
        /// <param name="examineModel">考核模型</param>
        /// <returns></returns>
        public static StatDetailResult<AlsaRen.Common.Model.selAssessInfoDetailModel> GetExamineDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, EXAMINEModel examineModel)
        {
            // The detail service is keyed by the remote record's GUID, sent as checkId_is.
            string url = ConfigurationManager.AppSettings["ExamineDetail_Url"] + "?";
            StatDetailResult<AlsaRen.Common.Model.selAssessInfoDetailModel> statDetailResult = JsonConvert.DeserializeObject<StatDetailResult<AlsaRen.Common.Model.selAssessInfoDetailModel>>(HttpUtil.HttpUrlPost("checkId_is=" + examineModel.EXAMINE_GUID, url, "application/x-www-form-urlencoded", 0, SecurityProtocolType.SystemDefault));
            if (statDetailResult.success)
            {
                foreach (AlsaRen.Common.Model.selAssessInfoDetailModel sel in statDetailResult.data)
                {
                    EXAMINEDETAILModel model = new EXAMINEDETAILModel()
                    {
                        EXAMINE_ID = examineModel.EXAMINE_ID,
                        EXAMINE_POSITION = sel.name,
                        EXAMINE_CONTENT = sel.rulename,
                        DEDUCTION_REASON = sel.description,
                        DEDUCTION_SCORE = sel.score > 0 ? sel.score * -1 : sel.score,
                        EXAMINEDETAIL_DESC = sel.remark,
                        EXAMINEDETAIL_URL = "",
                        EXAMINEDEAL_URL = "",
                        EXAMINEDETAIL_STATE = 1,
                        EXAMINEDETAIL_OPERATEDATE = DateTime.Now
                    };
                    #region 多个考核照片
                    // Image paths are joined with commas after the gkahydgsUrl prefix. Type 0 goes
                    // to EXAMINEDETAIL_URL and type 4 to EXAMINEDEAL_URL, and other types are
                    // ignored. Two type-0 images a.jpg and b.jpg give "prefix+a.jpg,prefix+b.jpg".
                    foreach (examineImgModel examineImg in sel.images)
                    {
                        switch (examineImg.mtype)
                        {
                            //带考核明细的
                            case 0:
                                model.EXAMINEDETAIL_URL += (model.EXAMINEDETAIL_URL == "" ? "" : ",") + AppSettings.gkahydgsUrl + examineImg.path;
                                break;
                            //带整改照片的
                            case 4:
                                model.EXAMINEDEAL_URL += (model.EXAMINEDEAL_URL == "" ? "" : ",") + AppSettings.gkahydgsUrl + examineImg.path;
                                break;
                        }
                    }
                    #endregion
                    // Each detail line is saved on its own through the same transaction.
                    EXAMINEDETAILHelper.SynchroEXAMINEDETAIL(transaction, model);
                }
                // The detail list is removed after saving, so the caller gets only the status.
                statDetailResult.data = null;
            }
            else
            {
                // On failure, a business log entry is written instead of detail rows. The entry
                // carries the record date as a yyyyMMdd number, or null when the record has no
                // date.
                long? examineDate = null;
                if (!string.IsNullOrWhiteSpace(examineModel.EXAMINE_DATE))
                {
                    examineDate = long.Parse(DateTime.Parse(examineModel.EXAMINE_DATE).ToString("yyyyMMdd"));
                }
                // EXAMINE_ID must be set here, because casting a null int? to int throws.
                BusinessLogHelper.RecordBusinessLog(transaction, (int)BusinessLogTypeEnum.考核巡查同步异常, (int)examineModel.EXAMINE_ID, "T_EXAMINE", "HIGHWAY_STORAGE", examineModel.SERVERPART_NAME + "【" + examineModel.EXAMINE_DATE + "】考核数据明细获取异常", 0, 0, examineDate);
            }
            return statDetailResult;
        }
        #endregion
    }
}
