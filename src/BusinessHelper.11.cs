/*
 * Tears down all data linked to one process instance. The two static fields read values from the
 * UmiformCommodity setting when the type loads. EndApproveProcess queries each business table by
 * the instance id and deletes the matched rows one at a time through the caller's transaction.
 * Dependent rows are removed before the rows they refer to, and the instance record itself goes
 * last. Any exception is logged and turned into a false result.
 */
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Configuration;

namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        #region SERVERPARTID的值
        /// <summary>
        /// Both fields parse the same setting split on '|': for a value such as "A|B" this field
        /// gets "A" and the next gets "B". The setting must exist and contain at least one '|', or
        /// the type initializer throws and the whole class becomes unusable.
        /// </summary>
        protected static string WholeServerpart_ID = System.Configuration.ConfigurationManager.AppSettings["UmiformCommodity"].ToString().Split('|')[0];
        protected static string _SERVERPART_CODE = System.Configuration.ConfigurationManager.AppSettings["UmiformCommodity"].ToString().Split('|')[1];
        #endregion

        /// <summary>
        /// Every load and delete shares the given transaction, so committing or rolling back stays
        /// with the caller. On false, some tables may already have had rows deleted within that
        /// transaction.
        /// </summary>
        public static bool EndApproveProcess(int HIGHWAYPROINST_ID, SuperMap.RealEstate.ServiceModel.Transaction transaction)
        {
            try
            {
                //删除成本设置
                MNANGEMENT[] mANANGEMENTArr = new MNANGEMENT(transaction).FillCollection("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (MNANGEMENT mANANGEMENTItem in mANANGEMENTArr)
                {
                    mANANGEMENTItem.Delete();
                }

                //删除招标挂牌申请表信息
                TENDER[] tenders = new TENDER(transaction).FillCollection("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (TENDER tendersItem in tenders)
                {
                    tendersItem.Delete();
                }
                //删除联合办证信息表
                JOINTLYSIGN[] joinTlYSignArr = new JOINTLYSIGN(transaction).FillCollection("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (JOINTLYSIGN joinTlYSignItem in joinTlYSignArr)
                {
                    joinTlYSignItem.Delete();
                }
                //删除出让合同
                PROINSTCOMPACT[] procOmpactArr = new PROINSTCOMPACT(transaction).FillCollection("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (PROINSTCOMPACT procOmpactItem in procOmpactArr)
                {
                    procOmpactItem.Delete();
                }
                EXPENSEBILL[] expensebillArr = new EXPENSEBILL(transaction).FillCollection("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (EXPENSEBILL expensebillitem in expensebillArr)
                {
                    // Detail rows are matched by the bill's own EXPENSEBILL_ID, not the instance
                    // id, and are removed before their bill.
                    EXPENSEDETAIL[] expDetailArr = new EXPENSEDETAIL(transaction).FillCollection("WHERE EXPENSEBILL_ID = " + expensebillitem.EXPENSEBILL_ID, null);
                    foreach (EXPENSEDETAIL expDetailitem in expDetailArr)
                    {
                        expDetailitem.Delete();
                    }
                    expensebillitem.Delete();
                }


                #region 资产出让的一些表

                //删除商品
                COMMODITY[] commoditys = new COMMODITY(transaction).FillCollection("WHERE COMMODITY_ID IN(" + "SELECT FIELD_VALUE FROM HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString() + " AND TABLE_NAME = 'T_COMMODITY')", null);
                // Commodities are found through a subquery on T_MODIFYFROMSTORAGE, so they must be
                // deleted while those storage rows still exist. Swapping this block with the next
                // would leave the commodities unmatched and still in place.
                foreach (COMMODITY commoditysItem in commoditys)
                {
                    commoditysItem.Delete();
                }
                MODIFYFROMSTORAGE[] modifyfromstorageRows = new MODIFYFROMSTORAGE(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (MODIFYFROMSTORAGE modifyfromstorageRow in modifyfromstorageRows)
                {
                    modifyfromstorageRow.Delete();
                }
                #endregion

                #region 删除流程附属表，不包括第一个"意向表"
                //删除报批方案表
                APPROVED[] approveds = new APPROVED(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (APPROVED approvedsItem in approveds)
                {
                    approvedsItem.Delete();
                }
                //删除批示意见存储表
                ACTINSTOPINION[] actinstopinions = new ACTINSTOPINION(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                foreach (ACTINSTOPINION actinstopinionsItem in actinstopinions)
                {
                    actinstopinionsItem.Delete();
                }
                //删除附件表
                ATTACHMENT[] attachmentRows = new ATTACHMENT(transaction).FillCollection("where PROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                // Attachments are matched on the PROINST_ID column, using the same instance id
                // value.
                foreach (ATTACHMENT attachmentRow in attachmentRows)
                {
                    attachmentRow.Delete();
                }
                //删除项目基本信息表
                HIGHWAYPROINST[] hIGHWAYPROINSTs = new HIGHWAYPROINST(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                // The instance record is deleted only after every table that refers to it by
                // HIGHWAYPROINST_ID has been cleared.
                foreach (HIGHWAYPROINST hIGHWAYPROINSTsItem in hIGHWAYPROINSTs)
                {
                    hIGHWAYPROINSTsItem.Delete();
                }
                #endregion
                // True means every query and delete ran without throwing; it does not mean any
                // rows were found.
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller sees only false and gets no
                // exception with which to trigger a rollback.
                ErrorLogHelper.Write(ex);
                return false;
            }
        }
    }
}
