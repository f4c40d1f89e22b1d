/*
 * Copies one reimbursement workflow instance from the Running business tables into the Storage
 * ones, which the comment above the method calls archiving. It first fills the running bill's
 * empty signer fields from the running approval records. It then rebuilds the stored approvals,
 * opinions, bill and bill details from their running rows and sets the bill total. It adds an
 * archive record and finally replaces the stored instance row. Every read and write uses the
 * caller's transaction, and nothing here catches exceptions, so committing or rolling back is the
 * caller's job.
 */
using System;

using System.Data;





using SuperMap.RealEstate.ServiceModel;
using Business = SuperMap.RealEstate.HighWay.Running.Business;
namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        //归档
        public static bool PutInStorageFinance(int HIGHWAYPROINST_ID, Transaction _Transaction)
        {
            // Only decides whether the running bill needs an Update after signer names are filled
            // in; it does not affect the return value.
            bool flag = false;
            // The running instance must exist, otherwise nothing at all is copied and the method
            // still returns true.
            Business.HIGHWAYPROINST VProInfo = new Business.HIGHWAYPROINST(_Transaction);
            VProInfo.HIGHWAYPROINST_ID = HIGHWAYPROINST_ID;
            if (VProInfo.Select())
            {
                // The running bill is looked up by instance ID; if none is found, only the
                // instance row itself is copied further down.
                Business.EXPENSEBILL VsBill = new Business.EXPENSEBILL(_Transaction);
                VsBill.AddSearchParameter("HIGHWAYPROINST_ID", HIGHWAYPROINST_ID);
                if (VsBill.Search())//存在该报销项目
                {
                    // Each approval record fills at most one signer field, chosen by its type
                    // code; codes other than the five listed are ignored.
                    foreach (Business.APPROVED approved in (new Business.APPROVED(_Transaction)).FillCollection("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString()))
                    {
                        switch (approved.Approved_Type)
                        {
                            case 1010://申请
                                // A field is only filled while it is still null, so an existing
                                // name is never overwritten and, among several approvals of one
                                // type, the first one returned wins; for example, types 1010 and
                                // 1030 with FINANCE_STAFF already set only fill APPLY_STAFF.
                                if (VsBill.APPLY_STAFF == null)
                                {
                                    VsBill.APPLY_STAFF = approved.Approved_Staff;
                                    flag = true;
                                }
                                break;
                            case 1020://部门负责人
                                if (VsBill.DEPARTMENT_HEAD == null)
                                {
                                    VsBill.DEPARTMENT_HEAD = approved.Approved_Staff;
                                    flag = true;
                                }
                                break;
                            case 1030://财务人员
                                if (VsBill.FINANCE_STAFF == null)
                                {
                                    VsBill.FINANCE_STAFF = approved.Approved_Staff;
                                    flag = true;
                                }
                                break;
                            case 1040://滞纳金负责人
                                if (VsBill.STAGNATE_MANAGER == null)
                                {
                                    VsBill.STAGNATE_MANAGER = approved.Approved_Staff;
                                    flag = true;
                                }
                                break;
                            case 1050://总经理
                                if (VsBill.SERVERPART_MANAGER == null)
                                {
                                    VsBill.SERVERPART_MANAGER = approved.Approved_Staff;
                                    flag = true;
                                }
                                break;
                        }
                    }
                    // Writes the running bill back only if at least one signer field was filled.
                    if (flag)
                    {
                        VsBill.Update();
                    }
                    // Stored approvals for this instance are cleared first, so after the copy loop
                    // they match the running approvals row for row.
                    if ((new SuperMap.RealEstate.HighWay.Storage.Business.APPROVED(_Transaction)).GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString()) > 0)
                    {
                        (new SuperMap.RealEstate.HighWay.Storage.Business.APPROVED(_Transaction)).ExecuteNonQuery("DELETE FROM T_APPROVED WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString());
                    }
                    foreach (SuperMap.RealEstate.HighWay.Running.Business.APPROVED item in new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(_Transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString()))
                    {
                        SuperMap.RealEstate.HighWay.Storage.Business.APPROVED addItem = new SuperMap.RealEstate.HighWay.Storage.Business.APPROVED(_Transaction);
                        addItem.CopyFrom(item, true);
                        addItem.Insert();
                    }
                    // Opinions follow the same clear-then-copy pattern as approvals.
                    if ((new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(_Transaction)).GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString()) > 0)
                    {
                        (new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(_Transaction)).ExecuteNonQuery("DELETE FROM T_ACTINSTOPINION WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString());
                    }
                    foreach (SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION item in new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(_Transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString()))
                    {
                        SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION addItem = new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(_Transaction);
                        addItem.CopyFrom(item, true);
                        addItem.Insert();
                    }

                    
                    // The stored bill is matched by the running bill's ID, not by instance ID.
                    SuperMap.RealEstate.HighWay.Storage.Business.EXPENSEBILL EXPENSEBILL = new SuperMap.RealEstate.HighWay.Storage.Business.EXPENSEBILL(_Transaction);
                    EXPENSEBILL.EXPENSEBILL_ID = VsBill.EXPENSEBILL_ID;
                    // An existing stored bill is deleted and reinserted from the running bill
                    // rather than updated in place; ResetProperty clears the loaded values before
                    // CopyFrom.
                    if (EXPENSEBILL.Select())
                    {
                        EXPENSEBILL.Delete();
                        EXPENSEBILL.ResetProperty();
                        EXPENSEBILL.CopyFrom(VsBill, true);
                        EXPENSEBILL.Insert();
                        // Each running detail replaces any stored detail with the same ID or is
                        // inserted fresh, so stored details end up holding the running values.
                        foreach (Business.EXPENSEDETAIL EXPENSEDETAIL in new Business.EXPENSEDETAIL(_Transaction).FillCollection("WHERE EXPENSEBILL_ID = " + VsBill.EXPENSEBILL_ID))
                        {
                            SuperMap.RealEstate.HighWay.Storage.Business.EXPENSEDETAIL EXPENSEDETAILnew = new SuperMap.RealEstate.HighWay.Storage.Business.EXPENSEDETAIL(_Transaction);
                            EXPENSEDETAILnew.EXPENSEDETAIL_ID = EXPENSEDETAIL.EXPENSEDETAIL_ID;
                            if (EXPENSEDETAILnew.Select())
                            {
                                EXPENSEDETAILnew.Delete();
                                EXPENSEDETAILnew.ResetProperty();
                                EXPENSEDETAILnew.CopyFrom(EXPENSEDETAIL, true);
                                EXPENSEDETAILnew.Insert();
                            }
                            else
                            {
                                EXPENSEDETAILnew.ResetProperty();
                                EXPENSEDETAILnew.CopyFrom(EXPENSEDETAIL, true);
                                EXPENSEDETAILnew.Insert();
                            }
                        }
                    }
                    else
                    {
                        // With no stored bill yet, the bill is inserted and its details are copied
                        // exactly as in the branch above.
                        EXPENSEBILL.ResetProperty();
                        EXPENSEBILL.CopyFrom(VsBill, true);
                        EXPENSEBILL.Insert();
                        foreach (Business.EXPENSEDETAIL EXPENSEDETAIL in new Business.EXPENSEDETAIL(_Transaction).FillCollection("WHERE EXPENSEBILL_ID = " + VsBill.EXPENSEBILL_ID))
                        {
                            SuperMap.RealEstate.HighWay.Storage.Business.EXPENSEDETAIL EXPENSEDETAILnew = new SuperMap.RealEstate.HighWay.Storage.Business.EXPENSEDETAIL(_Transaction);
                            EXPENSEDETAILnew.EXPENSEDETAIL_ID = EXPENSEDETAIL.EXPENSEDETAIL_ID;
                            if (EXPENSEDETAILnew.Select())
                            {
                                EXPENSEDETAILnew.Delete();
                                EXPENSEDETAILnew.ResetProperty();
                                EXPENSEDETAILnew.CopyFrom(EXPENSEDETAIL, true);
                                EXPENSEDETAILnew.Insert();
                            }
                            else
                            {
                                EXPENSEDETAILnew.ResetProperty();
                                EXPENSEDETAILnew.CopyFrom(EXPENSEDETAIL, true);
                                EXPENSEDETAILnew.Insert();
                            }
                        }

                    }


                    // Type 2000 takes its total straight from PAYMENT_LOWER; every other type sums
                    // its detail amounts.
                    switch (EXPENSEBILL.EXPENSEBILL_TYPE)
                    {
                        case 2000:
                            EXPENSEBILL.EXPENSEBILL_TOTALAMOUNT = EXPENSEBILL.PAYMENT_LOWER;
                            break;
                        default:
                            // NVL turns each empty sum into 0. For example, details with
                            // BILL_AMOUNT 100 and 50, SUBSIDY_AMOUNT null, OTHERBILL_AMOUNT 20 and
                            // EXPENSEDETAIL_AMOUNT 30 give 200. The sum reads the HIGHWAY_RUNNING
                            // detail table, whose rows were just copied.
                            EXPENSEBILL.EXPENSEBILL_TOTALAMOUNT = double.Parse(EXPENSEBILL.ExecuteDataTable(@"SELECT NVL(SUM(BILL_AMOUNT), 0) + NVL(SUM(SUBSIDY_AMOUNT), 0) + 
                                NVL(SUM(OTHERBILL_AMOUNT), 0) + NVL(SUM(EXPENSEDETAIL_AMOUNT), 0) 
                            FROM HIGHWAY_RUNNING.T_EXPENSEDETAIL WHERE EXPENSEBILL_ID = " + EXPENSEBILL.EXPENSEBILL_ID).Rows[0][0].ToString());
                            break;
                    }
                    // Saves the total onto the stored bill that was inserted above.
                    EXPENSEBILL.Update();

                    // One archive row is inserted on every run, without checking for an earlier
                    // one, so running this again for the same instance adds another row.
                    SuperMap.RealEstate.HighWay.Storage.Business.ARCHIVES Archives = new SuperMap.RealEstate.HighWay.Storage.Business.ARCHIVES(_Transaction);
                    Archives.HIGHWAYPROINST_ID = HIGHWAYPROINST_ID;
                    Archives.ARCHIVES_NAME = "报销审批档案";
                    // The archive type is the bill type, so type 2000 bills are archived with type
                    // 2000.
                    Archives.ARCHIVES_TYPE = (int?)EXPENSEBILL.EXPENSEBILL_TYPE;
                    Archives.ARCHIVES_CREATEDATE = DateTime.Now;
                    Archives.ARCHIVES_STAFF = "";
                    Archives.Insert();
                }
                // This runs whenever the running instance exists, with or without a bill, and
                // replaces any stored instance row with a copy of the running one.
                SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST AddPro = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(_Transaction);
                if (AddPro.GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString()) > 0)
                {
                    AddPro.ExecuteNonQuery("DELETE FROM T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString());
                }
                AddPro.CopyFrom(VProInfo, true);
                AddPro.Insert();
            }
            // The result is true on every path, including when the instance is missing, so callers
            // cannot use it to tell whether anything was copied.
            return true;
        }
    }
}
