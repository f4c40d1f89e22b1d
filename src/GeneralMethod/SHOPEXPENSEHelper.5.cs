/*
 * Approves or rejects shop expense records, and builds a month-by-month summary of one business
 * project's shop expenses and payments. ApproveSHOPEXPENSE loads a record, changes its state or
 * pay status by the approval code, writes an approval record through APPROVEDHelper and then saves
 * the record, all on the caller's transaction. GetProjectExpenseList runs one SQL union over split
 * and unsplit expense rows, then loads history and image rows for the same ids. It then walks each
 * month of the range, summing amounts with DataTable.Compute and deriving flags with Select.
 * SafeIdList and SafeMonth cut caller filters down to digits before they are joined into the SQL
 * text.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Contract;
using AlsaRen.Common.GeneralMethod.Contract;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 【门店费用】帮助类
    /// </summary>
    public partial class SHOPEXPENSEHelper
    {
        #region 审批【门店费用】
        /// <summary>
        /// 审批【门店费用】
        /// </summary>
        public static bool ApproveSHOPEXPENSE(Transaction transaction, ref string resMsg, int BusinessId, int StaffId, string StaffName, short ApproveState, string SourcePlatform)
        {
            // A record whose SHOPEXPENSE_STATE is already 0 counts as closed: the call is logged
            // and refused with a message asking the user to refresh, and nothing is written.
            SHOPEXPENSEModel data = GetSHOPEXPENSEDetail(transaction, BusinessId);
            if (data.SHOPEXPENSE_STATE == 0)
            {
                resMsg = "流程已结束，请刷新后查看内容";
                LogUtil.WriteLog(null, string.Format("无效【审批门店费用】{0}，流程已结束", BusinessId), DateTime.Now.ToString("yyyyMMdd") + "_ApproveSHOPEXPENSE");
                return false;
            }

            bool IsMatched = true;
            // 9999 rejects and sets the state to 0, so any later call stops at the check above.
            // 9000 agrees and only sets PAY_STATUS to 1. Any other code changes neither field, but
            // still stamps the operator and writes an approval record.
            if (ApproveState == 9999)
            {
                data.SHOPEXPENSE_STATE = 0;
                LogUtil.WriteLog(null, string.Format("驳回【审批门店费用】{0}", BusinessId), DateTime.Now.ToString("yyyyMMdd") + "_ApproveSHOPEXPENSE");
            }
            else if (ApproveState == 9000)
            {
                data.PAY_STATUS = 1;
                LogUtil.WriteLog(null, string.Format("同意【审批门店费用】{0}", BusinessId), DateTime.Now.ToString("yyyyMMdd") + "_ApproveSHOPEXPENSE");
            }
            // Operator and time are stamped whichever branch ran.
            data.OPERATE_DATE = DateTime.Now;
            data.STAFF_ID = StaffId;
            data.STAFF_NAME = StaffName;

            // The approval record is linked to the expense by table name and id. Its info text is
            // "驳回" only for 9999; every other code is recorded as agreement.
            APPROVEDModel model = new APPROVEDModel();
            model.TABLE_ID = data.SHOPEXPENSE_ID;
            model.TABLE_NAME = "T_SHOPEXPENSE";
            model.APPROVED_TYPE = ApproveState;
            model.APPROVED_INFO = ApproveState == 9999 ? "驳回" : "同意";
            model.APPROVED_STAFFID = StaffId;
            model.APPROVED_STAFF = StaffName;
            model.APPROVED_DATE = DateTime.Now.ToString();
            model.APPROVED_NAME = "财务部审核";
            model.DEPARTMENT_NAME = "财务部";
            // The comparison ignores case, so "MinProgram" also gives 2000; every other platform
            // gives 1000.
            model.APPROVED_MARK = (short)(SourcePlatform.ToLower() == "minprogram" ? 2000 : 1000);

            // The approval record is written before the expense. If that write fails, the method
            // returns false and the expense is not saved here.
            if (!APPROVEDHelper.SynchroAPPROVED(transaction, model))
                return false;

            // Saves the updated record on the same transaction as the approval record.
            SynchroSHOPEXPENSE(transaction, data);
            return IsMatched;
        }
        #endregion

        #region 【门店费用缴纳情况】接口
        /// <summary>
        /// 【门店费用缴纳情况】接口——门店费用
        /// </summary>
        public static List<SHOPEXPENSEListModel> GetProjectExpenseList(Transaction transaction, int ProjectId, string ShopRoyaltyId, string StartMonth, string EndMonth)
        {
            // An unknown project, or one without an id, yields an empty list rather than null.
            BUSINESSPROJECTModel model = BUSINESSPROJECTHelper.GetBUSINESSPROJECTDetail(transaction, ProjectId);
            if (model == null || !model.BUSINESSPROJECT_ID.HasValue)
            {
                return new List<SHOPEXPENSEListModel>();
            }


            //查询条件
            string a_cond = " AND B.BUSINESSPROJECT_ID = " + ProjectId;
            //水电物租条件默认为空
            string BE_where = "";
            // Three condition strings are kept because each branch of the union compares a
            // different date form. The split table's STATISTICS_DATE is a day number, so month
            // bounds get 01 and 31. BE_where compares STATISTICS_MONTH as a bare month. F_where
            // compares the same column against day-form bounds for the 9000–9998 rows.
            string F_where = "";
            //过滤分成及月份
            if (!String.IsNullOrWhiteSpace(ShopRoyaltyId))
            {
                // The ids are filtered before being placed in the IN list. For example, "12,
                // '34',x" becomes "12,34".
                a_cond += " AND B.SHOPROYALTY_ID IN (" + SafeIdList(ShopRoyaltyId) + ")";
            }
            if (!String.IsNullOrWhiteSpace(StartMonth))
            {
                // Example: StartMonth "2024-01" gives STATISTICS_DATE >= 20240101,
                // STATISTICS_MONTH >= 202401 and STATISTICS_MONTH >= 20240101 in the three
                // strings.
                a_cond += " AND B.STATISTICS_DATE >= " + SafeMonth(StartMonth) + "01";
                BE_where += " AND A.STATISTICS_MONTH >= " + SafeMonth(StartMonth);
                F_where += " AND A.STATISTICS_MONTH >= " + SafeMonth(StartMonth) + "01";
            }
            if (!String.IsNullOrWhiteSpace(EndMonth))
            {
                // A day suffix of 31 is used for every month. This works because the values are
                // compared as numbers, so 20240231 still bounds February.
                a_cond += " AND B.STATISTICS_DATE <= " + SafeMonth(EndMonth) + "31";
                BE_where += " AND A.STATISTICS_MONTH <= " + SafeMonth(EndMonth);
                F_where += " AND A.STATISTICS_MONTH <= " + SafeMonth(EndMonth) + "31";
            }
            //联合查询“门店费用”和“投资收益-收益分成拆分表”的SQL
            string _sql = string.Format(@"SELECT 
			        B.STARTDATE,B.ENDDATE,B.SHOPROYALTY_ID,B.BUSINESSPROJECT_ID,B.REVENUEDAILY_AMOUNT,B.ROYALTY_PRICE,
                    A.SHOPEXPENSE_TYPE,A.STATISTICS_MONTH,B.STATISTICS_DATE,
                    A.PAY_STATUS,A.SHOPEXPENSE_ID,A.SHOPEXPENSE_AMOUNT 
                FROM 
                    HIGHWAY_STORAGE.T_SHOPEXPENSE A,
                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B 
                WHERE 
			        A.SHOPEXPENSE_STATE = 1 AND B.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                    A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID{0} 
                UNION ALL 
                SELECT 
 			        NULL,NULL,NULL,NULL,NULL,NULL,A.SHOPEXPENSE_TYPE,
                    TO_NUMBER(SUBSTR(A.STATISTICS_MONTH,1,6)) AS STATISTICS_MONTH,
                    NULL,A.PAY_STATUS,A.SHOPEXPENSE_ID,A.SHOPEXPENSE_AMOUNT 
                FROM 
                    HIGHWAY_STORAGE.T_SHOPEXPENSE A 
                WHERE 
                    (A.SHOPEXPENSE_TYPE < 9000 OR A.SHOPEXPENSE_TYPE = 9999) AND 
			        A.SHOPEXPENSE_STATE = 1 AND NOT EXISTS (SELECT 1 
                    FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B 
                    WHERE B.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                        A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID) AND 
                    A.SERVERPARTSHOP_ID IN ({1}){2} 
                UNION ALL 
                SELECT 
 			        NULL,NULL,NULL,NULL,NULL,NULL,A.SHOPEXPENSE_TYPE,
                    TO_NUMBER(SUBSTR(A.STATISTICS_MONTH,1,6)) AS STATISTICS_MONTH,
                    NULL,A.PAY_STATUS,A.SHOPEXPENSE_ID,A.SHOPEXPENSE_AMOUNT 
                FROM 
                    HIGHWAY_STORAGE.T_SHOPEXPENSE A 
                WHERE 
                    A.SHOPEXPENSE_TYPE BETWEEN 9000 AND 9998 AND 
			        A.SHOPEXPENSE_STATE = 1 AND NOT EXISTS (SELECT 1 
                    FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT B 
                    WHERE B.BUSINESSPROJECTSPLIT_STATE = 1 AND 
                        A.SHOPEXPENSE_ID = B.SHOPEXPENSE_ID) AND 
                    A.SERVERPARTSHOP_ID IN ({1}){3}", a_cond, model.SERVERPARTSHOP_ID, BE_where, F_where);

            //1、查询门店费用数据
            DataTable data = new SERVERPARTSHOP(transaction).ExecuteDataTable(_sql);
            // The union returns three sets: expenses with an active split row, carrying the
            // split's daily amount, royalty and STATISTICS_DATE; then unsplit rows of the
            // project's shop with types below 9000 or 9999; then unsplit rows of types 9000–9998.
            // Only the first set fills REVENUEDAILY_AMOUNT, ROYALTY_PRICE and STATISTICS_DATE, so
            // the monthly sums and date filters below see only split rows. The ids of all returned
            // rows drive the history and image lookups.
            List<string> _ids = CommonHelper.JoinListFromDataTable(data, "SHOPEXPENSE_ID");

            //2、查询历史记录及附件数据
            _sql = @"SELECT A.*,
	                CASE WHEN LENGTH(A.STATISTICS_MONTH) = 6 THEN A.STATISTICS_MONTH * 100 + 1 
                    ELSE A.STATISTICS_MONTH END AS STATISTICS_DATE 
                FROM HIGHWAY_HISTORY.V_SHOPEXPENSE A 
                WHERE A.COLNUM = 1 AND " + HZQR.Common.Common.Common.GetInString("A.SHOPEXPENSE_ID", _ids);
            // Loads history rows with COLNUM = 1 for the same ids. Their STATISTICS_DATE is
            // derived so the same monthly filter applies: a six-digit month such as 202401 becomes
            // 20240101, and longer values are kept as they are.
            DataTable tmpScope = new SHOPEXPENSE(transaction).ExecuteDataTable(_sql);

            _sql = "WHERE TABLE_NAME = 'T_SHOPEXPENSE' AND " + HZQR.Common.Common.Common.GetInString("TABLE_ID", _ids);
            // Loads the images attached to these expenses, matched by TABLE_ID.
            DataTable imageData = new IMAGE(transaction).FillDataTable(_sql);

            //统计月份，查询为空默认查询登记的月度范围
            if (string.IsNullOrWhiteSpace(StartMonth))
            {
                // Example: the earliest date is 20240315, giving 202403. If the project started in
                // 2023-07, the range instead begins at 202307.
                StartMonth = data.Compute("min(STATISTICS_DATE)", "").ToString().Substring(0, 6);
                //不晚于项目合作开始月份
                if (TypeParseExtenions.TryParseToInt(StartMonth) > TypeParseExtenions.TryParseToInt(model.PROJECT_STARTDATE.Value.ToString("yyyyMM")))
                {
                    StartMonth = model.PROJECT_STARTDATE.Value.ToString("yyyyMM");
                }
            }
            if (string.IsNullOrWhiteSpace(EndMonth))
            {
                // Mirrors the start month: the latest STATISTICS_DATE is used, then extended to
                // the project's end month when that month is later.
                EndMonth = data.Compute("max(STATISTICS_DATE)", "").ToString().Substring(0, 6);
                //不早于项目合作结束月份
                if (TypeParseExtenions.TryParseToInt(EndMonth) < TypeParseExtenions.TryParseToInt(model.PROJECT_ENDDATE.Value.ToString("yyyyMM")))
                {
                    EndMonth = model.PROJECT_ENDDATE.Value.ToString("yyyyMM");
                }
            }

            List<SHOPEXPENSEListModel> list = new List<SHOPEXPENSEListModel>();
            // Steps one calendar month at a time from the date parsed out of StartMonth, up to the
            // bound that CommonHelper.GetLastDayOfMonth gives for EndMonth. Each pass adds one
            // entry, so months without rows still appear with zero sums.
            for (DateTime StartDate = DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(StartMonth)); StartDate < DateTime.Parse(CommonHelper.GetLastDayOfMonth(EndMonth, true)); StartDate = StartDate.AddMonths(1))
            {
                // Example: for March 2024 the filter becomes STATISTICS_DATE >= 20240301 and
                // STATISTICS_DATE <= 20240331.
                string strDate = string.Format("STATISTICS_DATE >= {0}01 and STATISTICS_DATE <= {0}31", StartDate.ToString("yyyyMM"));
                SHOPEXPENSEListModel dt = new SHOPEXPENSEListModel();
                //登记月份
                dt.STATISTICS_MONTH = StartDate.ToString("yyyy/MM");
                //支出（包含水电费和物业租金）
                dt.SHOPEXPENSE_AMOUNT = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and (SHOPEXPENSE_TYPE < 9000 or SHOPEXPENSE_TYPE = 9999)").TryParseToDecimal();
                // Expense sums are negated, so charges show as negative amounts. A type with no
                // split rows in the month sums to zero.
                dt.SHOPEXPENSE_AMOUNT_1000 = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and SHOPEXPENSE_TYPE = 1000").TryParseToDecimal();
                dt.SHOPEXPENSE_AMOUNT_2000 = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and SHOPEXPENSE_TYPE = 2000").TryParseToDecimal();
                dt.SHOPEXPENSE_AMOUNT_3000 = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and SHOPEXPENSE_TYPE = 3000").TryParseToDecimal();
                dt.SHOPEXPENSE_AMOUNT_4000 = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and SHOPEXPENSE_TYPE = 4000").TryParseToDecimal();
                dt.SHOPEXPENSE_AMOUNT_5000 = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and SHOPEXPENSE_TYPE = 5000").TryParseToDecimal();
                dt.SHOPEXPENSE_AMOUNT_6000 = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and SHOPEXPENSE_TYPE = 6000").TryParseToDecimal();
                dt.SHOPEXPENSE_AMOUNT_9999 = -data.Compute("sum(REVENUEDAILY_AMOUNT)", strDate + " and SHOPEXPENSE_TYPE = 9999").TryParseToDecimal();
                // Paid sums come from ROYALTY_PRICE and stay positive. The total covers types 9000
                // up to 9998.
                dt.PAID_AMOUNT = data.Compute("sum(ROYALTY_PRICE)", strDate + " and SHOPEXPENSE_TYPE >= 9000 and SHOPEXPENSE_TYPE < 9999").TryParseToDecimal();
                dt.PAID_AMOUNT_9010 = data.Compute("sum(ROYALTY_PRICE)", strDate + " and SHOPEXPENSE_TYPE = 9010").TryParseToDecimal();
                dt.PAID_AMOUNT_9020 = data.Compute("sum(ROYALTY_PRICE)", strDate + " and SHOPEXPENSE_TYPE = 9020").TryParseToDecimal();
                dt.PAID_AMOUNT_9030 = data.Compute("sum(ROYALTY_PRICE)", strDate + " and SHOPEXPENSE_TYPE = 9030").TryParseToDecimal();
                dt.PAID_AMOUNT_9050 = data.Compute("sum(ROYALTY_PRICE)", strDate + " and SHOPEXPENSE_TYPE = 9050").TryParseToDecimal();
                dt.PAID_AMOUNT_9090 = data.Compute("sum(ROYALTY_PRICE)", strDate + " and SHOPEXPENSE_TYPE = 9090").TryParseToDecimal();
                // Type 9000 has no field of its own and is counted in the 9099 bucket. On the next
                // lines, the month is settled (9) only when it has rows and no row with that
                // yyyyMM STATISTICS_MONTH has a PAY_STATUS other than 1. ImageFlag is true when
                // the month has rows and any image is linked to their ids.
                dt.PAID_AMOUNT_9099 = data.Compute("sum(ROYALTY_PRICE)", strDate + " and SHOPEXPENSE_TYPE in (9000,9099)").TryParseToDecimal();
                //结算状态，0=未结算，9=已结算
                dt.SETTLEMENT_STATE = data.Select(strDate).Length == 0 || data.Select("STATISTICS_MONTH = " + StartDate.ToString("yyyyMM") + " and PAY_STATUS <> 1").Length != 0 ? 0 : 9;
                //账单报表，查看是否有附件
                dt.ImageFlag = data.Select(strDate).Length != 0 && imageData.Select("TABLE_ID in (" + CommonHelper.JoinStrFromDataTable(data.Select(strDate).CopyToDataTable()
                    , "SHOPEXPENSE_ID", ",") + ")").Length != 0;

                // Each entry's value is 1 when no row of that type in this month has a PAY_STATUS
                // other than 1, and this includes months with no rows of the type. Otherwise the
                // value is 0. Every type starts at 0 and is set to 1 below if a change is found.
                dt.ExpenseChangeList = new List<LabelValueModel>() { 
                    new LabelValueModel() { key = "1000", label = "水费",   value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 1000 and PAY_STATUS <> 1").Length != 0 ? 0 : 1, type = 0 },
                    new LabelValueModel() { key = "2000", label = "电费",   value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 2000 and PAY_STATUS <> 1").Length != 0 ? 0 : 1, type = 0 },
                    new LabelValueModel() { key = "3000", label = "住宿费", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 3000 and PAY_STATUS <> 1").Length != 0 ? 0 : 1 , type = 0 },
                    new LabelValueModel() { key = "4000", label = "就餐费", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 4000 and PAY_STATUS <> 1").Length != 0 ? 0 : 1 , type = 0 },
                    new LabelValueModel() { key = "5000", label = "物业费", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 5000 and PAY_STATUS <> 1").Length != 0 ? 0 : 1 , type = 0 },
                    new LabelValueModel() { key = "6000", label = "罚款",   value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 6000 and PAY_STATUS <> 1").Length != 0 ? 0 : 1 , type = 0 },
                    new LabelValueModel() { key = "9999", label = "其他费用", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 9999 and PAY_STATUS <> 1").Length != 0 ? 0 : 1  , type = 0 },
                    new LabelValueModel() { key = "9010", label = "已缴水费", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 9010 and PAY_STATUS <> 1").Length != 0 ? 0 : 1  , type = 0 },
                    new LabelValueModel() { key = "9020", label = "已缴电费", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 9020 and PAY_STATUS <> 1").Length != 0 ? 0 : 1  , type = 0 },
                    new LabelValueModel() { key = "9030", label = "已缴住宿费", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 9030 and PAY_STATUS <> 1").Length != 0 ? 0 : 1   , type = 0 },
                    new LabelValueModel() { key = "9050", label = "已缴物业费", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 9050 and PAY_STATUS <> 1").Length != 0 ? 0 : 1   , type = 0 },
                    new LabelValueModel() { key = "9090", label = "已缴租金", value = data.Select(strDate + " and SHOPEXPENSE_TYPE = 9090 and PAY_STATUS <> 1").Length != 0 ? 0 : 1   , type = 0 },
                    new LabelValueModel() { key = "9099", label = "已缴其他", value = data.Select(strDate + " and SHOPEXPENSE_TYPE in (9000,9099) and PAY_STATUS <> 1").Length != 0 ? 0 : 1  , type = 0 },
                };

                //检查各项内容是否被修改过
                foreach (LabelValueModel item in dt.ExpenseChangeList)
                {
                    // Each history row of this type and month is matched by id against the current
                    // rows. A current row with the same id but a different SHOPEXPENSE_AMOUNT
                    // marks the type as changed.
                    foreach (DataRow row in tmpScope.Select(strDate + " and SHOPEXPENSE_TYPE = " + item.key, ""))
                    {
                        if (data.Select("SHOPEXPENSE_ID = " + row["SHOPEXPENSE_ID"] + " and SHOPEXPENSE_AMOUNT <> " + row["SHOPEXPENSE_AMOUNT"]).Length != 0)
                        {
                            // One differing amount is enough, so the scan for this type stops at
                            // the first match.
                            item.type = 1;
                            break;
                        }
                    }
                }
                list.Add(dt);
            }

            // Entries come back in month order, one for each month of the range.
            return list;
        }
        #endregion

        /// <summary>
        /// 仅保留逗号分隔的数字编号
        /// </summary>
        private static string SafeIdList(string ids)
        {
            // Spaces and single quotes are trimmed from each entry, and any entry still holding a
            // non-digit is dropped whole. For example, "12, '34',x,,5" becomes "12,34,5", and
            // input with no valid entry becomes an empty string.
            return string.Join(",", ids.Split(',').Select(s => s.Trim(' ', '\'')).Where(s => s.Length > 0 && s.All(char.IsDigit)));
        }

        /// <summary>
        /// 仅保留月份中的数字
        /// </summary>
        private static string SafeMonth(string month)
        {
            // Only digits are kept, so "2024-01" and "2024/01" both become "202401".
            return new string(month.Where(char.IsDigit).ToArray());
        }
    }
}
