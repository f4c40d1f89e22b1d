/*
 * Reads and writes rows of PLATFORM_DASHBOARD.T_ACCOUNTWARNING by running raw SQL through a
 * CATERINGGROSSMARGIN business object built on the caller's Transaction. The list method turns the
 * search parameters into a WHERE clause and loads every matching row. It then filters by keyword,
 * sorts and pages in memory, and maps each remaining row with BindDataRowToModel. The detail
 * method maps the first row found for one id. The save method inserts when the model has no id,
 * drawing one from a sequence, or updates an existing row, turning the four date fields into
 * 14-digit text itself. Nothing here commits the transaction it is given.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// A stateless helper: each static method creates its own business object from the Transaction
    /// argument, so calls share only that transaction.
    /// </summary>
    public class ACCOUNTWARNINGHelper
    {
        /// <summary>
        /// 获取账户预警列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ACCOUNTWARNINGModel> GetACCOUNTWARNINGList(Transaction transaction, ref int TotalCount, SearchModel<ACCOUNTWARNINGModel> searchModel)
        {
            List<ACCOUNTWARNINGModel> return_List = new List<ACCOUNTWARNINGModel>();
            // An empty whereStr means the SELECT below reads the whole table.
            string whereStr = "";
            string keyWordStr = "";

            if (searchModel.SearchParameter != null)
            {
                whereStr = OperationDataHelper<ACCOUNTWARNINGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "");
                // The prefix is added only when the generator produced a condition, so an empty
                // result never leaves a bare WHERE in the SQL.
                if (whereStr != "")
                {
                    whereStr = " WHERE " + whereStr;
                }
            }
            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN cATERINGGROSSMARGINIBP =
                    new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            // Every row matching the WHERE clause is loaded here, and the keyword filter, sort and
            // paging below all run in memory on this table.
            DataTable dt = cATERINGGROSSMARGINIBP.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_ACCOUNTWARNING" + whereStr, null);

            //多字段模糊搜索
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names and Value is the text to look for
                // in any of them. For example, Key "SERVERPART_NAME, MERCHANTS_NAME" with Value
                // "east" yields "[SERVERPART_NAME] like '%east%' or [MERCHANTS_NAME] like
                // '%east%'".
                string[] keyArray = searchModel.keyWord.Key.Split(',');
                // Single quotes are doubled so the value stays one string literal inside the
                // RowFilter expression, and a null Value becomes empty text.
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var item in keyArray)
                {
                    string columnName = item.Trim();
                    // Names that are not columns of the loaded table are skipped, so an unknown
                    // name cannot make RowFilter throw. If no name matches, keyWordStr stays empty
                    // and no filter is set.
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // DataColumnCollection lookups ignore case, so the column's own ColumnName is
                    // written in brackets, and the terms are joined with "or" so a row matching
                    // any one column is kept.
                    keyWordStr += (keyWordStr == "" ? "" : " or ") + "[" + dt.Columns[columnName].ColumnName + "]" + " like '%" + keyWordValue + "%'";
                }
            }

            if (keyWordStr != "")
            {
                dt.DefaultView.RowFilter = keyWordStr;
            }

            // SortStr is a DataView sort expression such as "ENDDATE DESC". It is applied before
            // paging so that pages are cut from the sorted order.
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies out only the filtered, sorted view, so the count and paging below see
            // the keyword result rather than the raw query.
            dt = dt.DefaultView.ToTable();
            // TotalCount is the count after the keyword filter and before paging, which lets a
            // caller work out the number of pages.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            // Only the rows of the requested page are turned into models, each into a fresh
            // instance.
            foreach (DataRow dr in dt.Rows)
            {
                ACCOUNTWARNINGModel accountwarningModel = new ACCOUNTWARNINGModel();
                BindDataRowToModel(dr, accountwarningModel);

                return_List.Add(accountwarningModel);
            }
            return return_List;
        }
        /// <summary>
        ///  数据行转换实体类
        /// </summary>
        /// <param name="drACCOUNTWARNING"></param>
        /// <param name="accountwarningModel"></param>
        public static void BindDataRowToModel(DataRow drACCOUNTWARNING, ACCOUNTWARNINGModel accountwarningModel)
        {
            // Each column is read by name, and the DataRow indexer throws if a name is not in the
            // table, so the SELECT must return every column listed here. A numeric property is set
            // only when the column text is non-empty. A DBNull renders as "", so a null column
            // leaves that property untouched on the model.
            if (drACCOUNTWARNING["ACCOUNTWARNING_ID"].ToString() != "")
            {
                accountwarningModel.ACCOUNTWARNING_ID = TypeParseExtenions.TryParseToInt(drACCOUNTWARNING["ACCOUNTWARNING_ID"], 0);
            }
            if (drACCOUNTWARNING["WARNING_TYPE"].ToString() != "")
            {
                accountwarningModel.WARNING_TYPE = TypeParseExtenions.TryParseToShort(drACCOUNTWARNING["WARNING_TYPE"], 0);
            }
            if (drACCOUNTWARNING["BUSINESSPROJECT_ID"].ToString() != "")
            {
                accountwarningModel.BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(drACCOUNTWARNING["BUSINESSPROJECT_ID"], 0);
            }
            // Text columns are copied without checks, and a DBNull becomes an empty string rather
            // than null.
            accountwarningModel.BUSINESSPROJECT_NAME = drACCOUNTWARNING["BUSINESSPROJECT_NAME"].ToString();
            if (drACCOUNTWARNING["SERVERPART_ID"].ToString() != "")
            {
                accountwarningModel.SERVERPART_ID = TypeParseExtenions.TryParseToInt(drACCOUNTWARNING["SERVERPART_ID"], 0);
            }
            accountwarningModel.SERVERPART_NAME = drACCOUNTWARNING["SERVERPART_NAME"].ToString();
            // SERVERPARTSHOP_ID is kept as text, unlike the other ids, so whatever the column
            // holds passes through unparsed.
            accountwarningModel.SERVERPARTSHOP_ID = drACCOUNTWARNING["SERVERPARTSHOP_ID"].ToString();
            accountwarningModel.SERVERPARTSHOP_NAME = drACCOUNTWARNING["SERVERPARTSHOP_NAME"].ToString();
            if (drACCOUNTWARNING["BUSINESS_STATE"].ToString() != "")
            {
                accountwarningModel.BUSINESS_STATE = TypeParseExtenions.TryParseToInt(drACCOUNTWARNING["BUSINESS_STATE"], 0);
            }
            if (drACCOUNTWARNING["MERCHANTS_ID"].ToString() != "")
            {
                accountwarningModel.MERCHANTS_ID = TypeParseExtenions.TryParseToInt(drACCOUNTWARNING["MERCHANTS_ID"], 0);
            }
            accountwarningModel.MERCHANTS_NAME = drACCOUNTWARNING["MERCHANTS_NAME"].ToString();
            // Date columns use IsNullOrWhiteSpace, so values made only of blanks are skipped as
            // well, and the rest go to TranslateDateTime as text.
            if (!string.IsNullOrWhiteSpace(drACCOUNTWARNING["PROJECT_STARTDATE"].ToString()))
            {
                accountwarningModel.PROJECT_STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drACCOUNTWARNING["PROJECT_STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drACCOUNTWARNING["PROJECT_ENDDATE"].ToString()))
            {
                accountwarningModel.PROJECT_ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drACCOUNTWARNING["PROJECT_ENDDATE"].ToString());
            }
            if (drACCOUNTWARNING["GUARANTEE_PRICE"].ToString() != "")
            {
                accountwarningModel.GUARANTEE_PRICE = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["GUARANTEE_PRICE"], 0);
            }
            if (drACCOUNTWARNING["SETTLEMENT_MODES"].ToString() != "")
            {
                accountwarningModel.SETTLEMENT_MODES = TypeParseExtenions.TryParseToInt(drACCOUNTWARNING["SETTLEMENT_MODES"], 0);
            }
            accountwarningModel.BUSINESS_PERIOD = drACCOUNTWARNING["BUSINESS_PERIOD"].ToString();
            if (drACCOUNTWARNING["PERIOD_INDEX"].ToString() != "")
            {
                // PERIOD_INDEX, like WARNING_TYPE and DEPRECIATION_YEAR, is parsed as a short
                // rather than an int.
                accountwarningModel.PERIOD_INDEX = TypeParseExtenions.TryParseToShort(drACCOUNTWARNING["PERIOD_INDEX"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drACCOUNTWARNING["STARTDATE"].ToString()))
            {
                accountwarningModel.STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drACCOUNTWARNING["STARTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drACCOUNTWARNING["ENDDATE"].ToString()))
            {
                accountwarningModel.ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drACCOUNTWARNING["ENDDATE"].ToString());
            }
            if (drACCOUNTWARNING["RENTFEE"].ToString() != "")
            {
                accountwarningModel.RENTFEE = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["RENTFEE"], 0);
            }
            if (drACCOUNTWARNING["MINTURNOVER"].ToString() != "")
            {
                accountwarningModel.MINTURNOVER = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["MINTURNOVER"], 0);
            }
            if (drACCOUNTWARNING["ACTUAL_RATIO"].ToString() != "")
            {
                accountwarningModel.ACTUAL_RATIO = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["ACTUAL_RATIO"], 0);
            }
            if (drACCOUNTWARNING["COMMISSION_RATIO"].ToString() != "")
            {
                accountwarningModel.COMMISSION_RATIO = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["COMMISSION_RATIO"], 0);
            }
            if (drACCOUNTWARNING["REVENUE_AMOUNT"].ToString() != "")
            {
                accountwarningModel.REVENUE_AMOUNT = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["REVENUE_AMOUNT"], 0);
            }
            if (drACCOUNTWARNING["ROYALTY_THEORY"].ToString() != "")
            {
                accountwarningModel.ROYALTY_THEORY = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["ROYALTY_THEORY"], 0);
            }
            if (drACCOUNTWARNING["PROFIT_AMOUNT"].ToString() != "")
            {
                accountwarningModel.PROFIT_AMOUNT = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["PROFIT_AMOUNT"], 0);
            }
            if (drACCOUNTWARNING["BUSINESS_TYPE"].ToString() != "")
            {
                accountwarningModel.BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(drACCOUNTWARNING["BUSINESS_TYPE"], 0);
            }
            if (drACCOUNTWARNING["COST_AMOUNT"].ToString() != "")
            {
                accountwarningModel.COST_AMOUNT = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["COST_AMOUNT"], 0);
            }
            if (drACCOUNTWARNING["COST_RATE"].ToString() != "")
            {
                accountwarningModel.COST_RATE = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["COST_RATE"], 0);
            }
            if (drACCOUNTWARNING["LABOURS_COUNT"].ToString() != "")
            {
                accountwarningModel.LABOURS_COUNT = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["LABOURS_COUNT"], 0);
            }
            if (drACCOUNTWARNING["LABOURS_WAGE"].ToString() != "")
            {
                accountwarningModel.LABOURS_WAGE = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["LABOURS_WAGE"], 0);
            }
            if (drACCOUNTWARNING["DEPRECIATION_EXPENSE"].ToString() != "")
            {
                accountwarningModel.DEPRECIATION_EXPENSE = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["DEPRECIATION_EXPENSE"], 0);
            }
            if (drACCOUNTWARNING["OTHER_EXPENSE"].ToString() != "")
            {
                accountwarningModel.OTHER_EXPENSE = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["OTHER_EXPENSE"], 0);
            }
            if (drACCOUNTWARNING["DEPRECIATION_YEAR"].ToString() != "")
            {
                accountwarningModel.DEPRECIATION_YEAR = TypeParseExtenions.TryParseToShort(drACCOUNTWARNING["DEPRECIATION_YEAR"], 0);
            }
            if (drACCOUNTWARNING["MONTH_COUNT"].ToString() != "")
            {
                accountwarningModel.MONTH_COUNT = TypeParseExtenions.TryParseToDouble(drACCOUNTWARNING["MONTH_COUNT"], 0);
            }
            accountwarningModel.WARNING_CONTENT = drACCOUNTWARNING["WARNING_CONTENT"].ToString();

        }

        /// <summary>
        /// 获取一个账户预警
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ACCOUNTWARNINGId"></param>
        /// <returns></returns>
        public static ACCOUNTWARNINGModel GetACCOUNTWARNINGDetail(Transaction transaction, int ACCOUNTWARNINGId)
        {
            ACCOUNTWARNINGModel accountwarningModel = new ACCOUNTWARNINGModel();
            // The id is an int, so the concatenation yields a bare numeric literal in the
            // condition.
            string whereStr = "WHERE ACCOUNTWARNING_ID = " + ACCOUNTWARNINGId;
            SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN cATERINGGROSSMARGINIBP =
                    new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            DataTable dt = cATERINGGROSSMARGINIBP.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_ACCOUNTWARNING " + whereStr, null);
            // When no row matches, an empty model is still returned rather than null, and a caller
            // can only tell by its unset fields such as ACCOUNTWARNING_ID.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], accountwarningModel);
            }

            return accountwarningModel;
        }
        /// <summary>
        /// 编辑账户预警
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="accountwarningModel"></param>
        /// <returns></returns>
        public static bool SynchroACCOUNTWARNING(Transaction transaction, AlsaRen.Common.Model.ACCOUNTWARNINGModel accountwarningModel)
        {
            bool flag = true;
            string sqlString = "";
            // The list stays empty, so no model field is excluded by this caller.
            List<string> excludeFieldList = new List<string>();
            // Maps each date column to the text to write for it: a blank model value becomes
            // "NULL" and any other value becomes yyyyMMddHHmmss text.
            Dictionary<string, string> funcFieldList = new Dictionary<string, string>();
            string table_name = "PLATFORM_DASHBOARD.T_ACCOUNTWARNING";
            string pkField = "ACCOUNTWARNING_ID";
            string seqString = "SEQ_ACCOUNTWARNING";
            var accountwarningIBP = new SuperMap.RealEstate.PlatForm.Dashboard.Business.CATERINGGROSSMARGIN(transaction);
            if (!string.IsNullOrWhiteSpace(accountwarningModel.PROJECT_STARTDATE))
            {
                // DateTime.Parse uses the current culture and throws FormatException on text it
                // cannot read, which happens before any SQL runs. A value with a time of 08:30
                // ends in "083000", giving 14 digits in all.
                funcFieldList.Add("PROJECT_STARTDATE", DateTime.Parse(accountwarningModel.PROJECT_STARTDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                funcFieldList.Add("PROJECT_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(accountwarningModel.PROJECT_ENDDATE))
            {
                funcFieldList.Add("PROJECT_ENDDATE", DateTime.Parse(accountwarningModel.PROJECT_ENDDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                funcFieldList.Add("PROJECT_ENDDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(accountwarningModel.STARTDATE))
            {
                funcFieldList.Add("STARTDATE", DateTime.Parse(accountwarningModel.STARTDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                funcFieldList.Add("STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(accountwarningModel.ENDDATE))
            {
                funcFieldList.Add("ENDDATE", DateTime.Parse(accountwarningModel.ENDDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                funcFieldList.Add("ENDDATE", "NULL");
            }
            // Whether ACCOUNTWARNING_ID is set decides the path: set means update an existing row,
            // unset means insert a new one.
            if (accountwarningModel.ACCOUNTWARNING_ID.HasValue) //修改
            {
                string whereStr = " WHERE ACCOUNTWARNING_ID = " + accountwarningModel.ACCOUNTWARNING_ID;
                // The row is read first so that an id with no matching record returns false and
                // writes nothing, instead of issuing an update that changes nothing.
                DataTable dtNum = accountwarningIBP.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_ACCOUNTWARNING" + whereStr, null);

                if (dtNum.Rows.Count > 0)
                {
                    // whereStr is passed through so the generated UPDATE targets only the row with
                    // this id.
                    sqlString = OperationDataHelper<ACCOUNTWARNINGModel>.GetTableExcuteSQL(accountwarningModel, OperationDataBaseType.Update, table_name, pkField, seqString, funcFieldList, excludeFieldList, whereStr);
                }
                else
                {
                    return false;//没有该记录，不能编辑
                }
            }
            else
            {
                // NEXTVAL from DUAL draws the next sequence value in Oracle syntax. Reading it
                // before building the INSERT lets the key be written explicitly.
                DataTable dt = accountwarningIBP.ExecuteDataTable("SELECT " + seqString + ".NEXTVAL FROM DUAL", null);
                // The new id is stored on the caller's model, so after a successful insert the
                // caller holds the id of the created row.
                accountwarningModel.ACCOUNTWARNING_ID = TypeParseExtenions.TryParseToInt(dt.Rows[0][0], 0);
                sqlString = OperationDataHelper<ACCOUNTWARNINGModel>.GetTableExcuteSQL(accountwarningModel, OperationDataBaseType.Add, table_name, pkField, seqString, funcFieldList, excludeFieldList, "");
            }
            // Both paths reach this single execution, and any database error propagates to the
            // caller instead of being turned into false.
            accountwarningIBP.ExecuteNonQuery(sqlString, null);
            // flag is never changed, so the result is false only for an update whose row was not
            // found, and true otherwise.
            return flag;
        }

        /// <summary>
        ///删除一个账户预警
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ACCOUNTWARNINGId"></param>
        /// <returns></returns>
        public static bool DeleteACCOUNTWARNING(Transaction transaction, int? ACCOUNTWARNINGId)
        {
            bool flag = false;

            return flag;

        }

    }
}
