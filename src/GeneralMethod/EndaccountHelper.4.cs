/*
 * Checks a submitted end-of-day account record and, if every check passes, writes the audited
 * figures back to it and marks it as checked. The checks run in this order: an attachment for scan
 * checkouts, feedback on audit items with high error rates, earlier unchecked records, the revenue
 * totals, and the mobile-payment totals. Any failure sets errorMsg and returns false before
 * anything is written. On success it saves a modify log, updates the record, calls
 * CopyFromHostToTemp, and for ordinary shops replaces the business log entry. All reads and writes
 * go through the caller's transaction.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class EndaccountHelper
    {
        /// <summary>
        /// 符合稽核条件，更新结账记录为已稽核
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="endaccountDetailModel"></param>
        /// <param name="StaffId"></param>
        /// <param name="StaffName"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static bool VerifyEndaccount(Transaction transaction, EndaccountDetailModel endaccountDetailModel, int? StaffId, string StaffName, ref string errorMsg)
        {

            //如果是扫码业务，则判断是否已上传结账小票，如果没有则提示上传。
            String str_checkoutName = endaccountDetailModel.Checkout_Name.TryParseToString();
            // The "【扫码】" marker in the checkout name is tested here and again before the
            // mobile-payment check and the business log. Such checkouts need at least one IMAGE
            // row whose TABLE_ID is this endaccount id.
            if (str_checkoutName.Contains("【扫码】"))
            {
                IMAGE t_image = new IMAGE(transaction);
                if (t_image.GetCount("WHERE TABLE_ID = " + endaccountDetailModel.Endaccount_Id + " AND TABLE_NAME = 'HIGHWAY_SELLDATA.T_ENDACCOUNT'") == 0)
                {
                    errorMsg = "请上传附件凭证后，再保存结账信息！";
                    return false;
                }
            }

            //当前结账存在较大误差，必须填写调整原因
            bool bSmall10 = false;
            if (endaccountDetailModel.AuditInfoList.Count > 0)
            {
                foreach (AuditInfoModel itemAudit in endaccountDetailModel.AuditInfoList)
                {
                    // Error_Rate * 10 > 2 means a rate strictly above 0.2. A rate of 0.25 gives
                    // 2.5 and requires Check_Info, while 0.2 gives 2 and does not. An item that
                    // has feedback but a Check_State parsing to 0 (including unparsable values)
                    // sets bSmall10, which later forces REVIEW_STATE to 1.
                    if (itemAudit.Error_Rate * 10 > 2)
                    {
                        if (string.IsNullOrWhiteSpace(itemAudit.Check_Info))
                        {
                            errorMsg = "请填写稽核异常反馈后，保存结账信息！";
                            return false;
                        }
                        else
                        {
                            if (itemAudit.Check_State.TryParseToDecimal(0) == 0)
                            {
                                bSmall10 = true;
                            }
                        }
                    }
                }
            }

            ENDACCOUNT t_endaccount = new ENDACCOUNT(transaction);
            RTBUSINESSLIMIT t_RtBusiness = new RTBUSINESSLIMIT(transaction);
            // These limit rows for this service area and shop are read once and act as switches. A
            // row with DATA_TYPE 2010 and DATA_VALUE 2000 skips the unchecked-history check. A row
            // with DATA_TYPE 2012 and DATA_VALUE 2000 skips the mobile-payment check.
            DataTable dtRtBusiness = t_RtBusiness.FillDataTable("WHERE SERVERPART_ID = " + endaccountDetailModel.Serverpart_Id + " AND SHOPCODE = '" + (endaccountDetailModel.ServerpartShop_Code ?? "").Replace("'", "''") + "'");

            //判断是否存在没稽核的情况
            if (dtRtBusiness.Select("DATA_TYPE = 2010 AND DATA_VALUE = 2000").Length == 0)
            {
                // Finds rows in the temp view for the same service area, across all shops, that
                // have TRANSFER_TYPE 0 and no CHECK_INFO and are dated before this record's
                // Statistics_Date. Any such row blocks this verification.
                string sql = @"SELECT 
                        SHOPNAME,STATISTICS_DATE AS ENDACCOUNT_DATE,
                        TO_CHAR(STATISTICS_DATE,'YYYY/MM/DD') AS STATISTICSDATE 
                    FROM 
                        HIGHWAY_SELLDATA.V_ENDACCOUNT_TEMP 
                    WHERE 
                        CHECK_INFO IS NULL AND SERVERPART_ID = {0} AND TRANSFER_TYPE = 0 AND 
                        STATISTICS_DATE < TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS')";
                sql = string.Format(sql,
                    endaccountDetailModel.Serverpart_Id,
                    Convert.ToString(endaccountDetailModel.Statistics_Date).Replace("'", "''"));
                DataTable dtUncheckData = t_endaccount.ExecuteDataTable(sql);
                if (dtUncheckData.Rows.Count > 0)
                {
                    // STATISTICSDATE is text in YYYY/MM/DD form, so sorting it as text also sorts
                    // by date, and row 0 is the earliest. The message names that row's date and
                    // shop and the total row count.
                    DataRow dtR = dtUncheckData.Select("", "STATISTICSDATE")[0];
                    errorMsg = dtR["STATISTICSDATE"].ToString().Split(' ')[0]
                        + "起" + dtR["SHOPNAME"].ToString()
                        + "等共有" + dtUncheckData.Rows.Count + "条未完成数据校验的结账信息，请先完成数据校验后进行本次账期的校验！";
                    return false;
                }
            }
            //判断是否存在营收不符的情况
            if ((endaccountDetailModel.TotalSell_Amount + endaccountDetailModel.Correct_TotalAmount) != endaccountDetailModel.Revenue_Amount)
            {
                // The revenue check passes if TotalSell_Amount + Correct_TotalAmount equals
                // Revenue_Amount, or if adding SaleCorrect_Amount makes it equal. For example,
                // with 1000 + 0 against 1050, a SaleCorrect_Amount of 50 passes and 40 fails.
                if ((endaccountDetailModel.TotalSell_Amount + endaccountDetailModel.Correct_TotalAmount + endaccountDetailModel.SaleCorrect_Amount) != endaccountDetailModel.Revenue_Amount)
                {
                    errorMsg = "校验失败，日结营收信息不符，请先进行流水冲正处理...";
                    return false;
                }
            }
            //判断是否存在移动支付不符的情况
            if (!str_checkoutName.Contains("【扫码】") && !str_checkoutName.Contains("【接口】") && !string.IsNullOrWhiteSpace(endaccountDetailModel.ServerpartShop_Code))
            {
                // This check runs only for shops that are not scan or interface checkouts and have
                // a shop code. The shop row must also exist and have TRANSFER_TYPE null or 0. If
                // the shop is not found, the check is skipped.
                SERVERPARTSHOP t_serverPartShop = new SERVERPARTSHOP(transaction);
                t_serverPartShop.AddSearchParameter("SERVERPART_ID", endaccountDetailModel.Serverpart_Id);
                t_serverPartShop.AddSearchParameter("SHOPCODE", endaccountDetailModel.ServerpartShop_Code);
                if (t_serverPartShop.Search())
                {
                    if ((t_serverPartShop.TRANSFER_TYPE == null || t_serverPartShop.TRANSFER_TYPE == 0))
                    {
                        if (dtRtBusiness.Select("DATA_TYPE = 2012 AND DATA_VALUE = 2000").Length == 0)
                        {
                            // Compares FactAmount_Mobilepayment + Correct_Account with
                            // MobilePay_Amount + Correct_MobilePayAmount, and any difference fails
                            // the check.
                            if ((endaccountDetailModel.FactAmount_Mobilepayment + endaccountDetailModel.Correct_Account) != (endaccountDetailModel.MobilePay_Amount + endaccountDetailModel.Correct_MobilePayAmount))
                            {
                                errorMsg = "校验失败，移动支付金额与系统不一致，请先进行流水冲正处理...";
                                return false;
                            }
                        }
                    }
                }
            }

            t_endaccount.ENDACCOUNT_ID = endaccountDetailModel.Endaccount_Id;
            // If no record has this id, the method falls through to return false with errorMsg
            // left unchanged.
            if (t_endaccount.Select())
            {
                // The model's decimal figures are copied onto the entity as doubles, and CASHPAY
                // takes Revenue_Amount.
                t_endaccount.CASHPAY = (double)endaccountDetailModel.Revenue_Amount;
                t_endaccount.DIFFERENCE_REASON = endaccountDetailModel.Description_Info;
                t_endaccount.SELLCOUNT_SALE = (double?)endaccountDetailModel.SellCount_Sale;
                t_endaccount.FACTAMOUNT_SALE = (double?)endaccountDetailModel.FactAmount_Sale;
                t_endaccount.SELLCOUNT_CIGARETTE = (double?)endaccountDetailModel.SellCount_Cigarette;
                t_endaccount.FACTAMOUNT_CIGARETTE = (double?)endaccountDetailModel.FactAmount_Cigarette;
                t_endaccount.TICKET_COUNT = (double?)endaccountDetailModel.TicketCount_Mobilepayment;
                t_endaccount.FACT_AMOUNT = (double?)endaccountDetailModel.FactAmount_Mobilepayment;
                t_endaccount.CORRECT_AMOUNT = (double?)endaccountDetailModel.Correct_TotalAmount;
                t_endaccount.CASH_CORRECT = (double)endaccountDetailModel.Correct_CashAmount;
                t_endaccount.MOBILE_CORRECT = (double)endaccountDetailModel.Correct_MobilePayAmount;
                t_endaccount.SALE_CORRECT = (double)endaccountDetailModel.Correct_Account;
                t_endaccount.SELLCOUNT = (double?)endaccountDetailModel.SaleCorrect_Count;
                t_endaccount.FACTAMOUNT = (double?)endaccountDetailModel.SaleCorrect_Amount;
                t_endaccount.CHECK_COUNT = endaccountDetailModel.Audit_Count;
                // An existing description staff name and date are kept. They are filled only when
                // empty, so a second verification keeps the first verifier.
                if (t_endaccount.DESCRIPTION_STAFF == null || t_endaccount.DESCRIPTION_STAFF == "")
                {
                    t_endaccount.DESCRIPTION_STAFF = StaffName;
                }
                if (!t_endaccount.DESCRIPTION_DATE.HasValue)
                {
                    t_endaccount.DESCRIPTION_DATE = DateTime.Now; //更新说明日期
                }
                // Sets CHECK_INFO, so the record no longer has the null CHECK_INFO that the
                // unchecked-history query looks for.
                t_endaccount.CHECK_INFO = "Checked";
                // Review is only considered when TotalSell_Amount is nonzero. Otherwise
                // REVIEW_STATE keeps its loaded value.
                if (endaccountDetailModel.TotalSell_Amount != 0)
                {
                    // Any one condition flags the record for review. For example,
                    // Difference_Amount 5 on Cash_Amount 1000 gives 0.005 > 0.003, which flags it.
                    // A negative difference also flags it, and so does a positive one that pushes
                    // TotalSell_Amount above Revenue_Amount.
                    if (bSmall10 || endaccountDetailModel.TotalSell_Amount > endaccountDetailModel.Revenue_Amount || Math.Abs(endaccountDetailModel.Difference_Amount / endaccountDetailModel.Cash_Amount) > 0.003M
                    || (endaccountDetailModel.Difference_Amount < 0) || (endaccountDetailModel.Difference_Amount > 0 && (endaccountDetailModel.TotalSell_Amount + endaccountDetailModel.Difference_Amount) > endaccountDetailModel.Revenue_Amount))
                    {
                        t_endaccount.REVIEW_STATE = 1; //复核标志：0表示未复核，1表示需要复核，2表示已通过复核
                    }
                }

                // The modify log is written from the modified entity before Update.
                ENDACCOUNT.SaveModifyLog(transaction, t_endaccount, StaffId, StaffName);
                t_endaccount.Update();
                CopyFromHostToTemp(t_endaccount);

                // DESCRIPTION_STAFF may have just been set to StaffName above. Records whose staff
                // name contains "【补】" get no business log.
                if (!str_checkoutName.Contains("【扫码】") && !str_checkoutName.Contains("【接口】") && !t_endaccount.DESCRIPTION_STAFF.Contains("【补】") && !string.IsNullOrWhiteSpace(t_endaccount.SHOPCODE))
                {
                    SERVERPARTSHOP t_serverPartShop = new SERVERPARTSHOP(transaction);
                    t_serverPartShop.AddSearchParameter("SERVERPART_ID", t_endaccount.SERVERPART_ID);
                    t_serverPartShop.AddSearchParameter("SHOPCODE", t_endaccount.SHOPCODE);
                    if (t_serverPartShop.Search())
                    {
                        if ((t_serverPartShop.TRANSFER_TYPE == null || t_serverPartShop.TRANSFER_TYPE == 0))
                        {
                            BusinessLogModel businessLog = new BusinessLogModel();
                            businessLog.BusinessLog_Type = 100000;
                            businessLog.Business_ID = t_endaccount.ENDACCOUNT_ID;
                            businessLog.Table_Name = "T_ENDACCOUNT";
                            businessLog.Owner_Name = "HIGHWAY_SELLDATA";
                            // UniqueCode joins service area, shop, date, machine, cash amount and
                            // shop trade with "|".
                            businessLog.UniqueCode = t_endaccount.SERVERPARTCODE + "|" + t_endaccount.SHOPCODE + "|" + t_endaccount.ENDACCOUNT_DATE.ToString() + "|" + t_endaccount.MACHINECODE + "|" + t_endaccount.CASHPAY.ToString() + "|" + t_serverPartShop.SHOPTRADE;
                            businessLog.ServerpartCode = t_endaccount.SERVERPARTCODE;
                            businessLog.ShopCode = t_endaccount.SHOPCODE;
                            businessLog.MachineCode = t_endaccount.MACHINECODE;
                            businessLog.BusinessType = t_serverPartShop.SHOPTRADE.TryParseToInt(0);
                            businessLog.Sale_Amount = t_endaccount.FACTAMOUNT_SALE;
                            businessLog.Cashpay_Amount = t_endaccount.CASHPAY;
                            businessLog.Endaccount_ID = t_endaccount.ENDACCOUNT_ID;
                            // The record date becomes a 14-digit yyyyMMddHHmmss number, with 0 if
                            // parsing fails.
                            businessLog.Statistics_Date = t_endaccount.ENDACCOUNT_DATE.Value.ToString("yyyyMMddHHmmss").TryParseToLong(0);
                            // Earlier log rows for this endaccount are deleted first, so
                            // re-verifying leaves a single entry.
                            string strDel_SQL = "DELETE FROM PLATFORM_FRAMEWORK.T_BUSINESSLOG WHERE BUSINESS_ID = " + t_endaccount.ENDACCOUNT_ID + " AND TABLE_NAME = 'T_ENDACCOUNT' AND OWNER_NAME = 'HIGHWAY_SELLDATA'";
                            new User(transaction).ExecuteNonQuery(strDel_SQL);
                            if (str_checkoutName.Contains("【扫】"))
                            {
                                businessLog.BusinessLog_Content = "【扫】" + businessLog.BusinessLog_Content;
                            }
                            // If FactAmount_Sale matches neither TotalSell_Amount nor
                            // Revenue_Amount, the logged sale amount has CORRECT_AMOUNT +
                            // FACTAMOUNT subtracted and is marked inconsistent and unchecked. With
                            // nullable doubles, a null in any term makes the result null.
                            if (endaccountDetailModel.FactAmount_Sale != endaccountDetailModel.TotalSell_Amount && endaccountDetailModel.FactAmount_Sale != endaccountDetailModel.Revenue_Amount)
                            {
                                businessLog.Sale_Amount = businessLog.Sale_Amount - (t_endaccount.CORRECT_AMOUNT + t_endaccount.FACTAMOUNT);
                                businessLog.Data_Consistency = 0;
                                businessLog.Check_State = 0;
                            }
                            else if (t_serverPartShop.INSALES_TYPE == 1)
                            {
                                // The amounts are consistent, but shops with INSALES_TYPE 1 are
                                // still logged as unchecked.
                                businessLog.Data_Consistency = 1;
                                businessLog.Check_State = 0;
                            }
                            else
                            {
                                businessLog.Data_Consistency = 1;
                                businessLog.Check_State = 1;
                            }
                            // Appends service area, shop, date, machine, sale amount and received
                            // amount, after any "【扫】" prefix.
                            businessLog.BusinessLog_Content += t_endaccount.SERVERPART_NAME + t_endaccount.SHOPNAME + "【" + t_endaccount.ENDACCOUNT_DATE.ToString()
                                + "】" + t_endaccount.MACHINECODE + "，单品销售金额：" + businessLog.Sale_Amount + "，实收金额：" + businessLog.Cashpay_Amount;
                            BusinessLogHelper.RecordBusinessLog(transaction, businessLog);
                        }
                    }
                }

                // True is returned only after the record has been updated and copied, and any log
                // has been recorded.
                return true;
            }
            return false;
        }
    }
}
