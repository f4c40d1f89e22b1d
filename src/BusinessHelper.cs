/*
 * Static business helpers that answer client requests with JSON text. HasUserId looks up the
 * platform account linked to a membership id and province, fills the ref outputs on success, and
 * reports the outcome as ResultCode/ResultDesc JSON. BindingNextActDef walks the route table
 * recursively and appends a row for each reachable next activity of type 1010, 2010 or 5010.
 * GetFlowTransferUser and GetNextStepUser read request parameters through Pub.Request, pass them
 * to GetTransferUser, and serialize the returned table. All database work runs on the caller's
 * transaction.
 */
using GARNETO.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Data;



namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        /// <summary>
        /// 检验综管平台账户是否注册
        /// </summary>
        /// <param name="membershipId"></param>
        /// <returns></returns>
        public static string HasUserId(SuperMap.RealEstate.ServiceModel.Transaction transaction, string membershipId, ref string _userId, ref string _userName, ref string _userPassport,string provinceCode)
        {
            string str = "";
            JObject jsonobj = new JObject();
            // The lookup runs only when _userId arrives empty; if it is already set, the method
            // returns code 201 without querying.
            if (string.IsNullOrEmpty(_userId))
            {
                if (string.IsNullOrEmpty(provinceCode))
                {
                     // An empty provinceCode argument falls back to the PROVINCE_CODE app setting.
                     provinceCode = System.Configuration.ConfigurationManager.AppSettings["PROVINCE_CODE"];
                }
                // The whitespace check also rejects a configured value that is only blanks.
                if (string.IsNullOrWhiteSpace(provinceCode))
                {
                    jsonobj["ResultCode"] = "201";
                    jsonobj["ResultDesc"] = "查询不到省份信息！";
                    str = jsonobj.ToString();
                }
                else
                {
                    SuperMap.RealEstate.FrameWork.Permission.Business.RTPASSPORTINFO passInfo = new SuperMap.RealEstate.FrameWork.Permission.Business.RTPASSPORTINFO(transaction);
                    passInfo.AddSearchParameter("MEMBERSHIP_ID", membershipId);
                    passInfo.AddSearchParameter("PROVINCE_CODE", provinceCode);
                    // Search fails when no record matches both the membership id and the province;
                    // the ref outputs are then left unchanged.
                    if (!passInfo.Search())
                    {
                        jsonobj["ResultCode"] = "201";
                        jsonobj["ResultDesc"] = "没有关联综管平台账号！";
                        str = jsonobj.ToString();
                    }
                    else
                    {
                        // The ref outputs are filled only on a successful match, and only then is
                        // code 100 returned.
                        _userId = passInfo.USER_ID.Value.ToString();
                        _userPassport = passInfo.USER_PASSPORT;
                        _userName = passInfo.USER_NAME;
                        jsonobj["ResultCode"] = "100";
                        jsonobj["ResultDesc"] = "查询成功！";
                        str = jsonobj.ToString();
                    }
                }
            }
            else
            {
                jsonobj["ResultCode"] = "201";
                jsonobj["ResultDesc"] = "综管平台账户信息不可为空！";
                str = jsonobj.ToString();
            }
            return str;
        }

        /// <summary>
        /// 递归获取下一环节名称
        /// </summary>
        /// <param name="_DataTable"></param>
        /// <param name="_ProDef_ID"></param>
        /// <param name="_ActDef_ID"></param>
        public static void BindingNextActDef(SuperMap.RealEstate.ServiceModel.Transaction transaction, DataTable _DataTable, string _ProDef_ID, string _ActDef_ID)
        {
            long proDefId, actDefId;
            // Both ids must parse as long, so only numeric values reach the SQL filter; otherwise
            // no rows are added.
            if (!long.TryParse(_ProDef_ID, out proDefId) || !long.TryParse(_ActDef_ID, out actDefId))
            {
                return;
            }
            // The subquery takes the NEXTACTDEF_ID targets routed from the current activity within
            // the same process. Ordering by type and then id sets the row order at each level.
            foreach (SuperMap.RealEstate.WorkFlow.Support.Business.ActDef item in new SuperMap.RealEstate.WorkFlow.Support.Business.ActDef(transaction).FillCollection("WHERE PRODEF_ID = " + proDefId + " AND ACTDEF_ID IN (SELECT NEXTACTDEF_ID FROM T_ROUTE WHERE ACTDEF_ID = " + actDefId + " AND PRODEF_ID = " + proDefId + ") ORDER BY ACTDEF_TYPE,ACTDEF_ID"))
            {
                // Only these three types become rows. Any other type is skipped, and its own
                // successors are searched instead. For example, with A→B→C, where B has another
                // type and C is 2010, a call for A adds C but not B.
                if (item.ActDef_Type.ToInt32() == 1010 || item.ActDef_Type.ToInt32() == 2010 || item.ActDef_Type.ToInt32() == 5010)
                {
                    // The table must already have the columns ActDef_Name, ActDef_ID, ProDef_ID,
                    // ActDef_Type and IsSign, or the assignments throw.
                    DataRow dr = _DataTable.NewRow();
                    dr["ActDef_Name"] = item.ActDef_Name;
                    dr["ActDef_ID"] = item.ActDef_ID.ToString();
                    dr["ProDef_ID"] = item.ProDef_ID.ToString();
                    dr["ActDef_Type"] = item.ActDef_Type.ToInt32().ToString();
                    dr["IsSign"] = IsSignCom(transaction, item.ActDef_ID.Value);
                    _DataTable.Rows.Add(dr);
                }
                else
                {
                    BindingNextActDef(transaction, _DataTable, _ProDef_ID, item.ActDef_ID.ToString());
                }
            }
        }

        /// <summary>
        /// 办件流转，获取下一流程环节所有与当前环节关联角色的人员信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static string GetFlowTransferUser(SuperMap.RealEstate.ServiceModel.Transaction transaction)
        {
            string str = "";
            try
            {
                DataSet ds = new DataSet();
                string UserId = Pub.Request("UserId");
                try
                {
                    // If decryption throws, the raw request value is used as the user id.
                    UserId = UserId.ToDecrypt();
                }
                catch { }
                //"下一步环节" ActDef_IDs
                string NextActDef_ID = Pub.Request("NextACTDEF_IDS");
                //流转类型：0自选用户，1流程
                string TransferType = Pub.Request("TransferType");
                //"办件实例HIGHWAYPROINST_ID"
                string HIGHWAYPROINST_ID = Pub.Request("HIGHWAYPROINST_ID");

                // Here TransferType fills the argument that GetNextStepUser fills with IsTransfer.
                DataTable nextstep = GetTransferUser(transaction, NextActDef_ID, TransferType, UserId, HIGHWAYPROINST_ID, null, null);
                nextstep.TableName = "TransferUserList";
                // A copy is added, so nextstep itself is not attached to ds.
                ds.Tables.Add(nextstep.Copy());
                str = JsonHelper.DataSetToJson(ds);
            }
            catch (System.Exception ex)
            {
                // On failure the caller gets the bare exception message, not JSON.
                str = ex.Message;
            }
            return str;
        }

        /// <summary>
        /// 办事指南获取下一步环节和相关人，所有客户端通用
        /// </summary>
        /// <returns></returns>
        public static string GetNextStepUser(SuperMap.RealEstate.ServiceModel.Transaction transaction)
        {
            string result = "";
            JObject backJson = new JObject();
            try
            {
                // A missing or non-numeric businessType becomes 0, which matches neither case
                // below.
                var businessType = Pub.Request("businessType").TryParseToInt(0);
                //人员Id
                string UserId = Pub.Request("USER_ID");
                //流程预设下一步系列环节ID
                string NextStepId = Pub.Request("NextStepId");
                //是否允许流转到指定环节
                string IsTransfer = Pub.Request("IsTransfer");
                //办件实例Id
                string PROINST_ID = Pub.Request("PROINST_ID");

                string ExtendType = "";

                // The request parameters before the ALL_HTTP server variables are kept only for
                // the error log.
                result = System.Web.HttpContext.Current.Request.Params.ToString().Split("ALL_HTTP")[0].Trim('&');

                switch (businessType)
                {
                    // Type 3000 drops the instance id. Type 7000 sends the PROINST_ID value to
                    // GetTransferUser as ExtendType instead.
                    case 3000:
                        PROINST_ID = "";
                        break;
                    case 7000:
                        PROINST_ID = "";
                        ExtendType = Pub.Request("PROINST_ID");
                        break;
                }

                //获取下一步环节流转用户
                DataTable nextstep = GetTransferUser(transaction, NextStepId, IsTransfer, UserId, PROINST_ID, null, ExtendType);
                // The table is converted as page 1 with a page size of 9999.
                backJson["Data"] = FENNOVEX.Common.JsonHelper.DataTableToJObject(nextstep, 1, 9999, null);
                backJson["ResultCode"] = "100";
                backJson["ResultDesc"] = "查询成功";
            }
            catch (Exception e)
            {
                e = e ?? e.InnerException;
                // The yyyyMMdd prefix gives one log name per day for this method.
                LogUtil.WriteLog(e, result, DateTime.Now.ToString("yyyyMMdd") + "_GetNextStepUser");
                backJson["ResultCode"] = "999";
                backJson["ResultDesc"] = "查询失败!" + e.Message;
            }
            return backJson.ToString();
        }

    }
}
