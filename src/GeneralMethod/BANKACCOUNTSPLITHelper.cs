/*
 * Reads, saves and soft-deletes rows of PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT through a
 * CATERINGGROSSMARGIN object built on the caller's Transaction. The list query builds a WHERE
 * clause from the search model and runs it in SQL, then applies keyword filtering, sorting and
 * paging in memory on the returned DataTable. Each remaining row becomes a model through
 * BindDataRowToModel, which the detail lookup also uses. Saving updates an existing row when the
 * model carries an id, and otherwise draws a new id from the sequence and inserts. Deleting sets
 * BANKACCOUNTSPLIT_STATE to 0 instead of removing the row.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no state: every method is static and creates its own CATERINGGROSSMARGIN from the
    /// passed transaction, so calls share only that transaction.
    /// </summary>
    public class BANKACCOUNTSPLITHelper
    {
        #region 获取银行到账分割列表
        /// <summary>
        /// 获取银行到账分割列表
        /// </summary>
        /// <param name="transaction">业务处理握手</param>
        /// <param name="searchModel">检索条件</param>
        /// <returns>银行到账分割列表</returns>
        public static List<BANKACCOUNTSPLITModel> GetBANKACCOUNTSPLITList(Transaction transaction, SearchModel<BANKACCOUNTSPLITModel> searchModel)
        {
            // The total row count is filled by the ref overload and then dropped; callers that
            // need it for paging must call that overload directly.
            int TotalCount = 0;
            return GetBANKACCOUNTSPLITList(transaction, ref TotalCount, searchModel);
        }
        #endregion

        #region 获取银行到账分割列表
        /// <summary>
        /// 获取银行到账分割列表
        /// </summary>
        /// <param name="transaction">业务处理握手</param>
        /// <param name="TotalCount">总数据条数</param>
        /// <param name="searchModel">检索条件</param>
        /// <returns>银行到账分割列表</returns>
        public static List<BANKACCOUNTSPLITModel> GetBANKACCOUNTSPLITList(Transaction transaction, ref int TotalCount, SearchModel<BANKACCOUNTSPLITModel> searchModel)
        {
            List<BANKACCOUNTSPLITModel> BANKACCOUNTSPLITlist = new List<BANKACCOUNTSPLITModel>();
            // An empty string means "no condition" for both the SQL WHERE text and the in-memory
            // RowFilter, and later steps test for that.
            string strWhere = "";
            string strFilter = "";
            if (searchModel.SearchParameter != null)
            {
                // The two id-list properties are kept out of the generic WHERE builder so they can
                // become IN clauses below instead of single-value comparisons. GetWhereSQL's
                // result has no keyword, so " WHERE " is prefixed only when it is non-empty.
                strWhere = OperationDataHelper<BANKACCOUNTSPLITModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { nameof(searchModel.SearchParameter.SERVERPART_IDS), nameof(searchModel.SearchParameter.MERCHANTS_IDS) });
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                // Each id list is appended with " AND " if a WHERE clause already exists, or "
                // WHERE " if not. For example, SERVERPART_IDS "12, 7,abc" with no other condition
                // gives " WHERE SERVERPART_ID IN (12,7)".
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.MERCHANTS_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "MERCHANTS_ID IN (" + GetSafeIdList(searchModel.SearchParameter.MERCHANTS_IDS.TryParseToString()) + ")";
                }
            }

            // Only the WHERE part runs in the database; every matching row is loaded before
            // keyword filtering and paging, so memory use grows with the number of matches.
            DataTable dt = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT" + strWhere);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names, and each one is matched
                // against the same keyWord.Value with LIKE, joined by "or".
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string key in keys)
                {
                    // Single quotes in the value are doubled for DataView expression syntax.
                    // Example: Key "SERVERPART_NAME,MERCHANTS_CODE" and Value "A'B" give
                    // "SERVERPART_NAME like '%A''B%' or MERCHANTS_CODE like '%A''B%'".
                    strFilter += (strFilter == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (strFilter != "")
            {
                dt.DefaultView.RowFilter = strFilter;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the count and
            // paging below work on the filtered rows in sort order.
            dt = dt.DefaultView.ToTable();
            // The count is taken before paging, so it reports all matching rows, not just the page
            // returned.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                BANKACCOUNTSPLITModel model = new BANKACCOUNTSPLITModel();
                BindDataRowToModel(dr, model);
                BANKACCOUNTSPLITlist.Add(model);
            }
            return BANKACCOUNTSPLITlist;
        }
        #endregion

        #region 整理数字Id列表
        /// <summary>
        /// 只保留逗号分隔列表中的数字Id
        /// </summary>
        /// <param name="ids">逗号分隔的Id列表</param>
        /// <returns>可用于IN条件的Id列表</returns>
        private static string GetSafeIdList(string ids)
        {
            // Keeps only entries that parse as long integers, so nothing but number text reaches
            // the IN clause built from the result.
            List<string> idList = new List<string>();
            foreach (string id in ids.Split(','))
            {
                long value;
                // Entries are trimmed before parsing, and the parsed value is written back with
                // ToString, which normalises it. Example: "3, x ,05" gives "3,5".
                if (long.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // When no entry parses, "NULL" is returned, so the clause becomes "IN (NULL)". That is
            // valid SQL and matches no row, where an empty "IN ()" would fail.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
        #endregion

        #region 将Datarow对象绑定至model对象
        /// <summary>
        /// 将Datarow对象绑定至model对象
        /// </summary>
        /// <param name="drBANKACCOUNTSPLIT">Datarow对象</param>
        /// <param name="bankaccountsplitModel">银行到账分割Model</param>
        public static void BindDataRowToModel(DataRow drBANKACCOUNTSPLIT, BANKACCOUNTSPLITModel bankaccountsplitModel)
        {
// BANKACCOUNTSPLIT_ID:NUMBER,只读,当前表的主键值,
            if (drBANKACCOUNTSPLIT["BANKACCOUNTSPLIT_ID"].ToString() != "")
            {
                // Numeric and date columns are assigned only when the cell's text is non-empty.
                // DBNull renders as "", so a null column leaves the model property at its current
                // value. Columns are read by name, and a column missing from the row throws.
                bankaccountsplitModel.BANKACCOUNTSPLIT_ID = drBANKACCOUNTSPLIT["BANKACCOUNTSPLIT_ID"].TryParseToInt();
            }
// STATISTICS_MONTH:VARCHAR2,BYTE,false,6,,统计月份,
            if (!string.IsNullOrWhiteSpace(drBANKACCOUNTSPLIT["STATISTICS_MONTH"].ToString()))
            {
              // IsNullOrWhiteSpace is used here instead of != "", so a blank-padded month is also
              // skipped rather than passed to TranslateDateTime.
              bankaccountsplitModel.STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(drBANKACCOUNTSPLIT["STATISTICS_MONTH"].ToString());
            }
// PROVINCE_ID:NUMBER,只读,省市id,
            if (drBANKACCOUNTSPLIT["PROVINCE_ID"].ToString() != "")
            {
                bankaccountsplitModel.PROVINCE_ID = drBANKACCOUNTSPLIT["PROVINCE_ID"].TryParseToInt();
            }
// SERVERPART_ID:NUMBER,false,服务区id,
            if (drBANKACCOUNTSPLIT["SERVERPART_ID"].ToString() != "")
            {
                bankaccountsplitModel.SERVERPART_ID = drBANKACCOUNTSPLIT["SERVERPART_ID"].TryParseToInt();
            }
// SERVERPART_NAME:VARCHAR2,BYTE,false,200,,服务区名称,
            bankaccountsplitModel.SERVERPART_NAME=drBANKACCOUNTSPLIT["SERVERPART_NAME"].ToString();
// SERVERPARTSHOP_ID:VARCHAR2,BYTE,false,50,,服务区门店编码,
            bankaccountsplitModel.SERVERPARTSHOP_ID=drBANKACCOUNTSPLIT["SERVERPARTSHOP_ID"].ToString();
// SERVERPARTSHOP_NAME:VARCHAR2,BYTE,false,200,,服务区门店名称,
            bankaccountsplitModel.SERVERPARTSHOP_NAME=drBANKACCOUNTSPLIT["SERVERPARTSHOP_NAME"].ToString();
// MERCHANTS_ID:NUMBER,false,商户id,
            if (drBANKACCOUNTSPLIT["MERCHANTS_ID"].ToString() != "")
            {
                bankaccountsplitModel.MERCHANTS_ID = drBANKACCOUNTSPLIT["MERCHANTS_ID"].TryParseToInt();
            }
// MERCHANTS_CODE:VARCHAR2,BYTE,false,50,,商户编码,
            bankaccountsplitModel.MERCHANTS_CODE=drBANKACCOUNTSPLIT["MERCHANTS_CODE"].ToString();
// BUSINESS_UNIT:VARCHAR2,BYTE,false,200,,业态,
            bankaccountsplitModel.BUSINESS_UNIT=drBANKACCOUNTSPLIT["BUSINESS_UNIT"].ToString();
// RESPONSIBLEDEP_CODE:VARCHAR2,BYTE,false,100,,责任部门,
            bankaccountsplitModel.RESPONSIBLEDEP_CODE=drBANKACCOUNTSPLIT["RESPONSIBLEDEP_CODE"].ToString();
// STAYTAX_CODE:VARCHAR2,BYTE,false,100,,费用类型-不含税,
            bankaccountsplitModel.STAYTAX_CODE=drBANKACCOUNTSPLIT["STAYTAX_CODE"].ToString();
// PROPERTYTAX_CODE:VARCHAR2,BYTE,false,100,,费用类型-含税,
            bankaccountsplitModel.PROPERTYTAX_CODE=drBANKACCOUNTSPLIT["PROPERTYTAX_CODE"].ToString();
// RECEIVABLE_AMOUNT:NUMBER,false,应收额,
            if (drBANKACCOUNTSPLIT["RECEIVABLE_AMOUNT"].ToString() != "")
            {
                // RECEIVABLE_AMOUNT and the amount, rate and fee columns that follow are all read
                // as doubles by the same empty-check pattern.
                bankaccountsplitModel.RECEIVABLE_AMOUNT = drBANKACCOUNTSPLIT["RECEIVABLE_AMOUNT"].TryParseToDouble();
            }
// BANKACCOUNT_AMOUNT:NUMBER,false,缴费金额,
            if (drBANKACCOUNTSPLIT["BANKACCOUNT_AMOUNT"].ToString() != "")
            {
                bankaccountsplitModel.BANKACCOUNT_AMOUNT = drBANKACCOUNTSPLIT["BANKACCOUNT_AMOUNT"].TryParseToDouble();
            }
// TAX_RATE:NUMBER,false,税率,
            if (drBANKACCOUNTSPLIT["TAX_RATE"].ToString() != "")
            {
                bankaccountsplitModel.TAX_RATE = drBANKACCOUNTSPLIT["TAX_RATE"].TryParseToDouble();
            }
// WATER_FEE:NUMBER,false,水费,
            if (drBANKACCOUNTSPLIT["WATER_FEE"].ToString() != "")
            {
                bankaccountsplitModel.WATER_FEE = drBANKACCOUNTSPLIT["WATER_FEE"].TryParseToDouble();
            }
// ELECTRIC_FEE:NUMBER,false,电费,
            if (drBANKACCOUNTSPLIT["ELECTRIC_FEE"].ToString() != "")
            {
                bankaccountsplitModel.ELECTRIC_FEE = drBANKACCOUNTSPLIT["ELECTRIC_FEE"].TryParseToDouble();
            }
// STAY_FEE:NUMBER,false,管理费,
            if (drBANKACCOUNTSPLIT["STAY_FEE"].ToString() != "")
            {
                bankaccountsplitModel.STAY_FEE = drBANKACCOUNTSPLIT["STAY_FEE"].TryParseToDouble();
            }
// STAY_TAXRATE:NUMBER,false,管理费-税率,
            if (drBANKACCOUNTSPLIT["STAY_TAXRATE"].ToString() != "")
            {
                bankaccountsplitModel.STAY_TAXRATE = drBANKACCOUNTSPLIT["STAY_TAXRATE"].TryParseToDouble();
            }
// STAY_NOTAXFEE:NUMBER,false,管理费-不含税额,
            if (drBANKACCOUNTSPLIT["STAY_NOTAXFEE"].ToString() != "")
            {
                bankaccountsplitModel.STAY_NOTAXFEE = drBANKACCOUNTSPLIT["STAY_NOTAXFEE"].TryParseToDouble();
            }
// STAY_TAXAMOUNT:NUMBER,false,管理费-税额,
            if (drBANKACCOUNTSPLIT["STAY_TAXAMOUNT"].ToString() != "")
            {
                bankaccountsplitModel.STAY_TAXAMOUNT = drBANKACCOUNTSPLIT["STAY_TAXAMOUNT"].TryParseToDouble();
            }
// PROPERTY_FEE:NUMBER,false,物业费,
            if (drBANKACCOUNTSPLIT["PROPERTY_FEE"].ToString() != "")
            {
                bankaccountsplitModel.PROPERTY_FEE = drBANKACCOUNTSPLIT["PROPERTY_FEE"].TryParseToDouble();
            }
// PROPERTY_TAXRATE:NUMBER,false,物业费-税率,
            if (drBANKACCOUNTSPLIT["PROPERTY_TAXRATE"].ToString() != "")
            {
                bankaccountsplitModel.PROPERTY_TAXRATE = drBANKACCOUNTSPLIT["PROPERTY_TAXRATE"].TryParseToDouble();
            }
// PROPERTY_NOTAXFEE:NUMBER,false,物业费-不含税额,
            if (drBANKACCOUNTSPLIT["PROPERTY_NOTAXFEE"].ToString() != "")
            {
                bankaccountsplitModel.PROPERTY_NOTAXFEE = drBANKACCOUNTSPLIT["PROPERTY_NOTAXFEE"].TryParseToDouble();
            }
// PROPERTY_TAXAMOUNT:NUMBER,false,物业费-税额,
            if (drBANKACCOUNTSPLIT["PROPERTY_TAXAMOUNT"].ToString() != "")
            {
                bankaccountsplitModel.PROPERTY_TAXAMOUNT = drBANKACCOUNTSPLIT["PROPERTY_TAXAMOUNT"].TryParseToDouble();
            }
// BANKACCOUNT_REMAIN:NUMBER,false,银行到账余额,
            if (drBANKACCOUNTSPLIT["BANKACCOUNT_REMAIN"].ToString() != "")
            {
                bankaccountsplitModel.BANKACCOUNT_REMAIN = drBANKACCOUNTSPLIT["BANKACCOUNT_REMAIN"].TryParseToDouble();
            }
// BANKACCOUNT_NOTAXREMAIN:NUMBER,false,银行到账余额-不含税,
            if (drBANKACCOUNTSPLIT["BANKACCOUNT_NOTAXREMAIN"].ToString() != "")
            {
                bankaccountsplitModel.BANKACCOUNT_NOTAXREMAIN = drBANKACCOUNTSPLIT["BANKACCOUNT_NOTAXREMAIN"].TryParseToDouble();
            }
// BANKACCOUNT_REMAINTAX:NUMBER,false,银行到账余额-税额,
            if (drBANKACCOUNTSPLIT["BANKACCOUNT_REMAINTAX"].ToString() != "")
            {
                bankaccountsplitModel.BANKACCOUNT_REMAINTAX = drBANKACCOUNTSPLIT["BANKACCOUNT_REMAINTAX"].TryParseToDouble();
            }
// EXPENSE_DETAIL:VARCHAR2,BYTE,false,4000,,费用构成明细,
            bankaccountsplitModel.EXPENSE_DETAIL=drBANKACCOUNTSPLIT["EXPENSE_DETAIL"].ToString();
// BANKACCOUNTSPLIT_STATE:NUMBER,false,,
            if (drBANKACCOUNTSPLIT["BANKACCOUNTSPLIT_STATE"].ToString() != "")
            {
                // The state is read as a short; DeleteBANKACCOUNTSPLIT sets this column to 0.
                bankaccountsplitModel.BANKACCOUNTSPLIT_STATE = drBANKACCOUNTSPLIT["BANKACCOUNTSPLIT_STATE"].TryParseToShort();
            }
// RECORD_DATE:DATE,false,7,,记录日期,
            if (drBANKACCOUNTSPLIT["RECORD_DATE"].ToString() != "")
            {
                // RECORD_DATE goes through TryParseToDateTime, unlike STATISTICS_MONTH, which is
                // handled as text.
                bankaccountsplitModel.RECORD_DATE = drBANKACCOUNTSPLIT["RECORD_DATE"].TryParseToDateTime();
            }

        }
        #endregion

        #region 获取银行到账分割信息
        /// <summary>
        /// 获取银行到账分割信息
        /// </summary>
        /// <param name="transaction">业务处理握手</param>
        /// <param name="BANKACCOUNTSPLITId">银行到账分割Id</param>
        /// <returns>银行到账分割Model</returns>
        public static BANKACCOUNTSPLITModel GetBANKACCOUNTSPLITDetail(Transaction transaction, int BANKACCOUNTSPLITId)
        {
            // When no row matches, the method returns this new, unbound model and not null.
            // Callers can spot a miss because no field was filled, such as BANKACCOUNTSPLIT_ID
            // keeping its initial value.
            BANKACCOUNTSPLITModel bankaccountsplitModel = new BANKACCOUNTSPLITModel();
            // The id is an int, so the concatenated condition contains only its decimal digits.
            string strSql = "WHERE BANKACCOUNTSPLIT_ID = " + BANKACCOUNTSPLITId;
            DataTable dtBANKACCOUNTSPLIT = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT " + strSql);
            // Only the first row is bound; the id condition is expected to match at most one row.
            if (dtBANKACCOUNTSPLIT.Rows.Count > 0)
            {
                BindDataRowToModel(dtBANKACCOUNTSPLIT.Rows[0], bankaccountsplitModel);
            }
            return bankaccountsplitModel;
        }
        #endregion

        #region 添加、编辑
        /// <summary>
        /// 添加、编辑
        /// </summary>
        /// <param name="transaction">业务处理握手</param>
        /// <param name="bankaccountsplitModel">银行到账分割Model</param>
        /// <returns>是否成功</returns>
        public static bool SynchroBANKACCOUNTSPLIT(Transaction transaction, BANKACCOUNTSPLITModel bankaccountsplitModel)
        {
            // The flag is never changed, so reaching the end returns true. Success means no
            // exception was thrown, and the count from ExecuteNonQuery is not checked.
            bool flag = true;
            string strSql;
            //定义非写入数组
            List<string> notWriteVar = new List<string>();
            //修改内容
            Dictionary<string, string> modifyVar = new Dictionary<string, string>();
            //操作表名称
            string strTable = "PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT";
            //标识列名称
            string strIdentityColumn = "BANKACCOUNTSPLIT_ID";
            //序列名
            string strSEQ = "SEQ_BANKACCOUNTSPLIT";
            CATERINGGROSSMARGIN hrm = new CATERINGGROSSMARGIN(transaction);
            // These model properties are listed as not to be written, which keeps them out of the
            // generated INSERT or UPDATE column list.
            notWriteVar.Add(nameof(BANKACCOUNTSPLITModel.SERVERPART_IDS));
            notWriteVar.Add(nameof(BANKACCOUNTSPLITModel.MERCHANTS_IDS));
            notWriteVar.Add(nameof(bankaccountsplitModel.BUSINESSPROJECT_ID));
            notWriteVar.Add(nameof(bankaccountsplitModel.BUSINESSPROJECT_NAME));

            if (!string.IsNullOrWhiteSpace(bankaccountsplitModel.STATISTICS_MONTH))
            {
              // The month is passed through modifyVar in yyyyMM form. DateTime.Parse throws on
              // text it cannot read, which ends the method before any SQL runs.
              modifyVar.Add("STATISTICS_MONTH", DateTime.Parse(bankaccountsplitModel.STATISTICS_MONTH).ToString("yyyyMM"));
            }
            else
            {
             // A blank month passes the text "NULL" through modifyVar for this column.
             modifyVar.Add("STATISTICS_MONTH", "NULL");
            }
            // A non-null id selects the update path. The row must already exist: when no row has
            // that id, the method returns false and writes nothing.
            if (bankaccountsplitModel.BANKACCOUNTSPLIT_ID != null)
            {
                string strWhere = " WHERE BANKACCOUNTSPLIT_ID = " + bankaccountsplitModel.BANKACCOUNTSPLIT_ID;
                DataTable dtMerchants = hrm.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT" + strWhere);
                if (dtMerchants.Rows.Count > 0)
                {
                    //修改
                    strSql = OperationDataHelper<BANKACCOUNTSPLITModel>.GetTableExcuteSQL(bankaccountsplitModel, (int)SaveMode.Update, strTable, strIdentityColumn, strSEQ, modifyVar, notWriteVar, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //新增
                DataTable dtMerchants = hrm.ExecuteDataTable("SELECT " + strSEQ + ".NEXTVAL FROM DUAL");
                // The id is stored on the model before the INSERT is built, so the statement
                // carries it and the caller's model holds the new id afterwards.
                bankaccountsplitModel.BANKACCOUNTSPLIT_ID = dtMerchants.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<BANKACCOUNTSPLITModel>.GetTableExcuteSQL(bankaccountsplitModel, (int)SaveMode.Add, strTable, strIdentityColumn, strSEQ, modifyVar, notWriteVar);
            }

            // Both paths end here with one statement executed on the CATERINGGROSSMARGIN created
            // from the caller's transaction.
            hrm.ExecuteNonQuery(strSql);
            return flag;
        }
        #endregion

        #region 删除BANKACCOUNTSPLIT
        /// <summary>
        /// 删除BANKACCOUNTSPLIT
        /// </summary>
        /// <param name="transaction">业务处理握手</param>
        /// <param name="BANKACCOUNTSPLITId">银行到账分割</param>
        /// <returns>删除成功则返回真，失败则返回假</returns>
        public static bool DeleteBANKACCOUNTSPLIT(Transaction transaction, int? BANKACCOUNTSPLITId)
        {
            bool flag = false;
            // A null id returns false without touching the database.
            if (BANKACCOUNTSPLITId != null)
            {
                // This is a soft delete: the row stays in the table with state 0, and the list
                // query has no state condition of its own, so such rows come back unless the
                // search filters on BANKACCOUNTSPLIT_STATE.
                string strSql = "UPDATE PLATFORM_DASHBOARD.T_BANKACCOUNTSPLIT SET BANKACCOUNTSPLIT_STATE = 0 WHERE BANKACCOUNTSPLIT_ID = " + BANKACCOUNTSPLITId;
                // True only if the UPDATE changed at least one row, so an id with no row gives
                // false.
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(strSql) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        } 
        #endregion
   }
}
