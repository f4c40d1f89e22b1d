/*
 * Moves revenue-period approval instances through a configured approval route, inside a
 * transaction the caller passes in. ApplyAccountProinst starts or resubmits an instance. It fills
 * the approval record, resolves the first route step and its approvers, archives and replaces the
 * stored period rows, and may record an application entry. ApproveAccountProinst then moves the
 * same approval record forward one step per call: either to the next approvers or, at the route's
 * final state, to marking the period rows settled. Both read route configuration by operation type
 * and state, report failure through a ref string and a false return, and neither commits nor rolls
 * back the transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using MathNet.Numerics.RootFinding;
using System.Collections;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 合同处理类
    /// </summary>
    public partial class FinanceHelper
    {
        /// <summary>
        /// 申请审批账期流程实例
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="businessapprovalModel">业务审批模型</param>
        /// <param name="SelfList">账期信息列表</param>
        /// <param name="nextApproveState">下一环节的环节状态（非必选）</param>
        /// <param name="SourcePlatform">来源平台</param>
        /// <param name="FailureString">自定义错误信息</param>
        /// <returns>返回true/false</returns>
        public static bool ApplyAccountProinst(Transaction transaction, BUSINESSAPPROVALModel businessapprovalModel, List<SelfListModel<REVENUECONFIRMModel>> SelfList, int? nextApproveState, string SourcePlatform, ref string FailureString)
        {
            //数据没有数据直接返回失败
            if (SelfList.Count == 0)
            {
                // An empty list fails without setting FailureString, so callers get false with
                // whatever message they passed in.
                return false;
            }

            //是否第一次申请审批
            bool isFirst = businessapprovalModel.BUSINESSAPPROVAL_ID != null;

            //审批单号=业务种类+产生业务的工作流实例ID
            businessapprovalModel.ACCEPT_CODE = string.Format("{0}-{1}", businessapprovalModel.OPERATION_TYPE, businessapprovalModel.BUSINESSPROCESS_ID);
            //配置开始时间
            if (string.IsNullOrWhiteSpace(businessapprovalModel.BUSINESS_STARTDATE))
                businessapprovalModel.BUSINESS_STARTDATE = DateTime.Now.ToString();

            #region "计算统计商户和品牌"

            //经营种类
            string BUSINESS_TRADE = null;
            //经营品牌
            string BUSINESS_BRAND = null;

            // Shop lookup runs only when the approval has no shop yet. When it is skipped,
            // BUSINESS_TRADE and BUSINESS_BRAND stay null and every saved period row gets null for
            // both.
            if (string.IsNullOrWhiteSpace(businessapprovalModel.SERVERPARTSHOP_ID))
            {
                //当业务审批为部门执行时，才有经营品牌、种类
                if (SelfList.Exists(o => !string.IsNullOrWhiteSpace(o.node.SERVERPARTSHOP_ID)))
                {
                    // Only the first row that has a shop ID is used; shop IDs on later rows are
                    // ignored.
                    REVENUECONFIRMModel node = SelfList.Find(o => !string.IsNullOrWhiteSpace(o.node.SERVERPARTSHOP_ID)).node;
                    businessapprovalModel.SERVERPARTSHOP_ID = node.SERVERPARTSHOP_ID;

                    // The row's SERVERPARTSHOP_ID goes into the IDS filter, so a comma-separated
                    // value can match several shops, which the joins below then merge.
                    var shopLsit = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new SearchModel<SERVERPARTSHOPModel>
                    {
                        SearchParameter = new SERVERPARTSHOPModel()
                        {
                            SERVERPARTSHOP_IDS = node.SERVERPARTSHOP_ID
                        }
                    });
                    // Each of the three values is a distinct, comma-joined list, for example two
                    // shops both trading "food" give BUSINESS_TRADE "food". Blank short names and
                    // trades are skipped, but for brand only nulls are skipped.
                    if (shopLsit.Count > 0)
                    {
                        //门店简称
                        businessapprovalModel.SERVERPARTSHOP_NAME = string.Join(",", shopLsit.Where(o => !string.IsNullOrWhiteSpace(o.SHOPSHORTNAME)).Select(o => o.SHOPSHORTNAME).Distinct().ToList());
                        //经营种类
                        BUSINESS_TRADE = string.Join(",", shopLsit.Where(o => !string.IsNullOrWhiteSpace(o.BUSINESS_TRADE)).Select(o => o.BUSINESS_TRADE).Distinct().ToList());
                        //经营品牌
                        BUSINESS_BRAND = string.Join(",", shopLsit.Where(o => o.BUSINESS_BRAND != null).Select(o => o.BUSINESS_BRAND).Distinct().ToList());
                    }
                }
            }

            #endregion

            //查找审批路径表中，路径状态配置为【审批中】的路径，找到则取BUSINESSAPPROVAL_STATE为第一审批节点
            var APPROVALROUTEList = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, new SearchModel<APPROVALROUTEModel>
            {
                SearchParameter = new APPROVALROUTEModel()
                {
                    OPERATION_TYPE = businessapprovalModel.OPERATION_TYPE,
                    APPROVALROUTE_STATE = (int)Enums.E_APPROVED_ROUTE_STATE.STATE_1000,
                    APPROVALROUTE_VALID = 1
                }
            });

            // The first route row configured for this operation type at STATE_1000 is treated as
            // the starting step. With none, the method fails before anything is written.
            if (APPROVALROUTEList.Count > 0)
            {
                // An explicit nextApproveState overrides the route's NEXT_STATE. Clearing the
                // reject fields lets a previously rejected approval be resubmitted cleanly.
                businessapprovalModel.BUSINESSAPPROVAL_STATE = nextApproveState == null ? APPROVALROUTEList[0].NEXT_STATE : nextApproveState;
                businessapprovalModel.REJECTSTAFF_NAME = "";
                businessapprovalModel.REJECT_INFO = "";
                businessapprovalModel.REJECT_TYPE = null;

                bool result;
                // Approvers are looked up from the route only when the model has none yet.
                // Otherwise the approver IDs the model already holds are kept and saved as they
                // are.
                if (string.IsNullOrWhiteSpace(businessapprovalModel.APPOVED_IDS))
                {
                    //根据服务区、门店找下一节点审批配置
                    var approvalrouteModel = APPROVALROUTEHelper.GetAPPROVALROUTEDetail(transaction, null, businessapprovalModel.OPERATION_TYPE, (int)Enums.E_APPROVED_ROUTE_STATE.STATE_1000, 1, true
                        , businessapprovalModel.SERVERPART_IDS, businessapprovalModel.SERVERPARTSHOP_ID);
                    // Route detail is matched by service area and shop, so a shop-specific route
                    // can supply its own approver list.
                    if (approvalrouteModel != null && approvalrouteModel.APPROVALROUTE_ID != null)
                    {
                        businessapprovalModel.APPOVED_IDS = "";
                        businessapprovalModel.APPOVED_NAME = "";
                        // Builds parallel comma lists in user order, for example users 5 "A" and 9
                        // "B" give APPOVED_IDS "5,9" and APPOVED_NAME "A,B". An empty UserList
                        // leaves both as empty strings.
                        foreach (var user in approvalrouteModel.UserList)
                        {
                            businessapprovalModel.APPOVED_IDS += (businessapprovalModel.APPOVED_IDS == "" ? "" : ",") + user.USER_ID;
                            businessapprovalModel.APPOVED_NAME += (businessapprovalModel.APPOVED_NAME == "" ? "" : ",") + user.USER_NAME;
                        }
                        //同步业务审批
                        result = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessapprovalModel);
                    }
                    else
                    {
                        FailureString = "下一环节信息不存在，请配置后再审批！";
                        //产生的流程不能取到路线，回滚
                        return false;
                    }
                }
                else
                {
                    //同步业务审批
                    result = BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, businessapprovalModel);
                }

                // The history copy and delete below use BUSINESSAPPROVAL_ID, so the approval
                // record must be saved first. After an early false return, writes already made
                // stay in the transaction.
                if (!result) { return false; }

                //插入历史表
                string sql0 = string.Format("INSERT INTO CONTRACT_HISTORY.T_REVENUECONFIRM SELECT * FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = {0} AND BUSINESSAPPROVAL_ID = {1}"
                    , businessapprovalModel.BUSINESSPROCESS_ID
                    , businessapprovalModel.BUSINESSAPPROVAL_ID);
                // Archives the current period rows for this process and approval into the history
                // schema before they are deleted, so the rows being replaced stay on record.
                new SuperMap.RealEstate.Contract.Storage.Business.REVENUECONFIRM(transaction).ExecuteNonQuery(sql0);

                //根据审批单ID和工作流实例ID删除账期
                string sql = string.Format("DELETE FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = {0} AND BUSINESSAPPROVAL_ID = {1}"
                    , businessapprovalModel.BUSINESSPROCESS_ID
                    , businessapprovalModel.BUSINESSAPPROVAL_ID);
                // Clears the stored rows so the loop below can write the submitted set fresh; rows
                // not in SelfList are not kept.
                new SuperMap.RealEstate.Contract.Storage.Business.REVENUECONFIRM(transaction).ExecuteNonQuery(sql);

                foreach (var node in SelfList)
                {
                    node.node.BUSINESSAPPROVAL_ID = businessapprovalModel.BUSINESSAPPROVAL_ID;
                    node.node.BUSINESSPROJECT_ID = businessapprovalModel.BUSINESSPROCESS_ID;
                    // Counts days inclusively: start 2024-01-01 and end 2024-01-31 give 30 + 1 =
                    // 31. If either date fails to parse, the difference is null and so is
                    // BUSINESS_DAYS.
                    node.node.BUSINESS_DAYS = (node.node.BUSINESS_ENDDATE.TryParseToDateTime() - node.node.BUSINESS_STARTDATE.TryParseToDateTime())?.Days + 1;
                    //状态（未结算）
                    node.node.REVENUE_VALID = 0;

                    // Trade and brand come from the shop lookup above and apply equally to every
                    // parent and child row.
                    node.node.BUSINESS_TRADE = BUSINESS_TRADE;
                    node.node.BUSINESS_BRAND = BUSINESS_BRAND;
                    result = REVENUECONFIRMHelper.SynchroREVENUECONFIRM(transaction, node.node);
                    if (!result) { return false; }
                    // Child rows are saved in start-date order. Each child inherits the parent's
                    // approval ID, period and period index, but the loop does not set its project
                    // ID.
                    foreach (var ext in node.children.OrderBy(o=>o.BUSINESS_STARTDATE))
                    {
                        ext.BUSINESSAPPROVAL_ID = businessapprovalModel.BUSINESSAPPROVAL_ID;
                        ext.BUSINESS_PERIOD = node.node.BUSINESS_PERIOD;
                        ext.PERIOD_INDEX = node.node.PERIOD_INDEX;

                        ext.BUSINESS_TRADE = BUSINESS_TRADE;
                        ext.BUSINESS_BRAND = BUSINESS_BRAND;
                        // Child dates use DateTime.Parse, which throws on an unparseable value,
                        // unlike the parent's TryParse path. An end date of 2024-03-15 gives month
                        // "202403".
                        ext.BUSINESS_MONTH = DateTime.Parse(ext.BUSINESS_ENDDATE).ToString("yyyyMM");
                        //经营天数
                        ext.BUSINESS_DAYS = (DateTime.Parse(ext.BUSINESS_ENDDATE) - DateTime.Parse(ext.BUSINESS_STARTDATE)).Days + 1;
                        //状态（未结算）
                        ext.REVENUE_VALID = 0;

                        result = REVENUECONFIRMHelper.SynchroREVENUECONFIRM(transaction, ext);
                        if (!result) { return false; }
                    }
                }

                // The application entry is recorded at STATE_1000 under the starting route's name.
                // MOBILE_APPROVE is 1 only when SourcePlatform is exactly "minProgram".
                if (isFirst)
                {
                    //插入审批介入表
                    var applyapproveModel = new APPLYAPPROVEModel
                    {
                        TABLE_ID = businessapprovalModel.BUSINESSAPPROVAL_ID,
                        TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                        APPLYAPPROVE_TYPE = (int)Enums.E_APPROVED_ROUTE_STATE.STATE_1000,
                        APPLYAPPROVE_NAME = APPROVALROUTEList[0].APPROVALROUTE_NAME,
                        APPLYAPPROVE_INFO = businessapprovalModel.BUSINESSAPPROVAL_DESC,
                        APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                        STAFF_ID = businessapprovalModel.STAFF_ID,
                        STAFF_NAME = businessapprovalModel.STAFF_NAME,
                        MOBILE_APPROVE = (short)(SourcePlatform == "minProgram" ? 1 : 0)
                    };
                    if (!APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyapproveModel)) { return false; }
                }

                // The .Value calls require BUSINESSAPPROVAL_ID, OPERATION_TYPE,
                // BUSINESSAPPROVAL_STATE and STAFF_ID to be set, or an InvalidOperationException
                // is thrown. The submitter is passed as both the owner and the actor.
                PushMessage(businessapprovalModel.BUSINESSAPPROVAL_ID.Value, businessapprovalModel.BUSINESSPROCESS_NAME, 1, businessapprovalModel.OPERATION_TYPE.Value, false, businessapprovalModel.BUSINESSAPPROVAL_STATE.Value, businessapprovalModel.STAFF_ID.Value, businessapprovalModel.STAFF_NAME, businessapprovalModel.APPOVED_IDS, businessapprovalModel.STAFF_ID.Value, businessapprovalModel.STAFF_NAME, businessapprovalModel.ACCEPT_CODE);
            }
            else
            {
                FailureString = "业务环节信息不存在，请配置后再审批！";
                //产生的流程不能取到路线，回滚
                return false;
            }

            //completed
            return true;
        }

        /// <summary>
        /// 审批账期流程实例
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="errorMsg">自定义错误信息</param>
        /// <param name="businessApprovalID">业务审批ID</param>
        /// <param name="curProinstState">当前环节的环节状态</param>
        /// <param name="approveedStaffId">当前审批人的工作人员ID</param>
        /// <param name="approveedStaffName">当前审批人的工作人员姓名</param>
        /// <param name="approveedInfo">当前审批人的审批意见。如果是退回，此字段为退回意见；</param>
        /// <param name="nextApproveStaffId">转交下一审批人的工作人员ID。如果退回，此参数可以为空</param>
        /// <param name="nextApproveState">传递下一环节的环节状态。如果退回，此参数可以为空</param>
        /// <param name="SourcePlatform">来源平台</param>
        /// <returns>返回true/false</returns>
        public static bool ApproveAccountProinst(Transaction transaction, ref string errorMsg
            , int businessApprovalID, int curProinstState, int? approveedStaffId, string approveedStaffName, string approveedInfo, int? nextApproveStaffId, int? nextApproveState, string SourcePlatform)
        {
            // Reloads the stored approval, so the route check and update work on the saved state,
            // not on caller data.
            var model = BUSINESSAPPROVALHelper.GetBUSINESSAPPROVALDetail(transaction, businessApprovalID);


            string sql = "";

            if (model != null && model.BUSINESSAPPROVAL_ID != null)
            {

                #region 审批检查
                // Rejects stale screens. If the stored state is 2000 and the caller says 1000,
                // another step has already passed. An equal or lower stored state is allowed
                // through.
                if (model.BUSINESSAPPROVAL_STATE > curProinstState)
                {
                    errorMsg = "流程环节已发生变化，请重新打开流程！";
                    return false;
                }

                #endregion

                // The approval record is written under the current state, so history shows which
                // step each decision was made at.
                APPLYAPPROVEModel applyapproveModel = new APPLYAPPROVEModel
                {
                    TABLE_ID = model.BUSINESSAPPROVAL_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_BUSINESSAPPROVAL",
                    APPLYAPPROVE_TYPE = curProinstState,
                    APPLYAPPROVE_INFO = approveedInfo,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = approveedStaffId,
                    STAFF_NAME = approveedStaffName,
                    MOBILE_APPROVE = (short)(SourcePlatform == "minProgram" ? 1 : 0)
                };

                //查询当前环节信息
                var approvalrouteModels = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, new SearchModel<APPROVALROUTEModel>
                {
                    SearchParameter = new APPROVALROUTEModel()
                    {
                        OPERATION_TYPE = model.OPERATION_TYPE,
                        APPROVALROUTE_STATE = curProinstState,
                        APPROVALROUTE_VALID = 1
                    }
                });
                // Route lookup is by the caller's current state, and its first row supplies both
                // the step name and the default next state.
                if (approvalrouteModels.Count > 0)
                {
                    applyapproveModel.APPLYAPPROVE_NAME = approvalrouteModels[0].APPROVALROUTE_NAME;
                    // nextApproveState can override where the approval goes, but the end check
                    // below still reads the route's own NEXT_STATE.
                    model.BUSINESSAPPROVAL_STATE = nextApproveState == null ? approvalrouteModels[0].NEXT_STATE : nextApproveState;
                    model.REJECTSTAFF_NAME = "";
                    model.REJECT_INFO = "";
                    model.REJECT_TYPE = null;

                    // Reaching STATE_9000 finishes the instance. The end date is stamped and the
                    // approver lists are emptied, so no one is left pending.
                    if (approvalrouteModels[0].NEXT_STATE == (int)Enums.E_APPROVED_ROUTE_STATE.STATE_9000)
                    {
                        //实例结束时间
                        model.BUSINESS_ENDDATE = DateTime.Now.ToString();
                        model.APPOVED_IDS = "";
                        model.APPOVED_NAME = "";

                        // The approval and its record are saved before the period rows change;
                        // their results are not checked here.
                        BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, model);
                        APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyapproveModel);

                        //更新账期
                        var tempList = REVENUECONFIRMHelper.GetREVENUECONFIRMList(transaction, new SearchModel<REVENUECONFIRMModel>
                        {
                            SearchParameter = new REVENUECONFIRMModel
                            {
                                BUSINESSPROJECT_ID = model.BUSINESSPROCESS_ID,
                                BUSINESSAPPROVAL_ID = model.BUSINESSAPPROVAL_ID,
                            },
                            PageIndex = 1,
                            PageSize = 9999
                        });
                        // With no stored period rows, the instance still finishes, but no rows are
                        // marked and no settlement state is touched.
                        if (tempList.Count > 0)
                        {
                            // Marks every period row of this approval as settled (1), the
                            // counterpart of the 0 written when the instance was applied.
                            sql = string.Format("UPDATE CONTRACT_STORAGE.T_REVENUECONFIRM SET REVENUE_VALID = 1 WHERE BUSINESSPROJECT_ID = {0} AND BUSINESSAPPROVAL_ID = {1}"
                                , model.BUSINESSPROCESS_ID
                                , model.BUSINESSAPPROVAL_ID);
                            new SuperMap.RealEstate.Contract.Storage.Business.REVENUECONFIRM(transaction).ExecuteNonQuery(sql);

                            // Collects distinct royalty IDs from the loaded rows, for example rows
                            // with 11, 11, 12 give "11,12", and passes them with state 1. A false
                            // result fails the approval with an error message.
                            string SHOPROYALTY_IDS = string.Join(",", tempList.Select(o => o.SHOPROYALTY_ID).Distinct());
                            if (!BUSINESSPROJECTSPLITHelper.UpdateSettlementState(transaction, model.BUSINESSPROCESS_ID.Value, SHOPROYALTY_IDS, 1))
                            {
                                errorMsg = "更新失败，未生成经营项目应收拆分数据！";
                                return false;
                            }
                        }
                    }
                    else
                    {
                        //查询下一审批
                        var approvalroutes = APPROVALROUTEHelper.GetAPPROVALROUTEList(transaction, new SearchModel<APPROVALROUTEModel>
                        {
                            SearchParameter = new APPROVALROUTEModel()
                            {
                                OPERATION_TYPE = model.OPERATION_TYPE,
                                APPROVALROUTE_STATE = model.BUSINESSAPPROVAL_STATE,
                                APPROVALROUTE_VALID = 1
                            }
                        });

                        if (approvalroutes.Count > 0)
                        {
                            // A named next approver replaces the route's approver list with that
                            // single user.
                            if (nextApproveStaffId != null)
                            {
                                var user = USERHelper.GetUSERDetail(transaction, nextApproveStaffId.Value);

                                model.APPOVED_IDS = user.USER_ID.ToString();
                                model.APPOVED_NAME = user.USER_NAME;
                            }
                            else
                            {
                                // Keeps only entries that parse as integers after trimming, so "
                                // 5, x,7" becomes "5,7". A null route staff field is treated as an
                                // empty string.
                                string staffIds = string.Join(",", (approvalroutes[0].APPROVALSTAFF_ID ?? "").Split(',')
                                    .Select(o => o.Trim()).Where(o => int.TryParse(o, out int staffId)));
                                // Approvers are read in the order the query returns them, which
                                // need not match the order configured on the route.
                                IList lst = new SuperMap.RealEstate.FrameWork.Platform.Business.USER(transaction).FillCollection("WHERE USER_ID IN (" + staffIds + ")");
                                model.APPOVED_IDS = "";
                                model.APPOVED_NAME = "";
                                foreach (SuperMap.RealEstate.FrameWork.Platform.Business.USER user in lst)
                                {
                                    model.APPOVED_IDS += (model.APPOVED_IDS == "" ? "" : ",") + user.USER_ID;
                                    model.APPOVED_NAME += (model.APPOVED_NAME == "" ? "" : ",") + user.USER_NAME;
                                }
                            }
                            BUSINESSAPPROVALHelper.SynchroBUSINESSAPPROVAL(transaction, model);
                            APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyapproveModel);
                        }
                        else
                        {
                            errorMsg = "下一环节信息不存在，请配置后再审批！";
                            return false;
                        }
                    }

                    // Unlike the apply path, this call passes true, and it passes the approving
                    // staff as the actor while the approval's own staff stays the owner.
                    PushMessage(businessApprovalID, model.BUSINESSPROCESS_NAME, 1, model.OPERATION_TYPE.Value, true, model.BUSINESSAPPROVAL_STATE.Value, model.STAFF_ID.Value, model.STAFF_NAME, model.APPOVED_IDS, approveedStaffId, approveedStaffName, model.ACCEPT_CODE);
                }
                else
                {
                    errorMsg = "业务环节信息不存在，请配置后再审批！";
                    return false;
                }

            }
            else
            {
                errorMsg = "流程信息不存在，请刷新后再操作！";
                return false;
            }

            // Reached only after the approval record has been saved and PushMessage has been
            // called for either branch.
            return true;
        }
    }
}
