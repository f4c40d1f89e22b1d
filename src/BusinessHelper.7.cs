/*
 * Turns the time a workflow item took into a display label, and archives a finished project
 * instance when its process ends. EndProinst picks a storage routine by acceptance code, hands it
 * the caller's transaction, and then calls EndApproveProcess. The copy routines shown,
 * PutInStorageMnangement and PutInStorageTender, read the instance's rows from the Running
 * business tables and insert copies into the matching Storage tables. They copy the same set of
 * related tables and differ only in the first one. Every step shares the one transaction. A
 * failing step is logged and reported as false, and EndProinst then rolls the whole transaction
 * back.
 */
using System;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.Utility;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.Personnel.Business;
using SuperMap.RealEstate.Seller.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.Contract.Business;
using SuperMap.RealEstate.WorkFlow;
using HZQR.Common;

namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        /// <summary>
        /// Builds the label from the span between the two times, in three bands. Under 1 hour, e.g.
        /// 40 minutes, it shows the fixed "less than 1 hour" text. A negative span, where endTime
        /// is before startTime, also lands here because its TotalHours is below 1. From 1 to 24
        /// hours it shows whole hours, and from 24 hours on it shows whole days.
        /// </summary>
        public static string GetSumTimes(DateTime startTime, DateTime endTime)
        {
            TimeSpan timelength = endTime.Subtract(startTime);
            if (timelength.TotalHours < 1)
            {
                return "处理时效：小于1小时";
            }
            else if (timelength.TotalHours < 24)
            {
                // Hours is the hour component of the span, so it is truncated rather than rounded:
                // 23 h 50 min gives 23.
                return "处理时效：" + timelength.Hours.ToString() + "时";
            }

            // Days is truncated as well: 47 hours gives 1 and 50 hours gives 2, with the remaining
            // hours dropped.
            return "处理时效：" + timelength.Days.ToString() + "天";
        }

        /// <summary>
        /// 结束项目流程
        /// </summary>
        /// <param name="HIGHWAYPROINST_ID"></param>
        /// <param name="ACCEPT_CODE"></param>
        /// <param name="_SERVERPART_ID"></param>
        /// <param name="transaction">事务</param>
        /// <returns></returns>
        public static bool EndProinst(int HIGHWAYPROINST_ID, string ACCEPT_CODE, string _SERVERPART_ID,  Transaction transaction)
        {

            // Stays true through the switch because every failing branch returns early. Only the
            // closing approval step can set it to false.
            bool IsTrue = true;
            // Acceptance codes that share a case are archived by the same routine. An unrecognised
            // code reaches default, copies nothing, and still goes on to end the approval process.
            switch (ACCEPT_CODE)
            {
                case "100100":
                    if (!PutInCommodityStorage(HIGHWAYPROINST_ID, _SERVERPART_ID, transaction))
                    {
                        // The storage routines catch their own exceptions and only return false,
                        // so the rollback has to happen here. When false comes back, the caller's
                        // transaction has already been rolled back.
                        transaction.Rollback();
                        return false;
                    }
                    break;
                case "100200":
                case "100201":
                    if (!PutInCommodityChange(HIGHWAYPROINST_ID, _SERVERPART_ID, transaction))
                    {
                        transaction.Rollback();
                        return false;
                    }
                    break;
                case "310000":
                case "310010":
                    if (!PutInStorageCompact(HIGHWAYPROINST_ID, transaction))
                    {
                        transaction.Rollback();
                        return false;
                    }
                    break;
                case "320000":
                case "320100":
                case "320200":
                    if (!PutInStorageMnangement(HIGHWAYPROINST_ID, _SERVERPART_ID, transaction))
                    {
                        transaction.Rollback();
                        return false;
                    }
                    break;
                case "350100":
                case "350200":
                case "350300":
                    if (!PutInStorageTender(HIGHWAYPROINST_ID, _SERVERPART_ID, transaction))
                    {
                        transaction.Rollback();
                        return false;
                    }
                    break;
                case "400100":
                    if (!PutInStorageFinance(HIGHWAYPROINST_ID, transaction))
                    {
                        transaction.Rollback();
                        return false;
                    }
                    break;
                default:
                    //未知
                    break;
            }

            // The approval process is ended only after the archive copy succeeded, so a process is
            // not closed while its data is still missing from storage.
            if (IsTrue)
            {
                if (!EndApproveProcess(HIGHWAYPROINST_ID, transaction))
                {
                    transaction.Rollback();
                    IsTrue = false;
                }
            }
            return IsTrue;
        }
        /// <summary>
        /// 代管入库
        /// </summary>
        /// <param name="HIGHWAYPROINST_ID"></param>
        /// <param name="_SERVERPART_ID"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool PutInStorageMnangement(int HIGHWAYPROINST_ID, string _SERVERPART_ID, Transaction transaction)
        {
            // Any exception from a query or insert is logged and turned into false. Rows already
            // inserted before the failure stay in the transaction until EndProinst rolls it back.
            try
            {
                SuperMap.RealEstate.HighWay.Running.Business.MNANGEMENT mnangement = new SuperMap.RealEstate.HighWay.Running.Business.MNANGEMENT(transaction);

                // The filter is built from the integer id. Every Running row of this instance is
                // returned, and an empty result simply skips the loop.
                var mnangementList = mnangement.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in mnangementList)
                {
                    // Each copied row gets a new Storage object created on the same transaction,
                    // so the inserts commit or roll back with the rest of the archive.
                    SuperMap.RealEstate.HighWay.Storage.Business.MNANGEMENT storageMnangement = new SuperMap.RealEstate.HighWay.Storage.Business.MNANGEMENT(transaction);

                    storageMnangement.CopyFrom(item, true);
                    storageMnangement.Insert();
                }

                // Joint sign-off rows of the instance are copied the same way.
                SuperMap.RealEstate.HighWay.Running.Business.JOINTLYSIGN jointlysign = new SuperMap.RealEstate.HighWay.Running.Business.JOINTLYSIGN(transaction);
                var jointlysignList = jointlysign.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in jointlysignList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.JOINTLYSIGN storageJointlysign = new SuperMap.RealEstate.HighWay.Storage.Business.JOINTLYSIGN(transaction);

                    storageJointlysign.CopyFrom(item, true);
                    storageJointlysign.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.ATTACHMENT attachement = new SuperMap.RealEstate.HighWay.Running.Business.ATTACHMENT(transaction);
                // Attachments are matched on the PROINST_ID column rather than HIGHWAYPROINST_ID,
                // but with the same instance id.
                var attachementList = attachement.FillCollection("where PROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in attachementList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT storageAttachement = new SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT(transaction);
                    storageAttachement.CopyFrom(item, true);
                    storageAttachement.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.APPROVED approved = new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction);

                // Approval records of the instance are copied next.
                var approvedList = approved.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in approvedList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.APPROVED storageApproved = new SuperMap.RealEstate.HighWay.Storage.Business.APPROVED(transaction);

                    storageApproved.CopyFrom(item, true);
                    storageApproved.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION actinstopinion = new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(transaction);

                // Opinion records of the instance are copied last among the child tables.
                var actinstopinionList = actinstopinion.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in actinstopinionList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION storageActinstopinion = new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(transaction);

                    storageActinstopinion.CopyFrom(item, true);
                    storageActinstopinion.Insert();
                }

                // The instance header is loaded by setting its encrypted id and calling Select. If
                // no row is found, no header is archived and the method still reports success.
                SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST mnanProinst = new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction);
                mnanProinst.HIGHWAYPROINST_ID_Encrypt = HIGHWAYPROINST_ID.ToEncrypt();
                if (mnanProinst.Select())
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST storageProinst = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
                    storageProinst.CopyFrom(mnanProinst, true);
                    storageProinst.Insert();
                }
                // Reaching here means no insert threw. The result is true even when every
                // collection was empty.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHelper.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// 招标入库
        /// </summary>
        /// <param name="HIGHWAYPROINST_ID"></param>
        /// <param name="_SERVERPART_ID"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool PutInStorageTender(int HIGHWAYPROINST_ID, string _SERVERPART_ID, Transaction transaction)
        {
            // Follows the same steps and error handling as PutInStorageMnangement, but the first
            // table copied is TENDER instead of MNANGEMENT.
            try
            {
                SuperMap.RealEstate.HighWay.Running.Business.TENDER tender = new SuperMap.RealEstate.HighWay.Running.Business.TENDER(transaction);

                // Every tender row of the instance is copied into the Storage tender table.
                var tenderList = tender.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in tenderList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.TENDER storageTender = new SuperMap.RealEstate.HighWay.Storage.Business.TENDER(transaction);

                    storageTender.CopyFrom(item, true);
                    storageTender.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.JOINTLYSIGN jointlysign = new SuperMap.RealEstate.HighWay.Running.Business.JOINTLYSIGN(transaction);
                // Joint sign-off rows are copied after the tender rows, again on the shared
                // transaction.
                var jointlysignList = jointlysign.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in jointlysignList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.JOINTLYSIGN storageJointlysign = new SuperMap.RealEstate.HighWay.Storage.Business.JOINTLYSIGN(transaction);

                    storageJointlysign.CopyFrom(item, true);
                    storageJointlysign.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.ATTACHMENT attachement = new SuperMap.RealEstate.HighWay.Running.Business.ATTACHMENT(transaction);
                // As in the management routine, attachments are keyed by PROINST_ID.
                var attachementList = attachement.FillCollection("where PROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in attachementList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT storageAttachement = new SuperMap.RealEstate.HighWay.Storage.Business.ATTACHMENT(transaction);
                    storageAttachement.CopyFrom(item, true);
                    storageAttachement.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.APPROVED approved = new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction);

                // Approval records follow, each inserted as a new Storage row.
                var approvedList = approved.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in approvedList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.APPROVED storageApproved = new SuperMap.RealEstate.HighWay.Storage.Business.APPROVED(transaction);

                    storageApproved.CopyFrom(item, true);
                    storageApproved.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION actinstopinion = new SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION(transaction);

                // Opinion records are the last child rows copied before the header.
                var actinstopinionList = actinstopinion.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID);
                foreach (var item in actinstopinionList)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION storageActinstopinion = new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(transaction);

                    storageActinstopinion.CopyFrom(item, true);
                    storageActinstopinion.Insert();
                }

                SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST mnanProinst = new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction);
                mnanProinst.HIGHWAYPROINST_ID_Encrypt = HIGHWAYPROINST_ID.ToEncrypt();
                // The header copy is skipped when Select finds no instance, and true is still
                // returned.
                if (mnanProinst.Select())
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST storageProinst = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
                    storageProinst.CopyFrom(mnanProinst, true);
                    storageProinst.Insert();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. The caller learns of the failure only
                // from the false result and must roll back itself, as EndProinst does.
                ErrorLogHelper.Write(ex);
                return false;
            }
        }
    }
}
