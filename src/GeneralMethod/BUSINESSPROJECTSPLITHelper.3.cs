/*
 * Reads, writes, soft-deletes and re-flags settlement rows of
 * PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT using BUSINESSPROJECTSPLITModel. Each public method
 * builds a CATERINGGROSSMARGIN object on the Transaction the caller passes in, and all SQL runs
 * through that object. GetBUSINESSPROJECTSPLITDetail selects one row by id and hands it to
 * BindDataRowToModel to fill the model. SynchroBUSINESSPROJECTSPLIT goes the other way: it
 * prepares date values and a list of excluded fields, then has OperationDataHelper generate an
 * UPDATE or an INSERT. The delete and settlement methods only change state columns, and each
 * reports whether any row was affected.
 */
using HZQR.Common.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Interface;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;



namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 业态(商铺类型)明细
    /// </summary>
    public partial class BUSINESSPROJECTSPLITHelper
    {

        /// <summary>
        /// Copies one table row into the model column by column; every column named here must exist
        /// in the row, because the DataRow indexer throws for an unknown column name. A DBNull
        /// value gives "" from ToString, so the guarded assignments are skipped for it and that
        /// model property keeps whatever value it already had.
        /// </summary>
        public static void BindDataRowToModel(DataRow drProjectSplit, BUSINESSPROJECTSPLITModel projectsplitModel)
        {
            if (drProjectSplit["BUSINESSPROJECTSPLIT_ID"].ToString() != "")
            {
                projectsplitModel.BUSINESSPROJECTSPLIT_ID = drProjectSplit["BUSINESSPROJECTSPLIT_ID"].TryParseToInt(0);
            }
            // Date columns are tested with IsNullOrWhiteSpace, so whitespace-only text is skipped
            // too, and are kept as strings converted by TranslateDateTime instead of being parsed
            // to DateTime.
            if (!string.IsNullOrWhiteSpace(drProjectSplit["STATISTICS_DATE"].ToString()))
            {
                projectsplitModel.STATISTICS_DATE = HZQR.Common.Common.Common.TranslateDateTime(drProjectSplit["STATISTICS_DATE"].ToString());
            }
            if (drProjectSplit["SHOPROYALTY_ID"].ToString() != "")
            {
                projectsplitModel.SHOPROYALTY_ID = drProjectSplit["SHOPROYALTY_ID"].TryParseToInt(0);
            }
            if (drProjectSplit["REGISTERCOMPACT_ID"].ToString() != "")
            {
                projectsplitModel.REGISTERCOMPACT_ID = drProjectSplit["REGISTERCOMPACT_ID"].TryParseToInt(0);
            }
            if (drProjectSplit["BUSINESSPROJECT_ID"].ToString() != "")
            {
                projectsplitModel.BUSINESSPROJECT_ID = drProjectSplit["BUSINESSPROJECT_ID"].TryParseToInt(0);
            }
            if (drProjectSplit["MERCHANTS_ID"].ToString() != "")
            {
                projectsplitModel.MERCHANTS_ID = drProjectSplit["MERCHANTS_ID"].TryParseToInt(0);
            }
            if (drProjectSplit["SERVERPART_ID"].ToString() != "")
            {
                projectsplitModel.SERVERPART_ID = drProjectSplit["SERVERPART_ID"].TryParseToInt(0);
            }
            // These three text columns are copied without a guard, so a DBNull value here becomes
            // "" in the model rather than being left unchanged.
            projectsplitModel.SERVERPART_NAME = drProjectSplit["SERVERPART_NAME"].ToString();
            // SERVERPARTSHOP_ID is stored as raw text with no numeric parsing, unlike the other id
            // columns.
            projectsplitModel.SERVERPARTSHOP_ID = drProjectSplit["SERVERPARTSHOP_ID"].ToString();
            projectsplitModel.SERVERPARTSHOP_NAME = drProjectSplit["SERVERPARTSHOP_NAME"].ToString();
            if (drProjectSplit["BUSINESS_TYPE"].ToString() != "")
            {
                projectsplitModel.BUSINESS_TYPE = drProjectSplit["BUSINESS_TYPE"].TryParseToInt(0);
            }
            if (!string.IsNullOrWhiteSpace(drProjectSplit["STARTDATE"].ToString()))
            {
                projectsplitModel.STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drProjectSplit["STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drProjectSplit["ENDDATE"].ToString()))
            {
                projectsplitModel.ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drProjectSplit["ENDDATE"].ToString());
            }
            if (drProjectSplit["REVENUE_AMOUNT"].ToString() != "")
            {
                projectsplitModel.REVENUE_AMOUNT = drProjectSplit["REVENUE_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["ROYALTY_PRICE"].ToString() != "")
            {
                projectsplitModel.ROYALTY_PRICE = drProjectSplit["ROYALTY_PRICE"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["SUBROYALTY_PRICE"].ToString() != "")
            {
                projectsplitModel.SUBROYALTY_PRICE = drProjectSplit["SUBROYALTY_PRICE"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["TICKET_FEE"].ToString() != "")
            {
                projectsplitModel.TICKET_FEE = drProjectSplit["TICKET_FEE"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["MINTURNOVER"].ToString() != "")
            {
                projectsplitModel.MINTURNOVER = drProjectSplit["MINTURNOVER"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["GUARANTEERATIO"].ToString() != "")
            {
                projectsplitModel.GUARANTEERATIO = drProjectSplit["GUARANTEERATIO"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["SMOKERATIO"].ToString() != "")
            {
                projectsplitModel.SMOKERATIO = drProjectSplit["SMOKERATIO"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["NATUREDAY"].ToString() != "")
            {
                projectsplitModel.NATUREDAY = drProjectSplit["NATUREDAY"].TryParseToInt(0);
            }
            if (drProjectSplit["BUSINESSDAYS"].ToString() != "")
            {
                projectsplitModel.BUSINESSDAYS = drProjectSplit["BUSINESSDAYS"].TryParseToInt(0);
            }
            if (drProjectSplit["EXPIREDAYS"].ToString() != "")
            {
                // EXPIREDAYS is kept as text, while NATUREDAY and BUSINESSDAYS above are parsed to
                // int.
                projectsplitModel.EXPIREDAYS = drProjectSplit["EXPIREDAYS"].ToString();
            }
            if (drProjectSplit["REVENUEDAILY_AMOUNT"].ToString() != "")
            {
                projectsplitModel.REVENUEDAILY_AMOUNT = drProjectSplit["REVENUEDAILY_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["CIGARETTEDAILY_AMOUNT"].ToString() != "")
            {
                projectsplitModel.CIGARETTEDAILY_AMOUNT = drProjectSplit["CIGARETTEDAILY_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            projectsplitModel.BUSINESSPROJECTSPLIT_DESC = drProjectSplit["BUSINESSPROJECTSPLIT_DESC"].ToString();
            if (drProjectSplit["MOBILEPAY_AMOUNT"].ToString() != "")
            {
                projectsplitModel.MOBILEPAY_AMOUNT = drProjectSplit["MOBILEPAY_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["CASHPAY_AMOUNT"].ToString() != "")
            {
                projectsplitModel.CASHPAY_AMOUNT = drProjectSplit["CASHPAY_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["OTHERPAY_AMOUNT"].ToString() != "")
            {
                projectsplitModel.OTHERPAY_AMOUNT = drProjectSplit["OTHERPAY_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["CIGARETTE_AMOUNT"].ToString() != "")
            {
                projectsplitModel.CIGARETTE_AMOUNT = drProjectSplit["CIGARETTE_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["DIFFERENT_AMOUNT"].ToString() != "")
            {
                projectsplitModel.DIFFERENT_AMOUNT = drProjectSplit["DIFFERENT_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["CORRECT_AMOUNT"].ToString() != "")
            {
                projectsplitModel.CORRECT_AMOUNT = drProjectSplit["CORRECT_AMOUNT"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["BUSINESSPROJECTSPLIT_STATE"].ToString() != "")
            {
                // The state columns, like DATE_TYPE further down, are parsed to short with 0
                // passed as the default.
                projectsplitModel.BUSINESSPROJECTSPLIT_STATE = drProjectSplit["BUSINESSPROJECTSPLIT_STATE"].TryParseToShort(0);
            }
            if (drProjectSplit["SETTLEMENT_STATE"].ToString() != "")
            {
                projectsplitModel.SETTLEMENT_STATE = drProjectSplit["SETTLEMENT_STATE"].TryParseToShort(0);
            }
            if (drProjectSplit["RECORD_DATE"].ToString() != "")
            {
                // RECORD_DATE goes through TryParseToDateTime, not the TranslateDateTime string
                // path used for the other date columns.
                projectsplitModel.RECORD_DATE = drProjectSplit["RECORD_DATE"].TryParseToDateTime();
            }
            if (drProjectSplit["ACCOUNT_TYPE"].ToString() != "")
            {
                projectsplitModel.ACCOUNT_TYPE = drProjectSplit["ACCOUNT_TYPE"].TryParseToInt(0);
            }
            if (drProjectSplit["SHOPEXPENSE_ID"].ToString() != "")
            {
                projectsplitModel.SHOPEXPENSE_ID = drProjectSplit["SHOPEXPENSE_ID"].TryParseToInt(0);
            }
            if (drProjectSplit["ROYALTYDAILY_PRICE"].ToString() != "")
            {
                projectsplitModel.ROYALTYDAILY_PRICE = drProjectSplit["ROYALTYDAILY_PRICE"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["SUBROYALTYDAILY_PRICE"].ToString() != "")
            {
                projectsplitModel.SUBROYALTYDAILY_PRICE = drProjectSplit["SUBROYALTYDAILY_PRICE"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["TICKETDAILY_FEE"].ToString() != "")
            {
                projectsplitModel.TICKETDAILY_FEE = drProjectSplit["TICKETDAILY_FEE"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["ROYALTY_THEORY"].ToString() != "")
            {
                projectsplitModel.ROYALTY_THEORY = drProjectSplit["ROYALTY_THEORY"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["ROYALTYDAILY_THEORY"].ToString() != "")
            {
                projectsplitModel.ROYALTYDAILY_THEORY = drProjectSplit["ROYALTYDAILY_THEORY"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["SUBROYALTY_THEORY"].ToString() != "")
            {
                projectsplitModel.SUBROYALTY_THEORY = drProjectSplit["SUBROYALTY_THEORY"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["SUBROYALTYDAILY_THEORY"].ToString() != "")
            {
                projectsplitModel.SUBROYALTYDAILY_THEORY = drProjectSplit["SUBROYALTYDAILY_THEORY"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["DIFDAILY_REVENUE"].ToString() != "")
            {
                projectsplitModel.DIFDAILY_REVENUE = drProjectSplit["DIFDAILY_REVENUE"].TryParseToDecimal(decimal.Zero);
            }
            if (drProjectSplit["DATE_TYPE"].ToString() != "")
            {
                projectsplitModel.DATE_TYPE = drProjectSplit["DATE_TYPE"].TryParseToShort(0);
            }

        }

        /// <summary>
        /// Always returns a model object, never null: when no row matches, the new model is
        /// returned unfilled, so callers must inspect its fields to tell a missing record from a
        /// real one.
        /// </summary>
        public static BUSINESSPROJECTSPLITModel GetBUSINESSPROJECTSPLITDetail(Transaction transaction, int BUSINESSPROJECTSPLITId)
        {
            BUSINESSPROJECTSPLITModel model = new BUSINESSPROJECTSPLITModel();
            // The id is an int, so the concatenated WHERE clause can only hold digits and an
            // optional minus sign.
            string strWhere = "WHERE BUSINESSPROJECTSPLIT_ID = " + BUSINESSPROJECTSPLITId.ToString();
            CATERINGGROSSMARGIN dal = new CATERINGGROSSMARGIN(transaction);
            // SELECT * is what guarantees that every column BindDataRowToModel reads is present in
            // the row.
            DataTable dt = dal.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT " + strWhere, null);
            if (dt.Rows.Count > 0)
            {
                // Only the first returned row is bound; any further rows are ignored.
                BindDataRowToModel(dt.Rows[0], model);

            }
            return model;
        }

        /// <summary>
        /// Inserts when the model has no id and updates when it has one. Returns false only when an
        /// id is given but no such row exists. Every other path executes the generated SQL and
        /// returns true, regardless of how many rows changed. An unparseable date string makes
        /// Convert.ToDateTime throw before any SQL runs.
        /// </summary>
        public static bool SynchroBUSINESSPROJECTSPLIT(Transaction transaction, BUSINESSPROJECTSPLITModel projectsplitModel)
        {
            bool bret = true;
            string sqlSyntax;
            // Property names passed to GetTableExcuteSQL as fields to exclude; they cover the
            // model's range-filter, CUR-prefixed, computed and list properties.
            List<string> exceptFields = new List<string>();
            // Holds a prepared value for each of the three date columns: the date written as
            // four-digit year, two-digit month and two-digit day, or the literal text NULL when
            // the model's string is blank.
            Dictionary<string, string> dicParam = new Dictionary<string, string>();
            string tableName = "PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT";
            string IdColName = "BUSINESSPROJECTSPLIT_ID";
            // Sequence that supplies new ids on insert; it is read with NEXTVAL from DUAL in
            // Oracle syntax.
            string seqName = "SEQ_BUSINESSPROJECTSPLIT";
            CATERINGGROSSMARGIN dal = new CATERINGGROSSMARGIN(transaction);
            exceptFields.Add("BUSINESSPROJECT_IDS");
            exceptFields.Add("STATISTICS_DATE_Start");
            exceptFields.Add("STATISTICS_DATE_End");
            exceptFields.Add("STARTDATE_Start");
            exceptFields.Add("STARTDATE_End");
            exceptFields.Add("ENDDATE_Start");
            exceptFields.Add("ENDDATE_End");
            exceptFields.Add("CURMOBILEPAY_AMOUNT");
            exceptFields.Add("CURCASHPAY_AMOUNT");
            exceptFields.Add("CURROYALTY_PRICE");
            exceptFields.Add("CURSUBROYALTY_PRICE");
            exceptFields.Add("CURTICKET_FEE");

            exceptFields.Add("ShopRoyaltyId");
            exceptFields.Add("ACCOUNT_AMOUNT");
            exceptFields.Add("ShowAccount");
            exceptFields.Add("ExpenseAmount");
            exceptFields.Add("CalcExpiredDays");
            exceptFields.Add("CompleteState");
            exceptFields.Add("CalcAccumulate");
            exceptFields.Add("ExpenseList");
            exceptFields.Add("LogList");
            //时间转换
            if (!string.IsNullOrWhiteSpace(projectsplitModel.STATISTICS_DATE))
                dicParam.Add("STATISTICS_DATE", Convert.ToDateTime(projectsplitModel.STATISTICS_DATE).ToString("yyyyMMdd"));
            else
                dicParam.Add("STATISTICS_DATE", "NULL");
            if (!string.IsNullOrWhiteSpace(projectsplitModel.STARTDATE))
                dicParam.Add("STARTDATE", Convert.ToDateTime(projectsplitModel.STARTDATE).ToString("yyyyMMdd"));
            else
                dicParam.Add("STARTDATE", "NULL");
            if (!string.IsNullOrWhiteSpace(projectsplitModel.ENDDATE))
                dicParam.Add("ENDDATE", Convert.ToDateTime(projectsplitModel.ENDDATE).ToString("yyyyMMdd"));
            else
                dicParam.Add("ENDDATE", "NULL");
            //insert;update
            if (projectsplitModel.BUSINESSPROJECTSPLIT_ID != null)
            {
                // Reached only when the model already carries an id; the same WHERE text is reused
                // for the existence check and for the generated UPDATE.
                string strWhere = " WHERE BUSINESSPROJECTSPLIT_ID = " + projectsplitModel.BUSINESSPROJECTSPLIT_ID.ToString();
                // Checks that the row exists first, so an unknown id returns false instead of
                // silently updating nothing or being turned into an insert.
                DataTable dtProjectSplit = dal.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT" + strWhere, null);
                if (dtProjectSplit.Rows.Count > 0)
                {
                    // Mode 1 together with strWhere asks the helper for the update form of the
                    // statement.
                    sqlSyntax = OperationDataHelper<BUSINESSPROJECTSPLITModel>.GetTableExcuteSQL(projectsplitModel, 1, tableName, IdColName, seqName, dicParam, exceptFields, strWhere);
                }
                else
                {
                    // Exits before any write, leaving the table unchanged.
                    return false;
                }
            }
            else
            {
                // Fetches the next sequence value itself rather than leaving it to the database,
                // so the new id is known before the insert runs.
                DataTable dt = dal.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                // The new id is written back into the caller's model, so the caller can read it
                // after the call; the model keeps this id even if the insert below then throws.
                projectsplitModel.BUSINESSPROJECTSPLIT_ID = dt.Rows[0][0].TryParseToInt(0);
                // Mode 0 without a WHERE clause asks the helper for the insert form.
                sqlSyntax = OperationDataHelper<BUSINESSPROJECTSPLITModel>.GetTableExcuteSQL(projectsplitModel, 0, tableName, IdColName, seqName, dicParam, exceptFields);
            }
            // Shared by both branches; the affected-row count is not checked, so bret stays true.
            dal.ExecuteNonQuery(sqlSyntax, null);
            return bret;
        }

        /// <summary>
        /// Soft delete: the row is kept and only BUSINESSPROJECTSPLIT_STATE is set to 0. A null id
        /// returns false without touching the database. A row that is already at state 0 still
        /// counts as updated, because the WHERE clause does not filter on state.
        /// </summary>
        public static bool DeleteBUSINESSPROJECTSPLIT(Transaction transaction, int? BUSINESSPROJECTSPLITId)
        {
            bool bret = false;
            if (BUSINESSPROJECTSPLITId != null)
            {
                string strSQL = "UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT SET BUSINESSPROJECTSPLIT_STATE = 0 WHERE BUSINESSPROJECTSPLIT_ID = " + BUSINESSPROJECTSPLITId;
                CATERINGGROSSMARGIN dalData = new CATERINGGROSSMARGIN(transaction);
                // True only when at least one row matched the id.
                if (dalData.ExecuteNonQuery(strSQL, null) > 0)
                {
                    bret = true;
                }
            }
            return bret;
        }

        /// <summary>
        /// Sets SETTLEMENT_STATE, default 1, on the active rows (BUSINESSPROJECTSPLIT_STATE = 1) of
        /// one business project whose SHOPROYALTY_ID is in the given comma-separated list. Returns
        /// true when at least one row changed.
        /// </summary>
        public static bool UpdateSettlementState(Transaction transaction, int BUSINESSPROJECT_ID, string SHOPROYALTY_ID, int SETTLEMENT_STATE = 1)
        {
            bool bret = false;
            // Cleans the id list before it is placed into SQL: each entry is trimmed and any entry
            // that is not an int is dropped, so "12, 15,x" becomes "12,15". A null list is treated
            // as "", which yields one empty entry that is then discarded.
            string shopRoyaltyIds = string.Join(",", (SHOPROYALTY_ID ?? "").Split(',')
                .Select(id => id.Trim()).Where(id => int.TryParse(id, out _)));
            // BUSINESSPROJECT_ID is an int and the IN list now holds only integer text, so only
            // numbers are formatted into the clause.
            var strWhere = string.Format("BUSINESSPROJECT_ID = {0} AND SHOPROYALTY_ID IN ({1})", BUSINESSPROJECT_ID, shopRoyaltyIds);
            // The fixed state filter comes first and ends in AND, which is why strWhere is
            // appended after the formatted text rather than passed through string.Format.
            string strSQL = string.Format(@"UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                SET SETTLEMENT_STATE = {0} 
                WHERE BUSINESSPROJECTSPLIT_STATE = 1 AND ", SETTLEMENT_STATE) + strWhere;
            CATERINGGROSSMARGIN dalData = new CATERINGGROSSMARGIN(transaction);
            // ExecuteNonQuery returns the affected-row count; zero means no active row matched the
            // project and royalty ids.
            if (dalData.ExecuteNonQuery(strSQL, null) > 0)
            {
                bret = true;
            }
            return bret;
        }
    }
}
