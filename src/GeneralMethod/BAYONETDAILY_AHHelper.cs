/*
 * Reads and saves daily checkpoint vehicle-flow rows in HIGHWAY_SELLDATA.T_BAYONETDAILY_AH, always
 * through an ENDACCOUNT built on the caller's transaction. The list path builds a SQL WHERE clause
 * from the search parameters and runs the query. It then filters by keyword and sorts in memory on
 * the DataTable's DefaultView, counts the rows, pages them and maps each one with
 * BindDataRowToModel, which the detail lookup also uses. Saving either confirms that the keyed row
 * exists or draws a new key from a sequence, then executes the statement that OperationDataHelper
 * generates. Private helpers reduce comma lists to numbers and escape values placed in DataView
 * filter expressions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.SellData.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 卡口日车流统计表
    /// </summary>
    public class BAYONETDAILY_AHHelper
    {
        /// <summary>
        /// 卡口日车流统计表列表数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BAYONETDAILY_AHModel> GetBAYONETDAILY_AHList(Transaction transaction, ref int TotalCount, 
            SearchModel<BAYONETDAILY_AHModel> searchModel)
        {
            List<BAYONETDAILY_AHModel> result = new List<BAYONETDAILY_AHModel>();

            string strWhere = "";
            string keyWord = "";
            if (searchModel.SearchParameter != null)
            {
                // The generic builder skips the five plural and range properties named here,
                // because they need IN lists or range comparisons that are appended by hand below.
                strWhere = OperationDataHelper<BAYONETDAILY_AHModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,
                     "", new string[] { "SERVERPART_IDS", "INOUT_TYPES", "VEHICLE_TYPES", "STATISTICS_DATE_Start",
                         "STATISTICS_DATE_End"});

                if (strWhere != "")
                {
                    // The prefix is added only when the builder returned something, so each later
                    // clause checks for an empty string to choose between WHERE and AND.
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {     
                    // Non-numeric items are dropped, so an input like "3, x,7" yields
                    // SERVERPART_ID IN (3,7).
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeNumberList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.INOUT_TYPES.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "INOUT_TYPE IN (" + GetSafeNumberList(searchModel.SearchParameter.INOUT_TYPES.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.VEHICLE_TYPES.TryParseToString() != "")
                {
                    // Each single quote is doubled, then each comma becomes a quoted separator, so
                    // "A,B" becomes VEHICLE_TYPE IN ('A','B').
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "VEHICLE_TYPE IN ('" + searchModel.SearchParameter.VEHICLE_TYPES.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_Start.TryParseToString() != "")
                {
                    // DateTime.Parse throws on unparseable text. A parsed value becomes an
                    // unquoted eight-digit yyyyMMdd number, so the column is compared numerically;
                    // the End bound below works the same way.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_End.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_DATE <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
                }
            }
            // Only the WHERE clause narrows the query. Keyword matching, sorting and paging all
            // happen afterwards on the rows this returns.
            DataTable dtResult = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH" + strWhere);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated column name gets the same LIKE test and the tests are
                // joined with OR. Keys "SERVERPART_NAME,VEHICLE_TYPE" with value "A" give
                // "[SERVERPART_NAME] like '%A%' or [VEHICLE_TYPE] like '%A%'".
                foreach (string obj in searchModel.keyWord.Key.Split(','))
                {
                    keyWord += (keyWord == "" ? "" : " or ") + GetFilterColumnName(obj) +
                        " like '%" + GetFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }
            if (keyWord != "")
            {
                dtResult.DefaultView.RowFilter = keyWord;
            }
            // SortStr is applied as a DataView sort expression, so it must name columns of the
            // returned table.
            dtResult.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered and sorted view so that the count and the paging
            // below both see the same rows in the same order.
            dtResult = dtResult.DefaultView.ToTable();
            // The total is taken before paging, so callers receive the filtered match count rather
            // than the size of one page.
            TotalCount = dtResult.Rows.Count;
            dtResult = CommonHelper.GetDataTableWithPageSize(dtResult, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drBAYONETDAILY_AH in dtResult.Rows)
            {
                BAYONETDAILY_AHModel bayonetdaily_ahModel = new BAYONETDAILY_AHModel();
                BindDataRowToModel(drBAYONETDAILY_AH, bayonetdaily_ahModel);
                result.Add(bayonetdaily_ahModel);
            }

            return result;
        }

        /// <summary>
        /// 只保留逗号分隔列表中的数字
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private static string GetSafeNumberList(string values)
        {
            List<string> numbers = new List<string>();
            foreach (string value in values.Split(','))
            {
                long number;
                // Whitespace around each item is trimmed before parsing, and each kept value is
                // written back in its parsed form.
                if (long.TryParse(value.Trim(), out number))
                {
                    numbers.Add(number.ToString());
                }
            }
            // When nothing parses, the SQL becomes IN (NULL), which no row satisfies, so an
            // all-invalid list returns no rows and the statement stays valid.
            return numbers.Count > 0 ? string.Join(",", numbers) : "NULL";
        }

        /// <summary>
        /// 将列名包装为筛选表达式中的列引用
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private static string GetFilterColumnName(string columnName)
        {
            // Inside brackets in a DataColumn expression, a backslash and a closing bracket must
            // be backslash-escaped, so "a]b" becomes "[a\]b]".
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// 转义筛选表达式 like 中的字符值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetFilterLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                // A single quote would end the quoted LIKE literal, so it is doubled.
                if (c == '\'')
                {
                    sb.Append("''");
                }
                else if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    // In a DataView LIKE pattern, * and % are wildcards and brackets are special;
                    // wrapping each of them in brackets makes it literal, so "50%" becomes
                    // "50[%]".
                    sb.Append('[').Append(c).Append(']');
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 绑定读取数据信息
        /// </summary>
        /// <param name="drBAYONETDAILY_AH"></param>
        /// <param name="bayonetdaily_ahModel"></param>
        public static void BindDataRowToModel(DataRow drBAYONETDAILY_AH, BAYONETDAILY_AHModel bayonetdaily_ahModel)
        {
            // Numeric properties are assigned only when the cell text is non-empty, so DBNull
            // cells leave them at their default.
            if (drBAYONETDAILY_AH["BAYONETDAILY_ID"].ToString() != "")
            {
                bayonetdaily_ahModel.BAYONETDAILY_ID = drBAYONETDAILY_AH["BAYONETDAILY_ID"].TryParseToInt();
            }
            if (drBAYONETDAILY_AH["SERVERPART_ID"].ToString() != "")
            {
                bayonetdaily_ahModel.SERVERPART_ID = drBAYONETDAILY_AH["SERVERPART_ID"].TryParseToInt();
            }
            // Text columns are copied unconditionally, so a DBNull cell becomes an empty string.
            bayonetdaily_ahModel.SERVERPART_NAME = drBAYONETDAILY_AH["SERVERPART_NAME"].ToString();
            bayonetdaily_ahModel.SERVERPART_REGION = drBAYONETDAILY_AH["SERVERPART_REGION"].ToString();
            if (drBAYONETDAILY_AH["INOUT_TYPE"].ToString() != "")
            {
                bayonetdaily_ahModel.INOUT_TYPE = drBAYONETDAILY_AH["INOUT_TYPE"].TryParseToShort();
            }
            bayonetdaily_ahModel.VEHICLE_TYPE = drBAYONETDAILY_AH["VEHICLE_TYPE"].ToString();
            if (drBAYONETDAILY_AH["VEHICLE_COUNT"].ToString() != "")
            {
                bayonetdaily_ahModel.VEHICLE_COUNT = drBAYONETDAILY_AH["VEHICLE_COUNT"].TryParseToInt();
            }
            // Date columns are kept as the text the provider returns, and whitespace-only values
            // are skipped.
            if (!string.IsNullOrWhiteSpace(drBAYONETDAILY_AH["STATISTICS_DATE"].ToString()))
            {
                bayonetdaily_ahModel.STATISTICS_DATE = drBAYONETDAILY_AH["STATISTICS_DATE"].ToString();
            }
            if (!string.IsNullOrWhiteSpace(drBAYONETDAILY_AH["OPERATE_DATE"].ToString()))
            {
                bayonetdaily_ahModel.OPERATE_DATE = drBAYONETDAILY_AH["OPERATE_DATE"].ToString();
            }
        }

        /// <summary>
        /// 卡口日车流统计表详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BAYONETDAILY_AHId"></param>
        /// <returns></returns>
        public static BAYONETDAILY_AHModel GetBAYONETDAILY_AHDetail(Transaction transaction, int BAYONETDAILY_AHId)
        {
            BAYONETDAILY_AHModel bayonetdaily_ahModel = new BAYONETDAILY_AHModel();
            // The integer key is formatted straight into the SQL text.
            string strWhere = "WHERE BAYONETDAILY_AH_ID = " + BAYONETDAILY_AHId.ToString();
            DataTable dtResult = new ENDACCOUNT(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH " + strWhere);
            if (dtResult.Rows.Count > 0)
            {
                // Only the first matching row is used. When no row matches, an empty model comes
                // back instead of null.
                BindDataRowToModel(dtResult.Rows[0], bayonetdaily_ahModel);
            }

            return bayonetdaily_ahModel;
        }

        /// <summary>
        /// 更新卡口日车流统计表信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="bayonetdaily_ahModel"></param>
        /// <returns></returns>
        public static bool SynchroBAYONETDAILY_AH(Transaction transaction, BAYONETDAILY_AHModel bayonetdaily_ahModel)
        {
            bool result = true;
            string excuteSQL;
            //排除的字段
            List<string> excludeFields = new List<string>();
            //日期格式的值格式化
            Dictionary<string, string> dateTimeFields = new Dictionary<string, string>();
            string strTable = "HIGHWAY_SELLDATA.T_BAYONETDAILY_AH";
            string strTableKey = "BAYONETDAILY_AH_ID";
            string SeqName = "SEQ_BAYONETDAILY_AH";//序列
		 
            ENDACCOUNT ENDACCOUNTObj = new ENDACCOUNT(transaction);
			// These are search-only properties of the model, so they are left out of the generated
			// column list.
			excludeFields.Add("SERVERPART_IDS");
			excludeFields.Add("INOUT_TYPES");
			excludeFields.Add("VEHICLE_TYPES");
			excludeFields.Add("STATISTICS_DATE_Start");
			excludeFields.Add("STATISTICS_DATE_End");

            if (!string.IsNullOrWhiteSpace(bayonetdaily_ahModel.STATISTICS_DATE))
            {
                // Dates are reformatted to yyyyMMddHHmmss before being written, and DateTime.Parse
                // throws on text it cannot read.
                dateTimeFields.Add("STATISTICS_DATE", DateTime.Parse(bayonetdaily_ahModel.STATISTICS_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                // An empty date is passed as the literal NULL so the column is cleared.
                dateTimeFields.Add("STATISTICS_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(bayonetdaily_ahModel.OPERATE_DATE))
            {
                dateTimeFields.Add("OPERATE_DATE", DateTime.Parse(bayonetdaily_ahModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                dateTimeFields.Add("OPERATE_DATE", "NULL");
            }

            // A model with a key is saved against an existing row, and one without a key is given
            // a new key first.
            if (bayonetdaily_ahModel.BAYONETDAILY_ID.HasValue)
            {
                string strWhere = " WHERE BAYONETDAILY_AH_ID = " + bayonetdaily_ahModel.BAYONETDAILY_ID.ToString();
                DataTable dtValue = ENDACCOUNTObj.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_BAYONETDAILY_AH" + strWhere);
                // If no row has the key, the method returns false and executes nothing.
                if (dtValue.Rows.Count > 0)
                {
                    // Mode 1 is passed together with the key condition, so the generated statement
                    // is limited to that row.
                    excuteSQL = OperationDataHelper<BAYONETDAILY_AHModel>.GetTableExcuteSQL(bayonetdaily_ahModel, 1, strTable, strTableKey, SeqName,
                        dateTimeFields, excludeFields, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next value is taken from the Oracle-style sequence through DUAL before the
                // statement is built.
                DataTable dtValue = ENDACCOUNTObj.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL");
                // The new key is written into the caller's model, so after the call the caller can
                // read the id of the stored row.
                bayonetdaily_ahModel.BAYONETDAILY_ID = dtValue.Rows[0][0].TryParseToInt();
                // Mode 0 is passed with an empty condition, and the model now carries the sequence
                // value as its key.
                excuteSQL = OperationDataHelper<BAYONETDAILY_AHModel>.GetTableExcuteSQL(bayonetdaily_ahModel, 0, strTable, strTableKey, SeqName,
                            dateTimeFields, excludeFields, "");
            }

            // Any failure here surfaces as an exception, so the true result is reached only after
            // the statement has been executed.
            ENDACCOUNTObj.ExecuteNonQuery(excuteSQL);
            return result;
        }

        /// <summary>
        /// 删除卡口日车流统计表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BAYONETDAILY_AHId"></param>
        /// <returns></returns>
        public static bool DeleteBAYONETDAILY_AH(Transaction transaction, int? BAYONETDAILY_AHId)
        {
            bool result = false;
            return result;
        }

    }
}
