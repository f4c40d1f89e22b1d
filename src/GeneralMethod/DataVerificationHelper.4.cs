/*
 * Saves a reconciliation correction for one day-end record and pushes it into the sales data.
 * SaveCorrectData checks that the submitted amounts balance and loads the day-end record by its
 * encrypted id. It then creates or updates up to three correction rows in the supplement table,
 * each tagged with that id. Next it writes any changed correction totals back to the day-end
 * record, logging the change, and finally calls ImportSaleData to create or update one summary
 * sales row carrying the total correction. Every entity and raw SQL statement runs on the caller's
 * transaction, which neither method commits.
 */
using HZQR.Common;
using MathNet.Numerics.Statistics;
using SuperMap.RealEstate.FrameWork.Business;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 对账监控系统校正数据预览
    /// </summary>
    public partial class DataVerificationHelper
    {
        /// <summary>
        /// 保存校正数据
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="supplementModel">冲正数据</param>
        /// <param name="StaffId">员工Id</param>
        /// <param name="StaffName">员工名称</param>
        /// <param name="errorMsg">错误消息</param>
        /// <returns></returns>
        public static bool SaveCorrectData(Transaction transaction, Model.SupplementModel supplementModel, int? StaffId, string StaffName, ref string errorMsg)
        {
            // Counts how many day-end fields differ from the submitted values; the log and Update
            // further down run only when it is above zero.
            int count = 0;

            // The encrypted id is both the lookup key for the day-end record and the TICKETCODE
            // stamped on every correction row, so nothing can proceed without it.
            if (string.IsNullOrEmpty(supplementModel.EndaccountId_Encrypt))
            {
                errorMsg = "保存失败，请传入日结账期加密内码！";
                return false;
            }

            //金额必须吻合
            if (supplementModel.Cashier_Mobilepayment + supplementModel.Correct_MobilePayAmount != supplementModel.FactAmount_Mobilepayment + supplementModel.Account_Correct ||
                supplementModel.Correct_TotalAmount + supplementModel.SaleCorrect_Amount != supplementModel.Revenue_Amount - supplementModel.TotalSell_Amount ||
                supplementModel.Correct_TotalAmount != supplementModel.Correct_CashAmount + supplementModel.Correct_MobilePayAmount)
            {
                // The three checks mean the mobile correction must cover the mobile gap, the total
                // correction must split exactly into cash plus mobile, and total plus sale
                // correction must equal revenue minus sales. Example: cashier mobile 100 +
                // correction 5 = actual mobile 103 + account difference 2; cash 3 + mobile 5 =
                // total 8; total 8 + sale correction 2 = revenue 510 − sales 500.
                errorMsg = "保存失败，冲正金额与实际不符，请确认冲正金额后点击保存！";
                return false;
            }

            // Entity bound to the caller's transaction, so its Select and Update take part in the
            // same unit of work as the supplement writes.
            SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT endaccount = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction);

            endaccount.ENDACCOUNT_ID_Encrypt = supplementModel.EndaccountId_Encrypt;
            // Select loads the record whose encrypted id was set just above. When it is found, the
            // supplement query fetches rows with the same serverpart, a TICKETCODE equal to the
            // encrypted id and no COMMODITY_ID, which matches the correction rows inserted below.
            if (endaccount.Select() == true)
            {
                //先取出原数据，判断冲正金额是否变化
                List<SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT> listSupplement = new SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT(transaction).FillCollection($"WHERE SERVERPART_ID = {endaccount.SERVERPART_ID.ToString()} AND TICKETCODE = '{supplementModel.EndaccountId_Encrypt.Replace("'", "''")}' AND COMMODITY_ID IS NULL", null);
                //移动冲正
                if (listSupplement.Exists(o => o.COMMODITY_DESC == "移动冲正" && o.FACTAMOUNT.TryParseToDecimal() != supplementModel.Correct_MobilePayAmount))
                {
                    // Reached only when a mobile row exists and its stored amount differs from the
                    // new one, so Find cannot return null here. The row is overwritten even when
                    // the new amount is 0, leaving a valid zero-amount row in place instead of
                    // deleting it.
                    SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT supplement = listSupplement.Find(o => o.COMMODITY_DESC == "移动冲正");

                    supplement.SELLPRICE = (double?)supplementModel.Correct_MobilePayAmount;
                    supplement.FACTAMOUNT = (double?)supplementModel.Correct_MobilePayAmount;
                    supplement.SELLDESC = supplementModel.MobileCorrect_Desc;
                    // The query above does not filter on VALID, so a previously invalidated row is
                    // found and switched back on here.
                    supplement.VALID = 1;
                    supplement.Update();
                }
                else
                {
                    // The else branch covers two cases: no mobile row exists, or the existing row
                    // already holds the same amount. Only the first case with a non-zero amount
                    // inserts. Example: stored 5, new 5 falls through and writes nothing; no row
                    // and new 0 also writes nothing.
                    if (supplementModel.Correct_MobilePayAmount != 0) //冲正金额发生了变化
                    {
                        //无记录，新增
                        if (!listSupplement.Exists(o => o.COMMODITY_DESC == "移动冲正"))
                        {
                            // The new row copies the day-end record's serverpart, shop, machine
                            // and date so it falls in the same settlement period. It uses count 1,
                            // price equal to the amount and no discount, so quantity × price
                            // equals the correction.
                            SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT supplement = new SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT(transaction);

                            supplement.ResetProperty(); //必须重置，不使用默认值

                            supplement.COMMODITY_NAME = "补充销售流水";
                            supplement.OPERATE_DATE = System.DateTime.Now;
                            supplement.SERVERPART_ID = endaccount.SERVERPART_ID;
                            supplement.SERVERPART_NAME = endaccount.SERVERPART_NAME;
                            supplement.PROVINCE_CODE = endaccount.PROVINCE_CODE;
                            supplement.SELLDATA_DATE = endaccount.ENDACCOUNT_DATE;
                            supplement.SERVERPARTCODE = endaccount.SERVERPARTCODE;
                            supplement.SHOPCODE = endaccount.SHOPCODE;
                            supplement.SHOPNAME = endaccount.SHOPNAME;
                            supplement.MACHINECODE = endaccount.MACHINECODE;
                            supplement.TICKETCODE = supplementModel.EndaccountId_Encrypt;
                            supplement.SELLCOUNT = 1;
                            supplement.SELLPRICE = (double?)supplementModel.Correct_MobilePayAmount;
                            supplement.OFFPRICE = 0;
                            supplement.FACTAMOUNT = (double?)supplementModel.Correct_MobilePayAmount;
                            supplement.VALID = 1;

                            supplement.COMMODITY_DESC = "移动冲正";
                            supplement.SELLDESC = supplementModel.MobileCorrect_Desc;

                            supplement.Insert();
                        }
                    }
                }
                //到账实差
                if (listSupplement.Exists(o => o.COMMODITY_DESC == "到账实差" && o.FACTAMOUNT.TryParseToDecimal() != supplementModel.Account_Correct))
                {
                    // Same update rule as the mobile row. The account-difference row takes its
                    // description from the mobile correction text, not a separate field.
                    SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT supplement = listSupplement.Find(o => o.COMMODITY_DESC == "到账实差");

                    supplement.SELLPRICE = (double?)supplementModel.Account_Correct;
                    supplement.FACTAMOUNT = (double?)supplementModel.Account_Correct;
                    supplement.VALID = 1;
                    supplement.SELLDESC = supplementModel.MobileCorrect_Desc;
                    supplement.Update();
                }
                else
                {
                    if (supplementModel.Account_Correct != 0)
                    {
                        //无记录，新增
                        if (!listSupplement.Exists(o => o.COMMODITY_DESC == "到账实差"))
                        {
                            // Filled with the same fields as the mobile insert, but without the
                            // ResetProperty call that the mobile branch makes first.
                            SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT supplement = new SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT(transaction);

                            supplement.COMMODITY_NAME = "补充销售流水";
                            supplement.SERVERPART_ID = endaccount.SERVERPART_ID;
                            supplement.SERVERPART_NAME = endaccount.SERVERPART_NAME;
                            supplement.PROVINCE_CODE = endaccount.PROVINCE_CODE;
                            supplement.OPERATE_DATE = System.DateTime.Now;
                            supplement.SELLDATA_DATE = endaccount.ENDACCOUNT_DATE;
                            supplement.SERVERPARTCODE = endaccount.SERVERPARTCODE;
                            supplement.SHOPCODE = endaccount.SHOPCODE;
                            supplement.SHOPNAME = endaccount.SHOPNAME;
                            supplement.MACHINECODE = endaccount.MACHINECODE;
                            supplement.TICKETCODE = supplementModel.EndaccountId_Encrypt;
                            supplement.SELLCOUNT = 1;
                            supplement.SELLPRICE = (double?)supplementModel.Account_Correct;
                            supplement.OFFPRICE = 0;
                            supplement.FACTAMOUNT = (double?)supplementModel.Account_Correct;
                            supplement.VALID = 1;

                            supplement.COMMODITY_DESC = "到账实差";
                            supplement.SELLDESC = supplementModel.MobileCorrect_Desc;

                            supplement.Insert();
                        }
                    }
                }
                //现金冲正
                if (listSupplement.Exists(o => o.COMMODITY_DESC == "现金冲正" && o.FACTAMOUNT.TryParseToDecimal() != supplementModel.Correct_CashAmount))
                {
                    // Cash correction follows the same update-or-insert rule and is the only row
                    // that uses the cash description text.
                    SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT supplement = listSupplement.Find(o => o.COMMODITY_DESC == "现金冲正");

                    supplement.SELLPRICE = (double?)supplementModel.Correct_CashAmount;
                    supplement.FACTAMOUNT = (double?)supplementModel.Correct_CashAmount;
                    supplement.VALID = 1;
                    supplement.SELLDESC = supplementModel.CashCorrect_Desc;
                    supplement.Update();
                }
                else
                {
                    if (supplementModel.Correct_CashAmount != 0)
                    {
                        //无记录，新增
                        if (!listSupplement.Exists(o => o.COMMODITY_DESC == "现金冲正"))
                        {
                            SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT supplement = new SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT(transaction);

                            supplement.COMMODITY_NAME = "补充销售流水";
                            supplement.SERVERPART_ID = endaccount.SERVERPART_ID;
                            supplement.SERVERPART_NAME = endaccount.SERVERPART_NAME;
                            supplement.PROVINCE_CODE = endaccount.PROVINCE_CODE;
                            supplement.OPERATE_DATE = System.DateTime.Now;
                            supplement.SELLDATA_DATE = endaccount.ENDACCOUNT_DATE;
                            supplement.SERVERPARTCODE = endaccount.SERVERPARTCODE;
                            supplement.SHOPCODE = endaccount.SHOPCODE;
                            supplement.SHOPNAME = endaccount.SHOPNAME;
                            supplement.MACHINECODE = endaccount.MACHINECODE;
                            supplement.TICKETCODE = supplementModel.EndaccountId_Encrypt;
                            supplement.SELLCOUNT = 1;
                            supplement.SELLPRICE = (double?)supplementModel.Correct_CashAmount;
                            supplement.OFFPRICE = 0;
                            supplement.FACTAMOUNT = (double?)supplementModel.Correct_CashAmount;
                            supplement.VALID = 1;

                            supplement.COMMODITY_DESC = "现金冲正";
                            supplement.SELLDESC = supplementModel.CashCorrect_Desc;

                            supplement.Insert();
                        }
                    }
                }

                // CASHPAY is overwritten with the submitted revenue whenever they differ. Example:
                // stored 480, revenue 510 → set to 510 and count becomes 1.
                if (endaccount.CASHPAY.TryParseToDecimal() != supplementModel.Revenue_Amount)
                {
                    endaccount.CASHPAY = (double?)supplementModel.Revenue_Amount;
                    count++;
                }

                // A null stored value always counts as a change, so the field ends up holding an
                // explicit number, even 0.
                if (endaccount.MOBILE_CORRECT == null || endaccount.MOBILE_CORRECT.TryParseToDecimal() != supplementModel.Correct_MobilePayAmount)
                {
                    endaccount.MOBILE_CORRECT = (double?)supplementModel.Correct_MobilePayAmount;
                    count++;
                }

                if (endaccount.SALE_CORRECT == null || endaccount.SALE_CORRECT.TryParseToDecimal() != supplementModel.Account_Correct)
                {
                    endaccount.SALE_CORRECT = (double?)supplementModel.Account_Correct;
                    count++;
                }

                if (endaccount.CASH_CORRECT == null || endaccount.CASH_CORRECT.TryParseToDecimal() != supplementModel.Correct_CashAmount)
                {
                    endaccount.CASH_CORRECT = (double?)supplementModel.Correct_CashAmount;
                    count++;
                }

                // After this check CORRECT_AMOUNT always has a value, either kept or just set. The
                // .Value read in the ImportSaleData call below depends on that.
                if (endaccount.CORRECT_AMOUNT == null || endaccount.CORRECT_AMOUNT.TryParseToDecimal() != supplementModel.Correct_TotalAmount)
                {
                    endaccount.CORRECT_AMOUNT = (double?)supplementModel.Correct_TotalAmount;
                    count++;
                }

                // Logging, Update and the copy run only when at least one field changed.
                // ImportSaleData below runs on every successful save, even when nothing changed.
                if (count > 0)
                {
                    // The log is written before Update persists the changed fields; StaffId and
                    // StaffName are used only here.
                    SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT.SaveModifyLog(transaction, endaccount, StaffId, StaffName); //总量销售日结账期日志
                    endaccount.Update();


                    //将日结账期信息回刷到分库分表
                    EndaccountHelper.CopyFromHostToTemp(endaccount);
                }

                //录入销售数据
                ImportSaleData(transaction, endaccount.ENDACCOUNT_STARTDATE.ToString(), endaccount.ENDACCOUNT_DATE.ToString(), endaccount.SERVERPARTCODE, endaccount.SHOPCODE, endaccount.MACHINECODE,
                    (double)endaccount.CORRECT_AMOUNT.Value);
            }
            else
            {
                // No supplement or day-end writes happen on this path, because they all sit inside
                // the found branch.
                errorMsg = "保存失败，日结账期不存在！";
                return false;
            }

            // Success means the correction rows, the day-end record and the sales summary row have
            // been written on the transaction. Committing is left to the caller.
            return true;
        }

        /// <summary>
        /// 换成总量销售数据字典项
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EndaccountStartDate"></param>
        /// <param name="EndaccountDate"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="CorrectAmount"></param>
        public static void ImportSaleData(Transaction transaction, string EndaccountStartDate, string EndaccountDate, string ServerpartCode, string ShopCode, string MachineCode,
            double CorrectAmount)
        {
            // The entity is used only to run raw SQL on the shared transaction; none of its
            // properties are set.
            SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT supplement = new SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT(transaction);

            // Null inputs become empty strings, and single quotes are doubled so each value stays
            // inside its quoted SQL literal. The two date strings must match the 'YYYY/MM/DD
            // HH24:MI:SS' mask used by TO_DATE below, or the database will reject them.
            EndaccountStartDate = (EndaccountStartDate ?? "").Replace("'", "''");
            EndaccountDate = (EndaccountDate ?? "").Replace("'", "''");
            ServerpartCode = (ServerpartCode ?? "").Replace("'", "''");
            ShopCode = (ShopCode ?? "").Replace("'", "''");
            MachineCode = (MachineCode ?? "").Replace("'", "''");

            //先update，没有数据再insert
            string sql = string.Format(@"SELECT 1 FROM HIGHWAY_EXCHANGE.T_COMMODITYSALE 
                WHERE COMMODITY_CODE = '00000000' AND COMMODITY_NAME = '单品冲正流水' AND  
                    SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND
                    ENDDATE = TO_DATE('{3}', 'YYYY/MM/DD HH24:MI:SS')", ServerpartCode, ShopCode, MachineCode, EndaccountDate);

            // Looks for an existing summary row keyed by the fixed commodity code '00000000', the
            // fixed name, serverpart, shop, machine and end date. The start date is not part of
            // the key.
            DataTable dt = supplement.ExecuteDataTable(sql, null, 0, 0);

            // An existing row means only its total sales amount is replaced with CorrectAmount, so
            // repeated saves overwrite the figure rather than adding to it.
            if (dt.Rows.Count > 0)
            {
                sql = string.Format(@"UPDATE HIGHWAY_EXCHANGE.T_COMMODITYSALE 
                    SET TOTALSELLAMOUNT = {4} 
                    WHERE COMMODITY_CODE = '00000000' AND COMMODITY_NAME = '单品冲正流水' AND  
                        SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND
                        ENDDATE = TO_DATE('{3}', 'YYYY/MM/DD HH24:MI:SS')", ServerpartCode, ShopCode, MachineCode, EndaccountDate, CorrectAmount);

                supplement.ExecuteNonQuery(sql, null);

                // The _TEMP table gets the same update with the same key. If no matching row
                // exists there, the statement changes nothing, and the insert branch below writes
                // only to the main table.
                sql = string.Format(@"UPDATE HIGHWAY_EXCHANGE.T_COMMODITYSALE_TEMP 
                    SET TOTALSELLAMOUNT = {4} 
                    WHERE COMMODITY_CODE = '00000000' AND COMMODITY_NAME = '单品冲正流水' AND  
                        SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND
                        ENDDATE = TO_DATE('{3}', 'YYYY/MM/DD HH24:MI:SS')", ServerpartCode, ShopCode, MachineCode, EndaccountDate, CorrectAmount);

                supplement.ExecuteNonQuery(sql, null);
            }
            else
            {
                // Inserts one row with an id from the sequence, the fixed type, code, barcode and
                // name, ticket and item counts of 1, the correction as total sales and 0 discount.
                // Placeholders {5} to {12} map in order to the literal arguments after
                // MachineCode.
                sql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE (
                        COMMODITYSALE_ID,STARTDATE,ENDDATE,SERVERPARTCODE,SHOPCODE,MACHINECODE,
                        COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_BARCODE,COMMODITY_NAME,
                        TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT) 
                    VALUES (HIGHWAY_EXCHANGE.SEQ_COMMODITYSALE.NEXTVAL,
                        TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),
                        '{2}','{3}','{4}','{5}','{6}','{7}','{8}',{9},{10},{11},{12})", EndaccountStartDate, EndaccountDate,
                        ServerpartCode, ShopCode, MachineCode, "统一定价类", "00000000", "00000000", "单品冲正流水", 1, 1, CorrectAmount, 0);
                supplement.ExecuteNonQuery(sql, null);

            }
        }

    }
}
