/*
 * Static workflow helpers that read data through a database transaction supplied by the caller.
 * GetTransferUser builds a two-column table of users who may receive the next step. It finds them
 * by role on the target activity definitions or current activity instances, narrowed by a division
 * code when one is known. BindingReturnActDef lists the earlier activities a process can be sent
 * back to, and relies on the recursive route walk in CheckActDef. GetRejectApproved fetches one
 * approval opinion for a process and fills in an activity-instance name and a trimmed staff name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.WorkFlow.Support.Business;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using Route = SuperMap.RealEstate.WorkFlow.Support.Business.Route;
using System.Text.RegularExpressions;
using HZQR.Common;

namespace AlsaRen.Common
{
    /// <summary>
    /// 业务流程Helper
    /// </summary>
    public partial class BusinessHelper
    {
        /// <summary>
        /// 查询下一步环节指定人员
        /// </summary>
        /// <param name="transaction">数据库操作</param>
        /// <param name="_NextACTDEF_IDS">下个环节</param>
        /// <param name="_TransferType">转发类型（1：转下级）</param>
        /// <param name="UserId">当前操作人员ID</param>
        /// <param name="HIGHWAYPROINST_ID">业务ID</param>
        /// <param name="Division_Code">行政区上审</param>
        /// <param name="FINANCEPROINST_ID">业务ID</param>
        /// <returns>转发人员</returns>
        public static DataTable GetTransferUser(SuperMap.RealEstate.ServiceModel.Transaction transaction, string _NextACTDEF_IDS, string _TransferType, string UserId = null, string HIGHWAYPROINST_ID = null, string Division_Code = null, string FINANCEPROINST_ID = null)
        {
            // _DataTable is reused for both queries, strWhere collects extra clauses that each
            // start with " AND", and intDivisionCode stays null unless a process instance supplies
            // a division code.
            DataTable _DataTable = null;
            string strWhere = "";
            int? intDivisionCode = null;

            // The result always has exactly USER_ID and USER_NAME columns. It is returned even
            // when nothing matches, so callers get an empty table rather than null.
            DataTable dtTransferUser = new DataTable();
            dtTransferUser.Columns.Add("USER_ID", typeof(string));
            dtTransferUser.Columns.Add("USER_NAME", typeof(string));

            // Only one division source applies, checked in this order: highway process ID, then
            // finance process ID, then the explicit Division_Code.
            if (!string.IsNullOrEmpty(HIGHWAYPROINST_ID))
            {
                HIGHWAYPROINST _HIGHWAYPROINST = new HIGHWAYPROINST(transaction);
                // The plain ID is encrypted because the entity is located through its encrypted-ID
                // property. If Select finds nothing, no division filter is added.
                _HIGHWAYPROINST.HIGHWAYPROINST_ID_Encrypt = HIGHWAYPROINST_ID.ToEncrypt();
                if (_HIGHWAYPROINST.Select())
                {
                    // The code is matched as a substring of USER_CITYAUTHORITY, so code 1234
                    // matches an authority value of "1234 5678".
                    intDivisionCode = _HIGHWAYPROINST.__ProInst.Division_Code_BaseValue;
                    if (intDivisionCode != null)
                        strWhere += " AND USER_CITYAUTHORITY LIKE '%" + intDivisionCode + "%'";
                }
            }
            else if (!string.IsNullOrEmpty(FINANCEPROINST_ID))
            {
                SuperMap.RealEstate.Finance.Running.Business.FINANCEPROINST _FINANCEPROINST = new SuperMap.RealEstate.Finance.Running.Business.FINANCEPROINST(transaction);
                _FINANCEPROINST.FINANCEPROINST_ID_Encrypt = FINANCEPROINST_ID.ToEncrypt();
                if (_FINANCEPROINST.Select())
                {
                    intDivisionCode = _FINANCEPROINST.__ProInst.Division_Code_BaseValue;
                    if (intDivisionCode != null)
                        strWhere += " AND USER_CITYAUTHORITY LIKE '%" + intDivisionCode + "%'";
                }
            }
            else if (!string.IsNullOrEmpty(Division_Code))
            {
                // Single quotes are doubled to keep the literal well formed. Unlike the branches
                // above, this path leaves intDivisionCode null, so the per-row division check
                // further down never skips anyone.
                strWhere += " AND USER_CITYAUTHORITY LIKE '%" + Division_Code.Replace("'", "''") + "%'";
            }

            // Only comma-separated integers with optional spaces pass, for example "12, 15". A
            // null or non-matching value skips every query and returns the empty table.
            if (!string.IsNullOrEmpty(_NextACTDEF_IDS) && Regex.IsMatch(_NextACTDEF_IDS, @"^\s*\d+(\s*,\s*\d+)*\s*$"))
            {
                // Any type other than "1", including null or empty, treats the IDs as
                // activity-definition IDs and selects users holding roles on them.
                if (string.IsNullOrEmpty(_TransferType) || _TransferType != "1")
                {
                    _DataTable = new ActDef(transaction).ExecuteDataTable(@"
                            SELECT 
                                USER_ID,USER_NAME 
                            FROM V_USERROLE 
                            WHERE 
                                ACTDEF_ID IN (" + _NextACTDEF_IDS + ") AND USER_STATUS = 1 " + strWhere + "ORDER BY USER_INDEX,USER_ID");
                }
                else
                {
                    // For type "1" the IDs are current activity instance IDs, mapped to their
                    // definitions by the subquery. The current user is excluded only when UserId
                    // is all digits.
                    if (!string.IsNullOrEmpty(UserId) && Regex.IsMatch(UserId, @"^\d+$")) {
                        strWhere += " AND USER_ID != " + UserId;
                    }

                    _DataTable = new ActDef(transaction).ExecuteDataTable(@"
                            SELECT 
                                USER_ID,USER_NAME 
                            FROM WORKFLOW_SUPPORT.V_USERROLE 
                            WHERE ACTDEF_ID IN 
                                    (SELECT ACTDEF_ID 
                                    FROM WORKFLOW_INSTANCE.T_NOWACTINST 
                                    WHERE NOWACTINST_ID IN (" + _NextACTDEF_IDS + ")) AND USER_STATUS = 1 " + strWhere + "ORDER BY USER_INDEX,USER_ID");
                }

                // The IDs are joined into a comma list and DBNull entries are skipped. For
                // example, rows 5, null, 9 build "5,9," and TrimEnd turns that into "5,9". If
                // every ID is null the list is empty and no rows are added.
                if (_DataTable.Rows.Count > 0)
                {
                    string _UserIdIN = "";
                    foreach (DataRow _DataRow in _DataTable.Rows)
                    {
                        _UserIdIN += DBNull.Value.Equals(_DataRow["USER_ID"]) ? "" : _DataRow["USER_ID"].ToString() + ",";
                    }
                    _UserIdIN = _UserIdIN.TrimEnd(',');
                    if (!string.IsNullOrEmpty(_UserIdIN))
                    {
                        NowActInst _NowActInst = new NowActInst(transaction);
                        // This second query supplies USERTYPE_NAME, USER_ENABLEDCITYAUTHORITY and
                        // USER_CITYAUTHORITY for the per-row checks. The division LIKE clause is
                        // not repeated here.
                        _DataTable = _NowActInst.ExecuteDataTable("SELECT * FROM WORKFLOW_INSTANCE.V_TRANSFERUSER WHERE USER_ID IN (" + _UserIdIN + ") AND USER_STATUS = 1 ORDER BY USERTYPE_INDEX,USER_INDEX,USER_ID");

                        for (int j = 0; j < _DataTable.Rows.Count; j++)
                        {
                            // A row is skipped only when four things hold: the process definition
                            // has Enabled_Division 1, the user's USER_ENABLEDCITYAUTHORITY is "1",
                            // a division code is known, and that code is not one of the
                            // space-separated tokens of USER_CITYAUTHORITY. Example: code 1234
                            // against "12345 6789" passes the substring LIKE above but is skipped
                            // here, because tokens must match exactly.
                            if (string.IsNullOrEmpty(_TransferType))//申报
                            {
                                ActDef _ActDef = new ActDef(transaction);
                                // The whole _NextACTDEF_IDS string is encrypted as a single ID,
                                // and the definition is reloaded for every row. If Select fails,
                                // the condition short-circuits and the row is kept.
                                _ActDef.ActDef_ID_Encrypt = _NextACTDEF_IDS.ToEncrypt();
                                if (_ActDef.Select() && _ActDef.ProDef.Enabled_Division.Value == 1 && Convert.ToString(_DataTable.Rows[j]["USER_ENABLEDCITYAUTHORITY"]) == "1" && intDivisionCode != null && !new List<string>(_DataTable.Rows[j]["USER_CITYAUTHORITY"].ToString().Split(' ')).Contains(intDivisionCode.ToString()))
                                {
                                    continue;
                                }
                            }
                            else //转发
                            {
                                // If the instance cannot be loaded, the row is kept without any
                                // division check.
                                _NowActInst = new NowActInst(transaction);
                                _NowActInst.NowActInst_ID_Encrypt = _NextACTDEF_IDS.ToEncrypt();
                                if (_NowActInst.Select())
                                {
                                    if (_NowActInst.ProDef.Enabled_Division.Value == 1 && Convert.ToString(_DataTable.Rows[j]["USER_ENABLEDCITYAUTHORITY"]) == "1" && intDivisionCode != null && !new List<string>(_DataTable.Rows[j]["USER_CITYAUTHORITY"].ToString().Split(' ')).Contains(intDivisionCode.ToString()))
                                    {
                                        continue;
                                    }
                                }
                            }

                            DataRow drRole = dtTransferUser.NewRow();
                            drRole["USER_ID"] = _DataTable.Rows[j]["USER_ID"];
                            // The user type is appended in full-width brackets, so name A with
                            // type B is shown as "A【B】".
                            drRole["USER_NAME"] = _DataTable.Rows[j]["USER_NAME"].ToString() + "【" + _DataTable.Rows[j]["USERTYPE_NAME"].ToString() + "】";
                            dtTransferUser.Rows.Add(drRole);
                        }
                    }
                }
            }

            return dtTransferUser;
        }

        /// <summary>
        /// 获取可退回环节
        /// </summary>
        /// <param name="transaction">操作数据库</param>
        /// <param name="_ProInst">流程实例</param>
        /// <returns>可退回环节</returns>
        public static DataTable BindingReturnActDef(SuperMap.RealEstate.ServiceModel.Transaction transaction, ProInst _ProInst)
        {
            // ProDef_ID is the same for every row. ActInst_ID and ActInst_Name hold the latest
            // instance found for each definition.
            DataTable _DataTable = new DataTable();
            _DataTable.Columns.Add("ActDef_ID", typeof(int));
            _DataTable.Columns.Add("ActDef_Name");
            _DataTable.Columns.Add("ProDef_ID", typeof(int));
            _DataTable.Columns.Add("ActDef_Type");
            _DataTable.Columns.Add("ActInst_ID", typeof(int));
            _DataTable.Columns.Add("ActInst_Name");

            //回退模式
            var RollbackModel = _ProInst.NowActInst.ActEntDef.Rollback_Model;
            // The rollback mode is taken from the activity setting first, then the process
            // definition, and defaults to AllPrevious. A value of Enable at either level counts as
            // unset and falls through to the next source.
            if (RollbackModel == null || RollbackModel == RollBackModel.Enable)
            {
                RollbackModel = _ProInst.NowActInst.ProDef.Rollback_Model;
            }

            if (RollbackModel == null || RollbackModel == RollBackModel.Enable)
            {
                RollbackModel = RollBackModel.AllPrevious;
            }

            // Only AllPrevious and AllPrevious1 produce rows. Any other mode returns the empty
            // table with its columns.
            if (RollbackModel == RollBackModel.AllPrevious || RollbackModel == RollBackModel.AllPrevious1)
            {
                // Reads every activity instance of this process except those of the current
                // definition, oldest first, so later instances overwrite earlier ones.
                foreach (DataRow _DataRow in new ActInst(transaction).ExecuteDataTable("SELECT * FROM T_ACTINST WHERE ACTDEF_ID != " + _ProInst.NowActInst.ActDef_ID.ToString() + " AND PROINST_ID = " + _ProInst.NowActInst.ProInst_ID.Value.ToString() + " ORDER BY ACTINST_ID").Rows)
                {
                    // The first row is added without a route check because the table is still
                    // empty; the two count tests are equivalent. Each later row needs a backward
                    // route path to the current definition, and AllPrevious1 passes IsPrevious as
                    // true.
                    if (_DataTable.Rows.Count != 0 && _DataTable.Rows.Count > 0 && !CheckActDef(_ProInst.NowActInst, int.Parse(_DataRow["ActDef_ID"].ToString()), _ProInst.NowActInst.ActDef_ID.Value, RollbackModel == RollBackModel.AllPrevious1))
                    {
                        continue;
                    }
                    // The lookup by ActDef_ID keeps one row per definition.
                    if (_DataTable.Select("ActDef_ID = " + _DataRow["ActDef_ID"].ToString()).Length == 0)
                    {
                        DataRow _newDataRow = _DataTable.NewRow();
                        _newDataRow["ActDef_ID"] = _DataRow["ActDef_ID"].ToString();
                        _newDataRow["ActDef_Name"] = _DataRow["ActInst_Name"].ToString();
                        _newDataRow["ProDef_ID"] = _ProInst.ProDef_ID.ToString();
                        _newDataRow["ActDef_Type"] = _DataRow["ActDef_Type"].ToString();
                        _newDataRow["ActInst_ID"] = _DataRow["ActInst_ID"].ToString();
                        _newDataRow["ActInst_Name"] = _DataRow["ActInst_Name"].ToString();
                        _DataTable.Rows.Add(_newDataRow);
                    }
                    else
                    {
                        //都能退给某环节，更新(以最后一次环节实例为准)
                        _DataTable.Select("ActDef_ID = " + _DataRow["ActDef_ID"].ToString())[0]["ActInst_ID"] = _DataRow["ActInst_ID"].ToString();
                        _DataTable.Select("ActDef_ID = " + _DataRow["ActDef_ID"].ToString())[0]["ActInst_Name"] = _DataRow["ActInst_Name"].ToString();
                    }
                }
            }
            return _DataTable;
        }

        /// <summary>
        /// 递归验证环节是否可退回
        /// </summary>
        /// <param name="_NowActInst">NowActInst</param>
        /// <param name="TargetActDef_ID">目标ActDef_ID</param>
        /// <param name="NowActDef_ID">当前ActDef_ID</param>
        /// <param name="IsPrevious">是否验证上一个节点</param>
        /// <returns>是否可退回</returns>
        private static bool CheckActDef(NowActInst _NowActInst, int TargetActDef_ID, int NowActDef_ID, bool IsPrevious)
        {
            // Routes are walked backward. For each route ending at NowActDef_ID, the result is
            // true if its source is the target; otherwise the search recurses from that source.
            // With IsPrevious, merge and summary sources are not crossed, so targets reachable
            // only through them fail. Example: with routes 1→2 and 2→3, checking target 1 from 3
            // finds 2→3, recurses to 2, finds 1→2 and returns true.
            foreach (Route _Route in _NowActInst.ProDef.RouteCollection)
            {
                if (_Route.NextActDef_ID == NowActDef_ID)
                {
                    if (_Route.ActDef_ID == TargetActDef_ID)
                    {
                        return true;
                    }
                    else
                    {
                        if (IsPrevious && (_Route.ActDef.ActDef_Type == ActDefType.合并 || _Route.ActDef.ActDef_Type == ActDefType.汇总))
                        {
                            continue;
                        }
                        if (CheckActDef(_NowActInst, TargetActDef_ID, _Route.ActDef_ID.Value, IsPrevious))
                        {
                            return true;
                        }
                    }
                }
            }
            // Returns false when no route enters NowActDef_ID or no path reaches the target.
            return false;
        }

        /// <summary>
        /// 获取退回环节的审批意见
        /// </summary>
        public static DataTable GetRejectApproved(SuperMap.RealEstate.ServiceModel.Transaction transaction, int ROINST_NEXTID, int proinstId, int flowProinstId, int rowNum = 1)
        {
            // Unless ROINST_NEXTID equals 3000, an empty table with no columns is returned.
            var dt = new DataTable();
            //退回环节的审批意见
            if (ROINST_NEXTID == 3000)
            {
                string strSql = "";
                var clsApproved = new Approved(transaction);
                // The inner query lists the process's approvals newest first, and the outer filter
                // keeps the row whose ROWNUM equals rowNum, so the default of 1 gives the latest
                // one. HIGHWAYPROINST_ID is filled from flowProinstId. APPROVED_NAME starts empty
                // and is set below.
                strSql = string.Format(@"SELECT APPROVED_ID,HIGHWAYPROINST_ID,
                            APPROVED_TYPE,APPROVED_INFO,APPROVED_STAFF,APPROVED_DATE,APPROVED_MARK,APPROVED_NAME
                        FROM (SELECT APPROVED_ID,{0} AS HIGHWAYPROINST_ID,APPROVED_TYPE,APPROVED_INFO,
                                APPROVED_STAFF,APPROVED_DATE,APPROVED_MARK,'' AS APPROVED_NAME
                            FROM WORKFLOW_INSTANCE.T_APPROVED WHERE PROINST_ID = {1}  ORDER BY APPROVED_DATE DESC) 
                        WHERE ROWNUM = {2}", flowProinstId, proinstId, rowNum);

                dt = clsApproved.ExecuteDataTable(strSql);
                if (dt.Rows.Count > 0)
                {
                    //获取复审环节实例名称
                    var clsActInst = new ActInst(transaction);
                    // MAX collapses several matching instances into one name. An aggregate without
                    // GROUP BY still returns one row when nothing matches, and its NULL value
                    // becomes "" through ToString.
                    strSql = string.Format(@"SELECT 
                                    MAX(ACTINST_NAME) AS ACTINST_NAME 
                                FROM WORKFLOW_INSTANCE.T_ACTINST 
                                WHERE ACTINST_TYPE= 16 AND PROINST_ID = {0}", proinstId);
                    var dtActInst = clsActInst.ExecuteDataTable(strSql);
                    if (dtActInst.Rows.Count > 0)
                    {
                        dt.Rows[0]["APPROVED_NAME"] = dtActInst.Rows[0]["ACTINST_NAME"].ToString();
                    }
                    // Everything from the first 【 onward is removed, so "A【B】" becomes "A" and
                    // values without 【 are left unchanged.
                    if (dt.Rows[0]["APPROVED_STAFF"] != null && dt.Rows[0]["APPROVED_STAFF"].ToString() != "")
                    {
                        dt.Rows[0]["APPROVED_STAFF"] = dt.Rows[0]["APPROVED_STAFF"].ToString().Split('【')[0];
                    }
                }
                // The result holds at most one row, so re-sorting through DefaultView and copying
                // with ToTable keeps its content and returns a new table.
                dt.DefaultView.Sort = "APPROVED_DATE DESC";
                dt = dt.DefaultView.ToTable();
            }

            return dt;
        }

    }
}
