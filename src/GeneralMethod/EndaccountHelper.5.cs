/*
 * Runs the workflow for daily settlement records (ENDACCOUNT): checking, approving, review and
 * rejection; listing and repairing records whose sales total differs from their payments; and
 * requests to void a settlement. SubmitEndaccountState loads a record through GetEndaccountObject,
 * applies the transition chosen by TreatmentMarkState, saves it and passes it to
 * CopyFromHostToTemp. GetEndaccountError lists mismatched rows from T_ENDACCOUNT_TEMP.
 * UpdateEndaccountError rewrites those rows in both the temp and main tables, inserts an
 * offsetting sales row and marks matching error logs handled. ApplyEndaccountInvalid records the
 * void request and its approval step. Apart from its notification task, all of this work runs on
 * the caller's Transaction.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using static HZQR.Common.Common.BusinessHelper;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class EndaccountHelper
    {
        #region 审批 
        /// <summary>
        /// 提交日结账期状态
        /// </summary>
        public static bool SubmitEndaccountState(Transaction transaction,int EndaccountId, decimal Revenue_Amount, string StaffName, string ApproveInfo, string OperateDate, int TreatmentMarkState, ref string errorMsg)
        {
            // A blank OperateDate means the current time; any other text must parse as a date or
            // DateTime.Parse throws before anything is loaded.
            var operateDate = string.IsNullOrWhiteSpace(OperateDate) ? DateTime.Now : DateTime.Parse(OperateDate);
            // 审核日结账期数据
            var m_endaccount = GetEndaccountObject(transaction, EndaccountId);

            // The lookup gives back an object even when nothing matched, so the record counts as
            // missing when PropertyObject or ENDACCOUNT_ID is null.
            if (m_endaccount.PropertyObject == null || m_endaccount.ENDACCOUNT_ID == null)
            {
                errorMsg = "校验失败，日结账期数据不存在！";
                return false;
            }
            // TreatmentMarkState picks the step: 1 check, 2 approve, 3 review, 0 reject. Any other
            // value changes no field, but the record is still updated and copied.
            switch (TreatmentMarkState)
            {
                // Checking is refused once approved. It stores the submitted amount as CASHPAY
                // (decimal to double) and sets CHECK_INFO, which steps 2 and 3 require.
                case 1:
                    // 校验时，日结账期有数据时
                    if ((int?)m_endaccount.TREATMENT_MARK == (int)ApproveState.已通过)
                    {
                        errorMsg = "校验失败，日结账期已审核，不允许进行校验操作！";
                        return false;
                    }
                    // 校验属性
                    m_endaccount.CASHPAY = (double)Revenue_Amount;
                    m_endaccount.DIFFERENCE_REASON = ApproveInfo;   // 差异原因
                    m_endaccount.DESCRIPTION_STAFF = StaffName;
                    m_endaccount.DESCRIPTION_DATE = operateDate;
                    m_endaccount.CHECK_INFO = "Checked";    // 标记进行了日结账期校验
                    break;
                // Approval needs two things: the record is not yet approved, and CHECK_INFO is
                // non-blank. After a rejection, that means a new check must come first.
                case 2:
                    // 审核时，日结账期有数据时
                    if ((int?)m_endaccount.TREATMENT_MARK == (int)ApproveState.已通过)
                    {
                        errorMsg = "审核失败，日结账期已审核，请勿重复进行审核操作！";
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(m_endaccount.CHECK_INFO))
                    {
                        errorMsg = "审核失败，日结账期未校验，请先进行校验操作！";
                        return false;
                    }
                    // 审核属性
                    m_endaccount.APPROVED_INFO = ApproveInfo;   // 审核
                    m_endaccount.APPROVE_STAFF = StaffName;
                    m_endaccount.APPROVE_DATE = operateDate;
                    m_endaccount.TREATMENT_MARK = (short)ApproveState.已通过; // nullable 状态赋值需要进行强制类型转换
                    break;
                // Review tests only CHECK_INFO, not TREATMENT_MARK.
                case 3:
                    if (string.IsNullOrWhiteSpace(m_endaccount.CHECK_INFO))
                    {
                        errorMsg = "复核失败，日结账期未审核，请先进行审核操作！";
                        return false;
                    }
                    // 复核属性
                    m_endaccount.ENDACCOUNT_DESC = StaffName + "|" + OperateDate + "|" + ApproveInfo;  // 历史归档
                    m_endaccount.REVIEW_STATE = (short)ValidateState.待复核; // nullable 状态赋值需要进行强制类型转换
                    break;
                // Rejection is refused once approved. It resets TREATMENT_MARK to applied and
                // clears CHECK_INFO, so a later approval fails until the record is checked again.
                case 0:
                    // rejected 驳回时，日结账期有数据时
                    if ((int?)m_endaccount.TREATMENT_MARK == (int)ApproveState.已通过)
                    {
                        errorMsg = "驳回失败，日结账期已审核，请至“异常日结处理”模块操作！";
                        return false;
                    }
                    // 审核属性
                    m_endaccount.APPROVED_INFO = ApproveInfo;   // 审核
                    m_endaccount.APPROVE_STAFF = StaffName;
                    m_endaccount.APPROVE_DATE = operateDate;
                    m_endaccount.TREATMENT_MARK = (short)ApproveState.已申请; // nullable 状态赋值需要进行强制类型转换
                    m_endaccount.CHECK_INFO = null;  // 置空 CHECK_INFO
                    break;
                default:
                    break;
            }
            // 提交操作
            bool result = m_endaccount.Update();
            // 封装服务区的业务记录
            CopyFromHostToTemp(m_endaccount);
            // Returns the Update result; the copy step runs whether or not Update succeeded.
            return result;
        }
        /// <summary>
        /// 记录业务日志
        /// </summary>
        public static void DataVerification(Transaction transaction, int EndaccountId,
            string BusinessLogContent, string UniqueCode, int BusinessLogType, int Data_Consistency, int Check_State)
        {
            // 首先清除历史日志
            string StrSql = "DELETE FROM PLATFORM_FRAMEWORK.T_BUSINESSLOG " +
                            "WHERE BUSINESS_ID = " + EndaccountId + " AND TABLE_NAME = 'T_ENDACCOUNT' AND OWNER_NAME = 'HIGHWAY_SELLDATA'";
            // Every earlier business log for this record is deleted first, so the log written next
            // replaces them instead of adding to them.
            new SuperMap.RealEstate.FrameWork.Business.User(transaction).ExecuteNonQuery(StrSql, null);

            // 写入新的业务日志
            HZQR.Common.Common.BusinessHelper.RecordBusinessLog(transaction, BusinessLogType, EndaccountId, "T_ENDACCOUNT", "HIGHWAY_SELLDATA", BusinessLogContent, Data_Consistency, Check_State, UniqueCode);
        }

        /// <summary>
        /// 获取日结账期对象
        /// </summary>
        public static SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT GetEndaccountObject(Transaction transaction, int? EndaccountId)
        {
            // A null id skips the lookup and returns an empty object. The result of Select is not
            // checked, so callers must test the loaded fields themselves.
            var m_endaccount = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction);

            if (EndaccountId != null)
            {
                m_endaccount.ENDACCOUNT_ID = EndaccountId;
                m_endaccount.Select(); // 按照主键进行查询
            }
            return m_endaccount;
        }
        #endregion

        #region 异常日结处理
        /// <summary>
        /// Returns temp settlement rows whose TOTALSELLAMOUNT differs from the sum of its six
        /// payment columns. Rows whose ENDPERSONCODE contains 接口 or 扫码 are left out, as are rows
        /// whose DESCRIPTION_STAFF contains 【补】; NVL lets a null DESCRIPTION_STAFF pass that last
        /// test.
        /// </summary>
        public static List<EndaccountErrorModel> GetEndaccountError(Transaction transaction, SearchModel<EndaccountErrorModel> searchModel)
        {
            List<EndaccountErrorModel> list = new List<EndaccountErrorModel>();

            string strWhere = "";

            // Only the text before the first space is used as the date. The end bound adds one day
            // with a strict "<", so a value like "X 10:00" keeps every row dated on day X.
            if (searchModel.SearchParameter.ENDDATE_Start.TryParseToString() != "")
            {
                strWhere += " AND A.ENDACCOUNT_DATE >= TO_DATE('" + searchModel.SearchParameter.ENDDATE_Start.Split(new char[] { ' ' })[0].Replace("'", "''") + "','YYYY/MM/DD')";
            }
            if (searchModel.SearchParameter.ENDDATE_End.TryParseToString() != "")
            {
                strWhere += " AND A.ENDACCOUNT_DATE < TO_DATE('" + searchModel.SearchParameter.ENDDATE_End.Split(new char[] { ' ' })[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
            }

            if (searchModel.keyWord != null)
            {
                if (!string.IsNullOrWhiteSpace(searchModel.keyWord.Key = "SHOPNAME"))
                {
                    // A null Value produces LIKE '%%', which matches every non-null SHOPNAME.
                    strWhere += " AND A.SHOPNAME LIKE '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            // In Oracle, if any of the six payment columns is null, the sum is null and the <>
            // test is not true, so such rows are never listed.
            string sqlStr = string.Format(@"SELECT 
                    A.ENDACCOUNT_ID, A.SERVERPART_NAME, A.SHOPNAME, A.ENDACCOUNT_DATE,
                    A.TOTALSELLAMOUNT, A.CASH + A.TICKETBILL + A.OTHERPAY + A.VIPPERSON + A.COSTBILL + A.CREDITCARD as AMOUNT
                FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP A
                WHERE A.TOTALSELLAMOUNT <> A.CASH + A.TICKETBILL + A.OTHERPAY + A.VIPPERSON + A.COSTBILL + A.CREDITCARD AND
                    A.ENDPERSONCODE NOT LIKE '%接口%' AND A.ENDPERSONCODE NOT LIKE '%扫码%' AND
                    NVL(A.DESCRIPTION_STAFF, '1') NOT LIKE '%【补】%' {0}", strWhere);

            ABNORMALAUDIT abnormalaudit = new ABNORMALAUDIT(transaction);

            // Unparseable ids become 0 through TryParseToInt(0).
            foreach (DataRow dr in abnormalaudit.ExecuteDataTable(sqlStr, null, 0, 0).Rows)
            {
                EndaccountErrorModel item = new EndaccountErrorModel
                {
                    ENDACCOUNT_ID = dr["ENDACCOUNT_ID"].TryParseToInt(0),
                    SERVERPART_NAME = dr["SERVERPART_NAME"].TryParseToString(),
                    SHOPNAME = dr["SHOPNAME"].TryParseToString(),
                    ENDACCOUNT_DATE = dr["ENDACCOUNT_DATE"].TryParseToString(),
                    TOTALSELLAMOUNT = dr["TOTALSELLAMOUNT"].TryParseToDecimal(),
                    AMOUNT = dr["AMOUNT"].TryParseToDecimal()
                };
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Repairs one mismatched settlement. The difference between the payment sum and
        /// TOTALSELLAMOUNT moves into CASHPAY, and TOTALSELLAMOUNT is set to that sum, in the temp
        /// table and then the main table. FACTAMOUNT_SALE is lowered by amountdiffer, and an
        /// offsetting sales row is added.
        /// </summary>
        public static bool UpdateEndaccountError(Transaction transaction, int ENDACCOUNT_ID, decimal amountdiffer)
        {
            bool result = false;
            ENDACCOUNT endAccount = new ENDACCOUNT(transaction);

            #region 更新异常日结账期
            // Oracle evaluates the SET expressions on the old row values. So with TOTALSELLAMOUNT
            // 100, payments summing to 90 and CASHPAY 5, the result is CASHPAY 5+90-100 = -5 and
            // TOTALSELLAMOUNT 90.
            string sqlStr = string.Format(@"UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP A 
                    SET A.TOTALSELLAMOUNT = A.CASH + A.TICKETBILL + A.OTHERPAY + A.VIPPERSON + A.COSTBILL + A.CREDITCARD,
	                    A.CASHPAY = A.CASHPAY + A.CASH + A.TICKETBILL + A.OTHERPAY + A.VIPPERSON + A.COSTBILL + A.CREDITCARD - A.TOTALSELLAMOUNT 
                    WHERE A.ENDACCOUNT_ID = {0} ", ENDACCOUNT_ID);

            endAccount.ExecuteNonQuery(sqlStr, null);

            // 对于异常日结处理，要求已经完成验证及以上的操作，修复异常日结后，接收到新的异常日结需要重复修复操作
            sqlStr = string.Format(@"UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP A 
                    SET A.FACTAMOUNT_SALE =  A.FACTAMOUNT_SALE - {0} 
                    WHERE A.ENDACCOUNT_ID = {1} AND A.CHECK_INFO IS NOT NULL ", amountdiffer, ENDACCOUNT_ID);

            // Applies only to checked rows. With amountdiffer 10, FACTAMOUNT_SALE 500 becomes 490;
            // unchecked rows keep their value.
            endAccount.ExecuteNonQuery(sqlStr, null);

            // 更新收发系统的日结账期
            sqlStr = string.Format(@"UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT A 
                    SET A.TOTALSELLAMOUNT = A.CASH + A.TICKETBILL + A.OTHERPAY + A.VIPPERSON + A.COSTBILL + A.CREDITCARD,
	                    A.CASHPAY = A.CASHPAY + A.CASH + A.TICKETBILL + A.OTHERPAY + A.VIPPERSON + A.COSTBILL + A.CREDITCARD - A.TOTALSELLAMOUNT 
                    WHERE A.ENDACCOUNT_ID = {0} ", ENDACCOUNT_ID);

            endAccount.ExecuteNonQuery(sqlStr, null);

            // 对于异常日结处理，要求已经完成验证及以上的操作，修复异常日结后，接收到新的异常日结需要重复修复操作
            sqlStr = string.Format(@"UPDATE HIGHWAY_SELLDATA.T_ENDACCOUNT A 
                    SET A.FACTAMOUNT_SALE =  A.FACTAMOUNT_SALE - {0} 
                    WHERE A.ENDACCOUNT_ID = {1} AND A.CHECK_INFO IS NOT NULL ", amountdiffer, ENDACCOUNT_ID);

            endAccount.ExecuteNonQuery(sqlStr, null);
            #endregion

            #region 商品流水_优惠冲正

            // Inserts one row per matching shop, with TOTALSELLAMOUNT = -amountdiffer and
            // TOTALOFFAMOUNT = amountdiffer. The join on SERVERPART_ID and SHOPCODE means no row
            // is inserted when the shop is absent from T_SERVERPARTSHOP.
            sqlStr = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE (
                        COMMODITYSALE_ID, STARTDATE, ENDDATE, SERVERPARTCODE, SHOPCODE, MACHINECODE,
                        COMMODITY_TYPE, COMMODITY_CODE, COMMODITY_NAME, TICKETCOUNT, TOTALCOUNT,
                        TOTALSELLAMOUNT, TOTALOFFAMOUNT, SERVERPART_ID, SERVERPARTSHOP_ID, BUSINESSTYPE)
                    SELECT
                        1,A.ENDACCOUNT_STARTDATE,A.ENDACCOUNT_DATE,A.SERVERPARTCODE,A.SHOPCODE,A.MACHINECODE,
	                    '优惠','CX','促销优惠冲正流水',0,0,{0},{1},
	                    C.SERVERPART_ID,C.SERVERPARTSHOP_ID,C.SHOPTRADE
                    FROM
                        HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP C
                    WHERE
                        A.ENDACCOUNT_ID = {2} AND 
                        A.SERVERPART_ID = C.SERVERPART_ID AND
                        A.SHOPCODE = C.SHOPCODE ", -amountdiffer, amountdiffer, ENDACCOUNT_ID);

            // The method reports success only when this insert added a row. The four updates above
            // have already run on the transaction either way.
            if (endAccount.ExecuteNonQuery(sqlStr, null) != 0)
            {
                // 将对应的错误日志标记为已处理
                endAccount.ENDACCOUNT_ID = ENDACCOUNT_ID;
                // Reloads the record by id to get its codes and date; ENDACCOUNT_DATE.Value throws
                // if the date is null.
                if (endAccount.Select())
                {
                    WINSYSTEMLOG winSystemLog = new WINSYSTEMLOG(transaction);
                    // OPERATE_DATE is compared as a 14-digit number, so the range from date+000000
                    // to date+240000 covers the whole settlement day.
                    sqlStr = string.Format(@"SELECT * FROM HIGHWAY_STORAGE.T_ERRORLOG 
                        WHERE ERRORLOG_TYPE = 0 AND TABLE_NAME = '9011' AND 
                            SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                            OPERATE_DATE >= {3}000000 AND OPERATE_DATE <= {3}240000",
                        endAccount.SERVERPARTCODE?.Replace("'", "''"), endAccount.SHOPCODE?.Replace("'", "''"), endAccount.MACHINECODE?.Replace("'", "''"), endAccount.ENDACCOUNT_DATE.Value.ToString("yyyyMMdd"));
                    foreach (DataRow dr in winSystemLog.ExecuteDataTable(sqlStr, null, 0, 0).Rows)
                    {
                        // Hyphens become slashes so a timestamp logged in either form matches the
                        // bracketed settlement date and time; only matching logs get CHECK_STATE
                        // 1.
                        if (dr["LOG_CONTENT"].ToString().Replace("-", "/").Contains("【" + endAccount.ENDACCOUNT_DATE.Value.ToString("yyyy/MM/dd HH:mm:ss") + "】"))
                        {
                            sqlStr = "UPDATE HIGHWAY_STORAGE.T_ERRORLOG SET CHECK_STATE = 1 WHERE ERRORLOG_ID = " + dr["ERRORLOG_ID"];
                            winSystemLog.ExecuteNonQuery(sqlStr, null);
                        }
                    }
                }
                result = true;
            }


            #endregion
            return result;
        }
        #endregion

        #region 作废申请
        /// <summary>
        /// 申请日结作废
        /// </summary>
        public static bool ApplyEndaccountInvalid(Transaction transaction, ref string FailureString, PermissionProinstModel PPModel)
        {
            // The caller's OPERATE_DATE is always replaced with the current time before syncing.
            PPModel.PermissionApplyModel.OPERATE_DATE = DateTime.Now.ToString();
            //同步PERMISSIONAPPLY
            bool result = PERMISSIONAPPLYHelper.SynchroPERMISSIONAPPLY(transaction, PPModel.PermissionApplyModel);
            // If the apply record could not be synced, nothing else is written and FailureString
            // explains why.
            if (result)
            {
                #region 申请逻辑
                string ProvinceCode = "";
                //通知下一流程审批人信息
                DataTable dtNextApproveStaff = new DataTable();
                //同步APPLYAPPROVE
                APPLYAPPROVEModel applyapproveModel = new APPLYAPPROVEModel
                {
                    TABLE_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID,
                    TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY",
                    APPLYAPPROVE_TYPE = 1000,
                    APPLYAPPROVE_NAME = "服务区申请",
                    APPLYAPPROVE_INFO = PPModel.PermissionApplyModel.PERMISSIONAPPLY_REASON,
                    APPLYAPPROVE_DATE = DateTime.Now.ToString(),
                    STAFF_ID = PPModel.PermissionApplyModel.STAFF_ID,
                    STAFF_NAME = PPModel.PermissionApplyModel.STAFF_NAME
                };
                // The result of syncing the approval record is not checked.
                APPLYAPPROVEHelper.SynchroAPPLYAPPROVE(transaction, applyapproveModel);
                BUSINESSAPPROVALModel bus_model = new BUSINESSAPPROVALModel();
                // This call fills ProvinceCode and bus_model for the notification and may
                // overwrite result, which is what the method returns.
                dtNextApproveStaff = PERMISSIONAPPLYHelper.BindPPModelToBusinessApproval(transaction, ref result, ref ProvinceCode, PPModel.PermissionApplyModel, bus_model);
                //多图片上传
                if (PPModel.PictureList != null)
                {
                    foreach (PictureModel PmImage in PPModel.PictureList)
                    {
                        // The apply id read here is the one left on the model after the sync
                        // above.
                        int ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID.Value;
                        PictureHelper.SaveDataToOracle(transaction, ID, "T_PERMISSIONAPPLY", PmImage);
                    }
                }


                if (dtNextApproveStaff.Rows.Count > 0)
                {
                    // The push runs on its own Transaction in a task that is not awaited. The
                    // method returns before it finishes, and its exceptions never reach the
                    // caller.
                    Task.Factory.StartNew(() =>
                    {
                        Transaction ts = new Transaction();
                        PERMISSIONAPPLYHelper.MessagePush(ts, ProvinceCode, dtNextApproveStaff, PPModel.PermissionApplyModel, bus_model);
                        // The task's transaction is released and disposed here. If MessagePush
                        // throws, these two calls are skipped.
                        ts.Release();
                        ts.Dispose();
                    });
                }
                #endregion
            }
            else
            {
                FailureString = "流程信息不存在！";
            }
            return result;
        }
        #endregion
    }
}
