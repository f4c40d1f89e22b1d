/*
 * Reads and writes rows of PLATFORM_FRAMEWORK.T_APPLYAPPROVE through PERMISSIONAPPLY business
 * objects bound to the caller's transaction. The list query builds a WHERE clause from the search
 * parameters and runs it in the database. It then filters by keyword, sorts and pages the rows in
 * memory on the DataTable's view, and maps each row with BindDataRowToModel. The staff names on
 * each page are tagged with a user type, found by one joined query over T_USER and T_USERTYPE. The
 * detail lookup uses the same binder for one row, and the sync method either updates an existing
 * row or takes a new key from SEQ_APPLYAPPROVE and inserts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class APPLYAPPROVEHelper
    {
        /// <summary>
        /// Overload for callers that don't need the total; the count goes into a local and is
        /// dropped.
        /// </summary>
        public static List<APPLYAPPROVEModel> GetAPPLYAPPROVEList(Transaction transaction, SearchModel<APPLYAPPROVEModel> searchModel)
        {
            int TotalCount = 0;
            return GetAPPLYAPPROVEList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// TotalCount gets the number of rows after keyword filtering but before paging, so a
        /// caller can work out the page count while only one page of models comes back.
        /// </summary>
        public static List<APPLYAPPROVEModel> GetAPPLYAPPROVEList(Transaction transaction, ref int TotalCount, SearchModel<APPLYAPPROVEModel> searchModel)
        {
            List<APPLYAPPROVEModel> APPLYAPPROVEList = new List<APPLYAPPROVEModel>();

            string keyWord = "";//通过关键字
            string strWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // These three properties don't map straight to columns, so the generic builder
                // skips them and they are appended by hand below.
                strWhere = OperationDataHelper<APPLYAPPROVEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "TABLE_IDS", "APPLYAPPROVE_DATE_Start", "APPLYAPPROVE_DATE_End" });
                // WHERE is added only when something was generated, so each later append can tell
                // whether to start with WHERE or AND.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.TABLE_IDS) != "")//申请审批表ids
                {
                    // TABLE_IDS is a comma-separated list turned into an IN condition on TABLE_ID,
                    // e.g. "3,7" gives a condition over the ids 3 and 7.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("TABLE_ID", searchModel.SearchParameter.TABLE_IDS.Split(',').ToList());
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.APPLYAPPROVE_DATE_Start) != "")//申请时间
                {
                    // Only the text before the first space is kept, so a value with a time part is
                    // cut to its date; single quotes are doubled to stay inside the SQL literal.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "APPLYAPPROVE_DATE >= TO_DATE('" + searchModel.SearchParameter.APPLYAPPROVE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (TypeParseExtenions.TryParseToString(searchModel.SearchParameter.APPLYAPPROVE_DATE_End) != "")//申请时间
                {
                    // The end bound is "less than the day after", so every time on the end day
                    // itself is included, up to just before the next midnight.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "APPLYAPPROVE_DATE < TO_DATE('" + searchModel.SearchParameter.APPLYAPPROVE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }

            // The database returns all rows that match the WHERE clause; keyword filtering,
            // sorting and paging happen in memory afterwards.
            string sql = "SELECT * FROM PLATFORM_FRAMEWORK.T_APPLYAPPROVE" + strWhere;
            SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY APPLYAPPROVEBusiness = new SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY(transaction);
            DataTable dtAPPLYAPPROVE = APPLYAPPROVEBusiness.ExecuteDataTable(sql);
            // keyWord.Key holds comma-separated column names, each of which becomes a LIKE test on
            // the same value, joined with or. For example, Key "A,B" with Value "x" gives A like
            // '%x%' or B like '%x%'. This is a DataView RowFilter expression, not SQL.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string keyWordStr = "";
                foreach (var temp in searchModel.keyWord.Key.Split(','))
                {
                    keyWordStr += (keyWordStr == "" ? "" : " or ") + temp + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
                keyWord = keyWordStr;
            }
            if (keyWord != "")
            {
                dtAPPLYAPPROVE.DefaultView.RowFilter = keyWord;
            }
            // ToTable turns the filtered, sorted view into a new table, so the count and the
            // paging below see only the visible rows, in order.
            dtAPPLYAPPROVE.DefaultView.Sort = searchModel.SortStr;
            dtAPPLYAPPROVE = dtAPPLYAPPROVE.DefaultView.ToTable();
            TotalCount = dtAPPLYAPPROVE.Rows.Count;
            // Paging runs after TotalCount is taken, so the total is not limited to one page.
            dtAPPLYAPPROVE = CommonHelper.GetDataTableWithPageSize(dtAPPLYAPPROVE, searchModel.PageSize, searchModel.PageIndex);
            if (dtAPPLYAPPROVE.Rows.Count > 0)
            {
                DataTable userType = null;
                // Only the staff ids on the current page are joined into one IN list, so a single
                // query serves every row instead of one query per row.
                string userIds = CommonHelper.JoinStrFromDataTable(dtAPPLYAPPROVE, "STAFF_ID", ",", "");
                if (!string.IsNullOrWhiteSpace(userIds))
                {
                    var selectSql = @"SELECT 
                            A.USER_ID,A.USER_NAME,B.USERTYPE_ID,B.USERTYPE_NAME 
                        FROM 
                            PLATFORM_FRAMEWORK.T_USER A,
                            PLATFORM_FRAMEWORK.T_USERTYPE B 
                        WHERE 
                            A.USERTYPE_ID = B.USERTYPE_ID AND A.USER_ID IN (" + userIds + ")";

                    SuperMap.RealEstate.FrameWork.Platform.Business.USER userBusines = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction);
                    userType = userBusines.ExecuteDataTable(selectSql);
                }
                foreach (DataRow dr in dtAPPLYAPPROVE.Rows)
                {
                    APPLYAPPROVEModel _APPLYAPPROVEModel = new APPLYAPPROVEModel();
                    BindDataRowToModel(dr, _APPLYAPPROVEModel);
                    // Names are changed only when the lookup ran. A name that already contains 【
                    // is left as it is, so it never gets a second type suffix.
                    if (userType != null)
                    {
                        if (string.IsNullOrWhiteSpace(_APPLYAPPROVEModel.STAFF_NAME) || !_APPLYAPPROVEModel.STAFF_NAME.Contains("【"))
                        {
                            if (_APPLYAPPROVEModel.STAFF_ID.HasValue)
                            {
                                if (userType.Select("USER_ID = " + _APPLYAPPROVEModel.STAFF_ID.ToString()).Length > 0)
                                {
                                    DataRow _dr = userType.Select("USER_ID = " + _APPLYAPPROVEModel.STAFF_ID.ToString())[0];
                                    if (string.IsNullOrWhiteSpace(_APPLYAPPROVEModel.STAFF_NAME))
                                    {
                                        // With no stored name, the user's name from T_USER is
                                        // used, followed by the user type in 【】; otherwise only
                                        // the type is appended to the stored name.
                                        _APPLYAPPROVEModel.STAFF_NAME = _dr["USER_NAME"]?.ToString() + "【" + _dr["USERTYPE_NAME"]?.ToString() + "】";
                                    }
                                    else
                                    {
                                        _APPLYAPPROVEModel.STAFF_NAME = _APPLYAPPROVEModel.STAFF_NAME + "【" + _dr["USERTYPE_NAME"]?.ToString() + "】";
                                    }
                                }
                            }
                        }
                    }
                    APPLYAPPROVEList.Add(_APPLYAPPROVEModel);
                }
            }
            return APPLYAPPROVEList;
        }

        /// <summary>
        /// 对象和DataRow的绑定
        /// </summary>
        /// <param name="drAPPLYAPPROVE"></param>
        /// <param name="applyapproveModel"></param>

        public static void BindDataRowToModel(DataRow drAPPLYAPPROVE, APPLYAPPROVEModel applyapproveModel)
        {
            // Numeric fields are set only when the column text is non-empty, so DBNull leaves the
            // model property at its default. String fields take ToString directly, which gives ""
            // for DBNull.
            if (drAPPLYAPPROVE["APPLYAPPROVE_ID"].ToString() != "")
            {
                applyapproveModel.APPLYAPPROVE_ID = TypeParseExtenions.TryParseToInt(drAPPLYAPPROVE["APPLYAPPROVE_ID"]);
            }
            if (drAPPLYAPPROVE["TABLE_ID"].ToString() != "")
            {
                applyapproveModel.TABLE_ID = TypeParseExtenions.TryParseToInt(drAPPLYAPPROVE["TABLE_ID"]);
            }
            applyapproveModel.TABLE_NAME = drAPPLYAPPROVE["TABLE_NAME"].ToString();
            if (drAPPLYAPPROVE["APPLYAPPROVE_TYPE"].ToString() != "")
            {
                applyapproveModel.APPLYAPPROVE_TYPE = TypeParseExtenions.TryParseToInt(drAPPLYAPPROVE["APPLYAPPROVE_TYPE"]);
            }
            applyapproveModel.APPLYAPPROVE_NAME = drAPPLYAPPROVE["APPLYAPPROVE_NAME"].ToString();
            applyapproveModel.APPLYAPPROVE_INFO = drAPPLYAPPROVE["APPLYAPPROVE_INFO"].ToString();
            // The date is kept as the string form of the database value, not parsed.
            if (!string.IsNullOrWhiteSpace(drAPPLYAPPROVE["APPLYAPPROVE_DATE"].ToString()))
            {
                applyapproveModel.APPLYAPPROVE_DATE = drAPPLYAPPROVE["APPLYAPPROVE_DATE"].ToString();
            }
            applyapproveModel.APPROVED_NAME = drAPPLYAPPROVE["APPROVED_NAME"].ToString();
            if (drAPPLYAPPROVE["TIME_EFFICIENCY"].ToString() != "")
            {
                applyapproveModel.TIME_EFFICIENCY = TypeParseExtenions.TryParseToDouble(drAPPLYAPPROVE["TIME_EFFICIENCY"]);
            }
            if (drAPPLYAPPROVE["STAFF_ID"].ToString() != "")
            {
                applyapproveModel.STAFF_ID = TypeParseExtenions.TryParseToInt(drAPPLYAPPROVE["STAFF_ID"]);
            }
            applyapproveModel.STAFF_NAME = drAPPLYAPPROVE["STAFF_NAME"].ToString();
            if (drAPPLYAPPROVE["MOBILE_APPROVE"].ToString() != "")
            {
                applyapproveModel.MOBILE_APPROVE = TypeParseExtenions.TryParseToShort(drAPPLYAPPROVE["MOBILE_APPROVE"]);
            }
            if (drAPPLYAPPROVE["REJECT_ID"].ToString() != "")
            {
                applyapproveModel.REJECT_ID = TypeParseExtenions.TryParseToInt(drAPPLYAPPROVE["REJECT_ID"]);
            }
            if (drAPPLYAPPROVE["REJECT_TYPE"].ToString() != "")
            {
                applyapproveModel.REJECT_TYPE = TypeParseExtenions.TryParseToInt(drAPPLYAPPROVE["REJECT_TYPE"]);
            }
            applyapproveModel.REJECT_STAFF = drAPPLYAPPROVE["REJECT_STAFF"].ToString();
            applyapproveModel.REJECT_NAME = drAPPLYAPPROVE["REJECT_NAME"].ToString();
        }
        /// <summary>
        /// Returns an empty model rather than null when no row has the id, so a caller tells a miss
        /// by checking APPLYAPPROVE_ID.
        /// </summary>
        public static APPLYAPPROVEModel GetAPPLYAPPROVEDetail(Transaction transaction, int APPLYAPPROVEId)
        {
            APPLYAPPROVEModel _APPLYAPPROVE = new APPLYAPPROVEModel();
            string strWhere = @"WHERE APPLYAPPROVE_ID = " + APPLYAPPROVEId.ToString() + "";
            string sql = "SELECT * FROM PLATFORM_FRAMEWORK.T_APPLYAPPROVE " + strWhere;

            SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY permissions = new SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY(transaction);
            DataTable dtAPPLYAPPROVE = permissions.ExecuteDataTable(sql);
            if (dtAPPLYAPPROVE.Rows.Count > 0)
            {
                var dr = dtAPPLYAPPROVE.Rows[0];
                BindDataRowToModel(dr, _APPLYAPPROVE);
            }
            return _APPLYAPPROVE;
        }
        /// <summary>
        /// 申请审批表的新增A / 修改E
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="applyapproveModel">申请审批表model</param>
        public static bool SynchroAPPLYAPPROVE(Transaction transaction, APPLYAPPROVEModel applyapproveModel)
        {
            // flag is never set to false; the only false result is the early return on the update
            // path when no row has the given id.
            bool flag = true;
            string sql = "";
            List<string> lstExceptBindPro = new List<string>();//不需要生成sql的属性
            Dictionary<string, string> dicAddSpecialPro = new Dictionary<string, string>();//sql特殊属性

            string tableName = "PLATFORM_FRAMEWORK.T_APPLYAPPROVE";
            string keyName = "APPLYAPPROVE_ID";
            string seqName = "SEQ_APPLYAPPROVE";
            SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY applyapproveBusiness = new SuperMap.RealEstate.FrameWork.Platform.Business.PERMISSIONAPPLY(transaction);
            // These search-only properties have no columns, so they are kept out of the generated
            // statement.
            lstExceptBindPro.Add("TABLE_IDS");
            lstExceptBindPro.Add("APPLYAPPROVE_DATE_Start");
            lstExceptBindPro.Add("APPLYAPPROVE_DATE_End");
            // A non-empty date is written as an Oracle TO_DATE expression that includes the time;
            // an empty date writes NULL explicitly.
            if (!string.IsNullOrWhiteSpace(applyapproveModel.APPLYAPPROVE_DATE))
            {
                dicAddSpecialPro.Add("APPLYAPPROVE_DATE", "TO_DATE('" + applyapproveModel.APPLYAPPROVE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");//转成oracle数据类型date
            }
            else
            {
                dicAddSpecialPro.Add("APPLYAPPROVE_DATE", "NULL");
            }
            // If the id is set but no row has it, the method returns false and writes nothing,
            // instead of inserting under that id.
            if (applyapproveModel.APPLYAPPROVE_ID.HasValue)
            {
                var select = "SELECT * FROM PLATFORM_FRAMEWORK.T_APPLYAPPROVE" + " WHERE APPLYAPPROVE_ID = " + applyapproveModel.APPLYAPPROVE_ID.ToString();
                string selectWhere = " WHERE APPLYAPPROVE_ID = " + applyapproveModel.APPLYAPPROVE_ID.ToString();
                if (applyapproveBusiness.ExecuteDataTable(select).Rows.Count > 0)
                {
                    // Mode 1 is passed on the update path and mode 0 on the insert path;
                    // selectWhere limits the generated statement to this row.
                    sql = OperationDataHelper<APPLYAPPROVEModel>.GetTableExcuteSQL(applyapproveModel, 1, tableName, keyName, seqName, dicAddSpecialPro, lstExceptBindPro, selectWhere);
                }
                else
                {
                    return false;
                }
            }
            else//新增
            {
                // The key is taken from the sequence before the insert and stored back on the
                // model, so the caller can read the new id after the call.
                var dtDual = applyapproveBusiness.ExecuteDataTable(@"SELECT " + seqName + ".NEXTVAL FROM DUAL");
                applyapproveModel.APPLYAPPROVE_ID = TypeParseExtenions.TryParseToInt(dtDual.Rows[0][0]);
                sql = OperationDataHelper<APPLYAPPROVEModel>.GetTableExcuteSQL(applyapproveModel, 0, tableName, keyName, seqName, dicAddSpecialPro, lstExceptBindPro);
            }
            // The statement runs on the caller's transaction and no commit is done here.
            applyapproveBusiness.ExecuteNonQuery(sql);
            return flag;
        }
        public static bool DeleteAPPLYAPPROVE(Transaction transaction, int? APPLYAPPROVEId)
        {
            bool success = false;
            return success;
        }
        
    }
}
