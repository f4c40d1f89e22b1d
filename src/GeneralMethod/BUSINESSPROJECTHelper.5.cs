/*
 * Builds a nested tree of business-project settlement records: region nodes at the top,
 * service-point nodes beneath them and one leaf per business project. GetProjectAccountTree
 * fetches the filtered flat rows once, splits them by region and passes each group to
 * BindServerpartAccount, which appends service-point and project nodes to whatever node it is
 * given. Counts flow bottom-up. Each leaf counts its rows, each service-point node sums its
 * leaves, and the caller sums a region node only after BindServerpartAccount has filled that
 * node's children. Rows without a region are bound under a temporary node, and its service-point
 * children are lifted to the top level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 经营项目助手类
    /// </summary>
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// 获取经营项目账务树
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="ServerpartId">服务点ID</param>
        /// <param name="ServerpartShopId">服务点店铺ID</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="SettlementMode">结算方式</param>
        /// <param name="SettlementState">结算状态</param>
        /// <param name="SearchKeyName">搜索关键字类型</param>
        /// <param name="SearchKeyValue">搜索关键字值</param>
        /// <param name="UserId">登录用户ID ( 设置按审批人条件过滤时需要传参 )</param>
        /// <param name="UserPattern">登录用户角色模式 ( 设置按审批人条件过滤时需要传参, 此参数为角色扮演的ID )</param>
        /// <returns></returns>
        public static List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>> GetProjectAccountTree(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ServerpartId, string ServerpartShopId, string StartDate, string EndDate, string SettlementMode, string SettlementState, string SearchKeyName, string SearchKeyValue, int? UserId, int? UserPattern)
        {
            int ICount = 0;
            // All tree building works on this one flat list, so every filter (service point, shop,
            // dates, settlement mode and state, keyword, approver user and role) is applied here
            // and nowhere below.
            List<AlsaRen.Common.Model.ProjectAccountModel> ProjectAccountList = GetProjectAccountList(transaction, ref ICount, ServerpartId, ServerpartShopId, StartDate, EndDate, SettlementMode, null, SettlementState, null, null, "", SearchKeyName, SearchKeyValue, UserId, UserPattern, false);
            // With no rows the method returns an empty list rather than null, so callers can
            // iterate the result directly.
            if (ProjectAccountList.Count > 0)
            {
                List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>> subjectNodeList = new List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>>();
                // Distinct on an anonymous type compares every property by value, so a region
                // becomes one node per distinct ID-and-name pair. Rows whose region ID is null,
                // empty or whitespace are kept out here and handled by the branch below.
                var RegionAccountList = ProjectAccountList.Where(o => !string.IsNullOrWhiteSpace(o.SPREGIONTYPE_ID)).Select(o => new { SPREGIONTYPE_ID = o.SPREGIONTYPE_ID, SPREGIONTYPE_NAME = o.SPREGIONTYPE_NAME }).Distinct();
                foreach (var RegionAccount in RegionAccountList)
                {
                    AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel> nestingModel = new AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel> { node = new AlsaRen.Common.Model.ProjectAccountModel { SPREGIONTYPE_ID = RegionAccount.SPREGIONTYPE_ID, SPREGIONTYPE_NAME = RegionAccount.SPREGIONTYPE_NAME }, children = new List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>>() };
                    // Only the rows of this region are passed in, so the service-point and project
                    // nodes beneath it never mix regions.
                    BindServerpartAccount(ProjectAccountList.FindAll(o => o.SPREGIONTYPE_ID == RegionAccount.SPREGIONTYPE_ID), nestingModel);
                    // These sums must come after BindServerpartAccount, because the children list
                    // is empty until that call fills it; summing earlier would give zero.
                    nestingModel.node.PERIOD_COUNT = nestingModel.children.Sum(o => o.node.PERIOD_COUNT);
                    nestingModel.node.MONTH_COUNT = nestingModel.children.Sum(o => o.node.MONTH_COUNT);
                    nestingModel.node.PERIOD_PROCESSCOUNT = nestingModel.children.Sum(o => o.node.PERIOD_PROCESSCOUNT);
                    nestingModel.node.MONTH_PROCESSCOUNT = nestingModel.children.Sum(o => o.node.MONTH_PROCESSCOUNT);
                    nestingModel.node.PERIOD_ENDCOUNT = nestingModel.children.Sum(o => o.node.PERIOD_ENDCOUNT);
                    nestingModel.node.MONTH_ENDCOUNT = nestingModel.children.Sum(o => o.node.MONTH_ENDCOUNT);
                    subjectNodeList.Add(nestingModel);
                }
                // The region-less rows have no region node of their own. The temporary node's
                // region fields stay null, and those nulls are copied into the service-point and
                // project nodes built from it.
                if (ProjectAccountList.Exists(o => string.IsNullOrWhiteSpace(o.SPREGIONTYPE_ID)))
                {
                    AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel> nestingModel = new AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>() { node = new AlsaRen.Common.Model.ProjectAccountModel() { }, children = new List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>>() };
                    BindServerpartAccount(ProjectAccountList.FindAll(o => string.IsNullOrWhiteSpace(o.SPREGIONTYPE_ID)), nestingModel);
                    // Only the temporary node's children are kept, so region-less service points
                    // appear as top-level siblings after all region nodes. The temporary node
                    // itself, and any totals on it, are discarded.
                    subjectNodeList = subjectNodeList.Concat(nestingModel.children).ToList();
                }
                return subjectNodeList;
            }
            else
            {
                return new List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>>();
            }

        }

        /// <summary>
        /// 绑定服务点账务树
        /// </summary>
        /// <param name="ProjectAccountList">经营项目结算账务列表</param>
        /// <param name="nestingModel">嵌套对象</param>
        public static void BindServerpartAccount(List<AlsaRen.Common.Model.ProjectAccountModel> ProjectAccountList, AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel> nestingModel)
        {
            // Service-point nodes are keyed on the ID-and-name pair by value, in the order the
            // pairs first appear in the list.
            var ServerpartAccountList = ProjectAccountList.Select(o => new { SERVERPART_ID = o.SERVERPART_ID, SERVERPART_NAME = o.SERVERPART_NAME }).Distinct();
            foreach (var serverpartAccount in ServerpartAccountList)
            {
                AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel> projectNestingModel = new AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>() { node = new AlsaRen.Common.Model.ProjectAccountModel() { SPREGIONTYPE_ID = nestingModel.node.SPREGIONTYPE_ID, SPREGIONTYPE_NAME = nestingModel.node.SPREGIONTYPE_NAME, SERVERPART_ID = serverpartAccount.SERVERPART_ID, SERVERPART_NAME = serverpartAccount.SERVERPART_NAME }, children = new List<AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>>() };
                // A project leaf is created for each distinct combination of project, shop and
                // merchant values among this service point's rows.
                var BUSINESSPROJECTList = ProjectAccountList.Where(o => o.SERVERPART_ID == serverpartAccount.SERVERPART_ID).Select(o => new { BUSINESSPROJECT_ID = o.BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME = o.BUSINESSPROJECT_NAME, SERVERPARTSHOP_ID = o.SERVERPARTSHOP_ID, SERVERPARTSHOP_NAME = o.SERVERPARTSHOP_NAME, MERCHANTS_ID = o.MERCHANTS_ID, MERCHANTS_NAME = o.MERCHANTS_NAME }).Distinct();
                foreach (var projectAccount in BUSINESSPROJECTList)
                {
                    // Find never returns null here, because the project ID was taken from this
                    // same list. It returns the first row with that project ID, and the business
                    // type, switch and closing fields are copied from that row alone.
                    AlsaRen.Common.Model.ProjectAccountModel account = ProjectAccountList.Find(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID);
                    // Dates are aggregated over all rows of the project: the earliest STARTDATE,
                    // and the latest ENDDATE, PROJECT_STARTDATE and PROJECT_ENDDATE. All six count
                    // fields receive the same number, the count of rows in the list that carry
                    // this project ID. The summary list is created empty here so the loop below
                    // can add to it.
                    AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel> childNestingModel = new AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.ProjectAccountModel>() { node = new AlsaRen.Common.Model.ProjectAccountModel() { SPREGIONTYPE_ID = nestingModel.node.SPREGIONTYPE_ID, SPREGIONTYPE_NAME = nestingModel.node.SPREGIONTYPE_NAME, SERVERPART_ID = projectNestingModel.node.SERVERPART_ID, SERVERPART_NAME = projectNestingModel.node.SERVERPART_NAME, SERVERPARTSHOP_ID = projectAccount.SERVERPARTSHOP_ID, SERVERPARTSHOP_NAME = projectAccount.SERVERPARTSHOP_NAME, MERCHANTS_ID = projectAccount.MERCHANTS_ID, MERCHANTS_NAME = projectAccount.MERCHANTS_NAME, BUSINESSPROJECT_ID = projectAccount.BUSINESSPROJECT_ID, BUSINESSPROJECT_NAME = projectAccount.BUSINESSPROJECT_NAME, BUSINESS_TYPE = account.BUSINESS_TYPE, SWITCH_DATE = account.SWITCH_DATE, SWITCH_MODES = account.SWITCH_MODES, SETTLEMENT_MODES = account.SETTLEMENT_MODES, CLOSED_DATE = account.CLOSED_DATE, STARTDATE = ProjectAccountList.Where(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID).Min(o => o.STARTDATE), ENDDATE = ProjectAccountList.Where(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID).Max(o => o.ENDDATE), PROJECT_STARTDATE = ProjectAccountList.Where(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID).Max(o => o.PROJECT_STARTDATE), PROJECT_ENDDATE = ProjectAccountList.Where(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID).Max(o => o.PROJECT_ENDDATE), PERIOD_COUNT = ProjectAccountList.Count(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID), MONTH_COUNT = ProjectAccountList.Count(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID), PERIOD_PROCESSCOUNT = ProjectAccountList.Count(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID), MONTH_PROCESSCOUNT = ProjectAccountList.Count(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID), PERIOD_ENDCOUNT = ProjectAccountList.Count(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID), MONTH_ENDCOUNT = ProjectAccountList.Count(o => o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID), approveSummaryList = new List<AlsaRen.Common.Model.LabelValueModel>() } };

                    //拼接审批摘要
                    var approveSummaryList = (from o in ProjectAccountList.AsEnumerable()
                                              where o.BUSINESSPROJECT_ID == projectAccount.BUSINESSPROJECT_ID
                                              group o by new { APPOVED_IDS = o.APPOVED_IDS, APPOVED_NAME = o.APPOVED_NAME, SETTLEMENT_TYPE = o.SETTLEMENT_TYPE } into m
                                              select new { SETTLEMENT_TYPE = m.Key.SETTLEMENT_TYPE, APPOVED_IDS = m.Key.APPOVED_IDS, APPOVED_NAME = m.Key.APPOVED_NAME, TOTAL_COUNT = m.Count(), PEND_COUNT = m.Count(o => o.PEND_STATE == 0) }).ToList();
                    // The summary is built only for settlement types 1 and 2, so each leaf always
                    // gets exactly two entries in that order, even when a type has no rows. Groups
                    // with any other SETTLEMENT_TYPE value are left out.
                    int[] SettlementModeList = new int[] { 1, 2 };
                    for (int i = 0; i < SettlementModeList.Length; i++)
                    {
                        int settlementType = SettlementModeList[i];
                        // Each approver group contributes "name[pending]" to label and its ID text
                        // to key, both comma-joined in group order. Value is 1 if any group of
                        // this type still has a row with PEND_STATE 0. Example: for type 1, group
                        // A has three rows of which two have PEND_STATE 0, and group B has one row
                        // with PEND_STATE 1. That gives label "A[2],B[0]", key "IDA,IDB" and value
                        // 1. A type with no groups gets an empty label and key and value 0.
                        AlsaRen.Common.Model.LabelValueModel approve = new AlsaRen.Common.Model.LabelValueModel() { label = String.Join(",", approveSummaryList.Where(o => o.SETTLEMENT_TYPE == settlementType).Select(o => o.APPOVED_NAME + "[" + o.PEND_COUNT + "]")), key = String.Join(",", approveSummaryList.Where(o => o.SETTLEMENT_TYPE == settlementType).Select(o => o.APPOVED_IDS)), value = approveSummaryList.Exists(o => o.SETTLEMENT_TYPE == settlementType && o.PEND_COUNT > 0) ? 1 : 0, type = settlementType };
                        childNestingModel.node.approveSummaryList.Add(approve);
                    }

                    // The leaf is added only after its summary list is complete, so the parent
                    // never holds a half-built leaf.
                    projectNestingModel.children.Add(childNestingModel);
                }
                // The service-point totals are summed here from the leaves just added, and the
                // caller then sums these service-point nodes into the region node.
                projectNestingModel.node.PERIOD_COUNT = projectNestingModel.children.Sum(o => o.node.PERIOD_COUNT);
                projectNestingModel.node.MONTH_COUNT = projectNestingModel.children.Sum(o => o.node.MONTH_COUNT);
                projectNestingModel.node.PERIOD_PROCESSCOUNT = projectNestingModel.children.Sum(o => o.node.PERIOD_PROCESSCOUNT);
                projectNestingModel.node.MONTH_PROCESSCOUNT = projectNestingModel.children.Sum(o => o.node.MONTH_PROCESSCOUNT);
                projectNestingModel.node.PERIOD_ENDCOUNT = projectNestingModel.children.Sum(o => o.node.PERIOD_ENDCOUNT);
                projectNestingModel.node.MONTH_ENDCOUNT = projectNestingModel.children.Sum(o => o.node.MONTH_ENDCOUNT);
                // The parent node is changed in place. The method returns nothing, so the caller
                // reads the result through nestingModel.children.
                nestingModel.children.Add(projectNestingModel);
            }


        }


    }
}
