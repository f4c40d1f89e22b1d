/*
 * Builds the approval history of one workflow process instance by combining its activity instances
 * with approval records from the highway or finance business schema. It also checks which
 * components an activity's form uses. GetApprovedList loads the process instance, its activity
 * instances ordered by ID and the workflow's own approval rows ordered by date. It then runs a
 * business-type-specific query and walks the activities in order, emitting one row per step.
 * GetApproved wraps that table as a JObject. IsSignCom and NeedApproved both find the form
 * definition for an activity definition and then query the components linked to it, all on the
 * caller's transaction.
 */
using HZQR.Common;
using Newtonsoft.Json.Linq;
using FENNOVEX.Common;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.Finance.Running.Business;
using SuperMap.RealEstate.Finance.Running.Interface;
using SuperMap.RealEstate.Finance.Running.References;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Running.Interface;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using SuperMap.RealEstate.WorkFlow.Support.Business;
using SuperMap.RealEstate.WorkFlow.Support.Interface;
using System;
using System.Data;
using System.Linq;

namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        /// <summary>
        /// 获取审批列表
        /// </summary>
        public static DataTable GetApprovedList(Transaction transaction, int businessType, bool isRuuing, int businessProinstId, int proinstId)
        {
            // Columns are only added once the process instance is found, so an unknown proinstId
            // yields a table with no columns and no rows.
            DataTable dtReturn = new DataTable();
            SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst proInst = new SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst(transaction);
            proInst.ProInst_ID = proinstId;
            if (proInst.Select())
            {
                dtReturn.Columns.Add("ACTINST_ID");
                dtReturn.Columns.Add("APPROVED_TYPE");
                dtReturn.Columns.Add("APPROVED_INFO");
                dtReturn.Columns.Add("APPROVED_STAFF");
                dtReturn.Columns.Add("APPROVED_DATE");
                dtReturn.Columns.Add("APPROVED_MARK");
                dtReturn.Columns.Add("APPROVED_NAME");
                dtReturn.Columns.Add("TIME_EFFICIENCY");
                dtReturn.Columns.Add("SUMTIMES");
                // Activities of definition type 5010 are left out. Sorting by ACTINST_ID fixes the
                // order the loop relies on, where row nIndex + 1 is the step that followed row
                // nIndex.
                DataTable dtActInst = new SuperMap.RealEstate.WorkFlow.Instance.Business.ActInst(transaction).FillDataTable($"WHERE PROINST_ID = {proinstId} AND ACTDEF_TYPE <> 5010");
                dtActInst.DefaultView.Sort = "ACTINST_ID";
                dtActInst = dtActInst.DefaultView.ToTable();
                // These workflow approval rows are only read for rejected steps that have no
                // business approval. They are consumed oldest first through nApproveIndex.
                DataTable dtApproved = new SuperMap.RealEstate.WorkFlow.Instance.Business.Approved(transaction).FillDataTable($"WHERE PROINST_ID = {proinstId}");
                dtApproved.DefaultView.Sort = "APPROVED_DATE";
                dtApproved = dtApproved.DefaultView.ToTable();
                // nApproveIndex counts unconsumed rows, and the next one is at Count -
                // nApproveIndex. With 3 rows, the first read is row 0, and after one decrement the
                // next is row 1.
                int nApproveIndex = dtApproved.Rows.Count;

                DataTable dtApprovedData = new DataTable();
                string strSql = "";
                // Any businessType not listed leaves dtApprovedData as an empty table without
                // columns, so every activity takes the no-approval branch.
                switch (businessType)
                {
                    case 1000:
                    case 2000:
                    case 4000:
                    case 5000:
                    case 6000:
                        // isRuuing selects the running or storage schema. The date difference is
                        // in days, so multiplying by 24 gives hours rounded to two decimals, e.g.
                        // 1.5 days gives 36.
                        strSql = $@"
                            SELECT 
                                A.ACTINSTOPINION_ID AS APPROVED_ID,A.HIGHWAYPROINST_ID,A.APPROVED_TYPE,A.APPROVED_INFO,
                                A.APPROVED_STAFF,A.APPROVED_DATE,A.APPROVED_MARK,B.ACTDEF_ID,A.ACTINST_ID,A.APPROVED_DESC,
                                REPLACE(REPLACE(A.APPROVED_NAME,'实业公司',''),'商业集团','') AS APPROVED_NAME,
                                B.ACTINST_STARTDATE,ROUND((A.APPROVED_DATE - B.ACTINST_STARTDATE) * 24,2) AS TIME_EFFICIENCY,'' AS SUMTIMES 
                            FROM 
                                {(isRuuing ? "HIGHWAY_RUNNING" : "HIGHWAY_STORAGE")}.T_ACTINSTOPINION A,
                                WORKFLOW_INSTANCE.T_ACTINST B 
                            WHERE 
                                A.ACTINST_ID = B.ACTINST_ID AND A.HIGHWAYPROINST_ID = {businessProinstId}";
                        dtApprovedData = new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction).ExecuteDataTable(strSql);
                        break;
                    case 3000:
                    case 7000:
                        // The finance states are mapped onto the highway codes: 3000 to 9000, 4000
                        // to 0 and anything else to 2000. Staff names carrying either bracketed
                        // tag get mark 2000, others 1. The join here uses APPROVE_TYPE against
                        // ACTINST_ID.
                        strSql = $@"
                            SELECT
                                A.APPLYAPPROVE_ID AS APPROVED_ID,A.FINANCEPROINST_ID AS HIGHWAYPROINST_ID,
                                CASE A.APPROVE_STATE WHEN 3000 THEN 9000 WHEN 4000 THEN 0 ELSE 2000 END AS APPROVED_TYPE,
                                A.APPROVE_INFO AS APPROVED_INFO,REPLACE(A.STAFF_NAME,'【移】','') AS APPROVED_STAFF,
                                A.APPROVE_DATE AS APPROVED_DATE,CASE WHEN A.STAFF_NAME LIKE '%【移】%' OR 
                                    A.STAFF_NAME LIKE '%【minProgram】%' THEN 2000 ELSE 1 END AS APPROVED_MARK,
                                B.ACTDEF_ID,B.ACTINST_ID,A.APPROVE_DESC AS APPROVED_DESC,
                                REPLACE(REPLACE(A.ACTINST_NAME,'实业公司',''),'商业集团','') AS APPROVED_NAME,
                                B.ACTINST_STARTDATE,ROUND((A.APPROVE_DATE - B.ACTINST_STARTDATE) * 24,2) AS TIME_EFFICIENCY,'' AS SUMTIMES 
                            FROM
	                            {(isRuuing == true ? "FINANCE_RUNNING" : "FINANCE_STORAGE")}.T_APPLYAPPROVE A,
                                WORKFLOW_INSTANCE.T_ACTINST B 
                            WHERE
	                            A.APPROVE_TYPE = B.ACTINST_ID AND A.FINANCEPROINST_ID = {businessProinstId}";
                        dtApprovedData = new SuperMap.RealEstate.Finance.Running.Business.APPROVED(transaction).ExecuteDataTable(strSql);
                        break;
                }
                // Sorting is skipped for an empty result, because a column-less table from an
                // unmatched businessType has no APPROVED_DATE column to sort on.
                if (dtApprovedData.Rows.Count > 0)
                {
                    dtApprovedData.DefaultView.Sort = "APPROVED_DATE";
                    dtApprovedData = dtApprovedData.DefaultView.ToTable();
                }
                int nIndex = 0;
                foreach (DataRow item in dtActInst.Rows)
                {
                    DataRow newDR = dtReturn.NewRow();
                    string strSumTime = "";
                    string strActInstStatus = "1";
                    newDR["ACTINST_ID"] = item["ACTINST_ID"];
                    // A step's outcome is read from the state of the activity after it: "4" marks
                    // this step as sent back, "2" as handed over. The last activity keeps "1".
                    if ((nIndex + 1) < dtActInst.Rows.Count)
                    {
                        switch (dtActInst.Rows[nIndex + 1]["ACTINST_STATE"].ToString())
                        {
                            case "4": strActInstStatus = "4"; break;
                            case "2": strActInstStatus = "2"; break;
                            default: break;
                        }
                    }
                    if (dtApprovedData.Rows.Count > 0 && dtApprovedData.Select("ACTINST_ID = " + item["ACTINST_ID"].ToString()).Length > 0)
                    {
                        // Because business rows are sorted by date, the first match is the
                        // earliest approval recorded for this activity.
                        DataRow dr = dtApprovedData.Select("ACTINST_ID = " + item["ACTINST_ID"].ToString())[0];
                        //此环节已有审批
                        newDR["APPROVED_INFO"] = dr["APPROVED_INFO"];
                        // Only the text before the first '【' is kept, dropping any bracketed tag
                        // after the name.
                        newDR["APPROVED_STAFF"] = dr["APPROVED_STAFF"].ToString().Split('【')[0];
                        newDR["APPROVED_DATE"] = dr["APPROVED_DATE"];
                        newDR["APPROVED_MARK"] = dr["APPROVED_MARK"];
                        newDR["APPROVED_NAME"] = item["ACTINST_NAME"];
                        if (strActInstStatus == "4")
                        {
                            newDR["APPROVED_TYPE"] = 9000;
                            newDR["APPROVED_NAME"] += "驳回";
                            // A workflow approval row is consumed here even though the business
                            // record supplied the data. This keeps later rejected steps aligned
                            // with the remaining rows.
                            nApproveIndex--;
                        }
                        else if (strActInstStatus == "2")
                        {
                            newDR["APPROVED_TYPE"] = 0;
                            newDR["APPROVED_NAME"] += "移交";
                        }
                        else
                        {
                            newDR["APPROVED_TYPE"] = dr["APPROVED_TYPE"];
                        }
                        //处理时效
                        newDR["TIME_EFFICIENCY"] = dr["TIME_EFFICIENCY"];
                    }
                    else
                    {
                        //此环节没有审批
                        newDR["APPROVED_NAME"] = item["ACTINST_NAME"].ToString().Replace("实业公司", "").Replace("商业集团", "");
                        // Without a business approval, the row is filled from the activity itself:
                        // the finish date, and the staff from USER_NAME.
                        switch (strActInstStatus)
                        {
                            case "4":
                                newDR["APPROVED_NAME"] += "驳回";
                                newDR["APPROVED_TYPE"] = "9000";
                                // Once all workflow approval rows are used up, the info and date
                                // stay empty. The date is later replaced by the current time.
                                if (nApproveIndex > 0)
                                {
                                    newDR["APPROVED_INFO"] = dtApproved.Rows[(dtApproved.Rows.Count - nApproveIndex)]["APPROVED_INFO"];
                                    newDR["APPROVED_DATE"] = dtApproved.Rows[(dtApproved.Rows.Count - nApproveIndex)]["APPROVED_DATE"];
                                }
                                nApproveIndex--;
                                break;
                            case "2":
                                newDR["APPROVED_NAME"] += "移交";
                                newDR["APPROVED_TYPE"] = "0";
                                newDR["APPROVED_DATE"] = item["ACTINST_FINISHDATE"];
                                break;
                            default:
                                newDR["APPROVED_TYPE"] = "2000";
                                // A step with no outcome is kept only if the process was cancelled
                                // or it is not the last activity. The pending last step of a live
                                // process is skipped, and nIndex is not advanced because no row
                                // was added.
                                if (proInst.ProInst_State == ProInstState.CANCELED || (nIndex + 1) < dtActInst.Rows.Count)
                                {
                                    newDR["APPROVED_DATE"] = item["ACTINST_FINISHDATE"];
                                }
                                else
                                {
                                    continue;
                                }
                                break;
                        }
                        newDR["APPROVED_STAFF"] = item["USER_NAME"].ToString().Split('【')[0];
                        newDR["APPROVED_MARK"] = 1;
                        //处理时效
                        try { newDR["TIME_EFFICIENCY"] = (newDR["APPROVED_DATE"].TryParseToDateTime() - item["ACTINST_STARTDATE"].TryParseToDateTime()).Value.TotalHours;}catch { }
                    }
                    // The previous row's date is pulled back to this activity's start when it is
                    // later. Rows[nIndex - 1] matches because rows are skipped only on the final
                    // activity.
                    if (nIndex > 0)
                    {
                        DateTime? dtBeforeApprovedDate = dtReturn.Rows[(nIndex - 1)]["APPROVED_DATE"].TryParseToDateTime();
                        DateTime? dtActInstStartDate = item["ACTINST_STARTDATE"].TryParseToDateTime();
                        if (dtBeforeApprovedDate > dtActInstStartDate)
                        {
                            dtReturn.Rows[(nIndex - 1)]["APPROVED_DATE"] = item["ACTINST_STARTDATE"];
                        }
                    }
                    //处理时效
                    try
                    {
                        // Under one hour gives the "within 1 hour" text, under 24 gives whole
                        // hours, otherwise days by integer division, so 47 hours shows as 1 day.
                        if (!string.IsNullOrEmpty(newDR["TIME_EFFICIENCY"].ToString()))
                        {
                            double nTime = newDR["TIME_EFFICIENCY"].TryParseToDouble(0);
                            if (nTime < 1)
                            {
                                strSumTime = "处理时效：1小时内";
                            }
                            else if (nTime < 24)
                            {
                                strSumTime = "处理时效：" + nTime.TryParseToInt(0).ToString() + "时";
                            }
                            else
                            {
                                strSumTime = "处理时效：" + (nTime.TryParseToInt(0) / 24).ToString() + "天";
                            }
                        }
                    }
                    catch { }
                    newDR["SUMTIMES"] = strSumTime;
                    // Code 9999 is reported as 9000, whichever branch produced it.
                    if (newDR["APPROVED_TYPE"].ToString() == "9999")
                    {
                        newDR["APPROVED_TYPE"] = 9000;
                    }
                    // Steps still without a date are stamped with the current time so the field is
                    // never blank.
                    if (string.IsNullOrWhiteSpace(newDR["APPROVED_DATE"].ToString()))
                    {
                        newDR["APPROVED_DATE"] = DateTime.Now;
                    }
                    dtReturn.Rows.Add(newDR);
                    nIndex++;
                }
                // The newest step comes first. The columns were added without a type, so they hold
                // strings and the sort compares text.
                dtReturn.DefaultView.Sort = "ACTINST_ID DESC";
                dtReturn = dtReturn.DefaultView.ToTable();
            }
            return dtReturn;
        }

        public static JObject GetApproved(Transaction transaction, int businessType, bool isRuuing, int businessProinstId, int proinstId)
        {
            JObject jObjectReturn = new JObject();
            DataTable dtReturn = GetApprovedList(transaction, businessType, isRuuing, businessProinstId, proinstId);
            // Conversion only happens when at least one row exists. Otherwise, including an
            // unknown process instance, an empty JObject is returned.
            if (dtReturn.Rows.Count > 0)
            {
                jObjectReturn = FENNOVEX.Common.JsonHelper.DataTableToJObject(dtReturn, 1, 9999, null);
            }
            return jObjectReturn;
        }
        /// <summary>
        /// 判断此环节表单是否包含指定的签署组件
        /// </summary>
        public static bool IsSignCom(Transaction transaction, int nowActdefId)
        {
            // Returns false when no form definition exists for the activity definition.
            bool needApp = false;//是否需要签署
            //获取此环节的表单信息
            ActEntDef entDef = new ActEntDef(transaction);
            entDef.AddSearchParameter("ACTDEF_ID", nowActdefId);
            if (entDef.Search())
            {
                // Counts components linked to the form with component type 2 whose GUID is one of
                // the two fixed values. Any match means signing is required.
                string strSql = $@"WHERE COMPONENT_ID IN (SELECT COMPONENT_ID 
                    FROM WORKFLOW_SUPPORT.T_ACTCOMDEF WHERE ACTENTDEF_ID = {entDef.ActEntDef_ID} AND COMPONENT_TYPE = 2 ) AND 
                        COMPONENT_GUID IN ('521a8427-53df-4113-888f-7879e5c7c32b','aa655095-8ea6-495e-bef4-0edcb39b09ad')";
                if (new SuperMap.RealEstate.WorkFlow.Support.Business.Component(transaction).GetCount(strSql) > 0)
                {
                    needApp = true;
                }
            }
            return needApp;
        }
        /// <summary>
        /// 判断是否要审批
        /// </summary>
        public static bool NeedApproved(Transaction transaction, int nowActdefId, ref string componentName)
        {
            // componentName is left untouched when false is returned.
            bool needApp = false;//是否需要审批
            //获取此环节的表单信息
            ActEntDef entDef = new ActEntDef(transaction);
            entDef.AddSearchParameter("ACTDEF_ID", nowActdefId);
            if (entDef.Search())
            {
                // Looks for components of type 1 or 5 on the form whose URL contains the
                // approval-form path. Only the first returned name is written back to
                // componentName.
                string strSql = $@"SELECT COMPONENT_NAME FROM WORKFLOW_SUPPORT.T_COMPONENT A 
                    WHERE COMPONENT_URL LIKE '%Compents/ApprovalForms/Approved%' AND 
                        EXISTS (SELECT 1 FROM WORKFLOW_SUPPORT.T_ACTCOMDEF B WHERE A.COMPONENT_ID = B.COMPONENT_ID AND 
                            B.COMPONENT_TYPE IN (1,5) AND B.ACTENTDEF_ID = {entDef.ActEntDef_ID})";
                DataTable dtTemp = new SuperMap.RealEstate.WorkFlow.Support.Business.Component(transaction).ExecuteDataTable(strSql);
                if (dtTemp.Rows.Count > 0)
                {
                    needApp = true;
                    componentName = dtTemp.Rows[0]["COMPONENT_NAME"].ToString();
                }
            }
            return needApp;
        }
    }
}
