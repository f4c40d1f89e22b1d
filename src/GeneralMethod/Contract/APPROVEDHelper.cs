// Approval records (who approved which business row, when and how) in CONTRACT_STORAGE.T_APPROVED.
using System;
using System.Collections.Generic;
using AlsaRen.Common.Model.Contract;
using SuperMap.RealEstate.ServiceModel;
using REGISTERCOMPACT = SuperMap.RealEstate.Contract.Storage.Business.REGISTERCOMPACT;

namespace AlsaRen.Common.GeneralMethod.Contract
{
    public class APPROVEDHelper
    {
        /// <summary>Inserts the record (its id taken from SEQ_APPROVED) or, when APPROVED_ID is set, updates it;
        /// false when that id does not exist.</summary>
        public static bool SynchroAPPROVED(Transaction transaction, APPROVEDModel approvedModel)
        {
            // REGISTERCOMPACT serves here only to run raw SQL against T_APPROVED inside the
            // caller's transaction.
            REGISTERCOMPACT table = new REGISTERCOMPACT(transaction);
            DateTime approvedDate;
            // A date string that DateTime.TryParse rejects, including null or empty, is stored as
            // null instead of failing the save.
            Dictionary<string, object> values = new Dictionary<string, object>
            {
                { "TABLE_ID", approvedModel.TABLE_ID },
                { "TABLE_NAME", approvedModel.TABLE_NAME },
                { "DEPARTMENT_NAME", approvedModel.DEPARTMENT_NAME },
                { "APPROVED_TYPE", approvedModel.APPROVED_TYPE },
                { "APPROVED_INFO", approvedModel.APPROVED_INFO },
                { "APPROVED_STAFFID", approvedModel.APPROVED_STAFFID },
                { "APPROVED_STAFF", approvedModel.APPROVED_STAFF },
                { "APPROVED_DATE", DateTime.TryParse(approvedModel.APPROVED_DATE, out approvedDate) ? (object)approvedDate : null },
                { "APPROVED_MARK", approvedModel.APPROVED_MARK },
                { "APPROVED_NAME", approvedModel.APPROVED_NAME },
                { "TIME_EFFICIENCY", approvedModel.TIME_EFFICIENCY },
                { "APPROVED_DESC", approvedModel.APPROVED_DESC }
            };
            string sql;
            if (approvedModel.APPROVED_ID != null)
            {
                // An update for an id that has no row writes nothing and returns false.
                if (table.ExecuteDataTable("SELECT APPROVED_ID FROM CONTRACT_STORAGE.T_APPROVED WHERE APPROVED_ID = @APPROVED_ID",
                    new Dictionary<string, object> { { "APPROVED_ID", approvedModel.APPROVED_ID } }).Rows.Count == 0)
                {
                    return false;
                }
                // Each key becomes "COLUMN = @COLUMN". APPROVED_ID is not yet in the dictionary at
                // this point, so it is used only in the WHERE.
                sql = "UPDATE CONTRACT_STORAGE.T_APPROVED SET " + string.Join(",", ColumnsSet(values)) + " WHERE APPROVED_ID = @APPROVED_ID";
            }
            else
            {
                // The new id is drawn from the sequence before the insert and written back into
                // the model, so the caller sees the stored id.
                approvedModel.APPROVED_ID = Convert.ToInt32(table.ExecuteDataTable("SELECT CONTRACT_STORAGE.SEQ_APPROVED.NEXTVAL FROM DUAL").Rows[0][0]);
                sql = "INSERT INTO CONTRACT_STORAGE.T_APPROVED (APPROVED_ID," + string.Join(",", values.Keys) +
                    ") VALUES (@APPROVED_ID,@" + string.Join(",@", values.Keys) + ")";
            }
            // The id is added only after the SQL text is built, so it stays out of the SET list
            // but is still bound for the WHERE or VALUES.
            values.Add("APPROVED_ID", approvedModel.APPROVED_ID);
            table.ExecuteNonQuery(sql, values);
            return true;
        }

        /// <summary>
        /// The pairs are yielded lazily and are consumed at once by string.Join.
        /// </summary>
        private static IEnumerable<string> ColumnsSet(Dictionary<string, object> values)
        {
            foreach (string column in values.Keys)
            {
                yield return column + " = @" + column;
            }
        }
    }
}
