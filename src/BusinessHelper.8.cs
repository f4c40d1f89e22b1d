/*
 * Moves one project instance's data from the Running business tables into the Storage tables, all
 * on the caller's transaction. Five child tables are handled in turn: compact, joint-sign,
 * attachment, approved and activity-opinion. For each, any Storage rows for the given id are
 * deleted, then every matching Running row is copied into a new Storage object and inserted. The
 * HIGHWAYPROINST master record is handled last. The method returns true when all steps finish, or
 * false after logging any exception.
 */
using System;
using SuperMap.RealEstate.Utility;
using System.Data.OracleClient;
using StackExchange.Redis;
using System.Linq;
using HighWay = SuperMap.RealEstate.HighWay;
using HZQR.Common;

namespace AlsaRen.Common
{
    public partial class BusinessHelper
    {
        /// <summary>
        /// 送存预告估价委托合同模块列表
        /// </summary>
        public static bool PutInStorageCompact(int HIGHWAYPROINST_ID, SuperMap.RealEstate.ServiceModel.Transaction transaction)
        {
            // One catch covers every step. Rows deleted or inserted on the transaction before a
            // failure are left as they are here, so the caller must decide what to do with the
            // transaction when false comes back.
            try
            {
                //先把PROINSTCOMPACT表删了
                SuperMap.RealEstate.HighWay.Running.Business.PROINSTCOMPACT proinstcompact = new HighWay.Running.Business.PROINSTCOMPACT(transaction);
                // The count check means DELETE runs only when Storage already holds rows for this
                // id. Storing the same id twice therefore replaces its rows rather than
                // duplicating them.
                if ((new HighWay.Storage.Business.PROINSTCOMPACT(transaction)).GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null) > 0)
                {
                    (new HighWay.Storage.Business.PROINSTCOMPACT(transaction)).ExecuteNonQuery("DELETE FROM T_PROINSTCOMPACT WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                }

                // Each Running row found for the id gets its own new Storage object on the same
                // transaction. If there are no Running rows, the Storage table simply stays empty
                // for this id after the delete.
                foreach (HighWay.Running.Business.PROINSTCOMPACT model in proinstcompact.FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null))
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.PROINSTCOMPACT storageModel = new 
                        HighWay.Storage.Business.PROINSTCOMPACT(transaction);
                    // The Running model's values are copied into the Storage object before Insert
                    // writes them as a new row.
                    storageModel.CopyFrom(model, true);
                    storageModel.Insert();
                }


                //先把JOINTLYSIGN表删了
                if ((new HighWay.Storage.Business.JOINTLYSIGN(transaction)).GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null) > 0)
                {
                    (new HighWay.Storage.Business.JOINTLYSIGN(transaction)).ExecuteNonQuery("DELETE FROM T_JOINTLYSIGN WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                }

                // Joint-sign rows are replaced in the same way, with a delete first and then one
                // insert per Running row.
                foreach (HighWay.Running.Business.JOINTLYSIGN model in (new HighWay.Running.Business.JOINTLYSIGN(transaction))
                .FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null))
                {
                    var storageModel = new
                        HighWay.Storage.Business.JOINTLYSIGN(transaction);
                    storageModel.CopyFrom(model, true);
                    storageModel.Insert();
                }

                //先把ATTACHMENT表删了
                if ((new HighWay.Storage.Business.ATTACHMENT(transaction)).GetCount("WHERE PROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null) > 0)
                {
                    (new HighWay.Storage.Business.ATTACHMENT(transaction)).ExecuteNonQuery("DELETE FROM T_ATTACHMENT WHERE PROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                }

                // Attachments are filtered on the PROINST_ID column rather than HIGHWAYPROINST_ID,
                // but they are matched with the same id value.
                foreach (HighWay.Running.Business.ATTACHMENT model in (new HighWay.Running.Business.ATTACHMENT(transaction))
                .FillCollection("where PROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null))
                {
                    var storageModel = new
                        HighWay.Storage.Business.ATTACHMENT(transaction);
                    storageModel.CopyFrom(model, true);
                    storageModel.Insert();
                }

                //先把APPROVED表删了
                if ((new HighWay.Storage.Business.APPROVED(transaction)).GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null) > 0)
                {
                    (new HighWay.Storage.Business.APPROVED(transaction)).ExecuteNonQuery("DELETE FROM T_APPROVED WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                }

                // Approved rows follow the same replace pattern, keyed on HIGHWAYPROINST_ID.
                foreach (HighWay.Running.Business.APPROVED model in (new HighWay.Running.Business.APPROVED(transaction))
                .FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null))
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.APPROVED storageModel = new
                        HighWay.Storage.Business.APPROVED(transaction);
                    storageModel.CopyFrom(model, true);
                    storageModel.Insert();
                }

                //先把ACTINSTOPINION表删了
                if ((new HighWay.Storage.Business.ACTINSTOPINION(transaction)).GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null) > 0)
                {
                    (new HighWay.Storage.Business.ACTINSTOPINION(transaction)).ExecuteNonQuery("DELETE FROM T_ACTINSTOPINION WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                }

                // Activity-opinion rows are the last child table to be replaced.
                foreach (HighWay.Running.Business.ACTINSTOPINION model in (new HighWay.Running.Business.ACTINSTOPINION(transaction))
                .FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null))
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION storageModel = new
                        HighWay.Storage.Business.ACTINSTOPINION(transaction);
                    storageModel.CopyFrom(model, true);
                    storageModel.Insert();
                }


                // The master record is found by setting its encrypted id property and calling
                // Select, not by a WHERE string.
                SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST highWayProinst = new HighWay.Running.Business.HIGHWAYPROINST(transaction);
                highWayProinst.HIGHWAYPROINST_ID_Encrypt = HIGHWAYPROINST_ID.ToEncrypt();
                // When Select finds nothing, the Storage master is left alone, even though the
                // child tables above have already been replaced.
                if (highWayProinst.Select())
                {
                    var highWayProinstStore = new HighWay.Storage.Business.HIGHWAYPROINST(transaction);
                    // The same Storage object is reused for the count, the delete and the insert
                    // that follows.
                    if (highWayProinstStore.GetCount("WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null) > 0)
                    {
                        highWayProinstStore.ExecuteNonQuery("DELETE FROM T_HIGHWAYPROINST WHERE HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID.ToString(), null);
                    }

                    // The master is copied only after any old Storage copy has been deleted, so
                    // exactly one Storage master row results for this id.
                    highWayProinstStore.CopyFrom(highWayProinst, true);
                    highWayProinstStore.Insert();
                }
                // True is returned even when no rows were found in any table.
                return true;

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller sees only the false
                // result.
                ErrorLogHelper.Write(ex);
                return false;
            }

        }
    }
}
