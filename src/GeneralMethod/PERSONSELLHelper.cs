/*
 * Reads, maps and saves rows of HIGHWAY_SELLDATA.T_PERSONSELL. The list query builds an SQL filter
 * from the search parameters, joins the rows to T_SERVERPARTSHOP and loads the result into a
 * DataTable. Keyword filtering, sorting and paging then happen on that table in memory, and
 * BindDataRowToModel maps each remaining row. The detail lookup reuses the same mapper. The save
 * method updates when PERSONSELL_ID is set and a row with it exists, or inserts with the next
 * SEQ_PERSONSELL value. The private helpers turn user text into numeric lists and DataView
 * RowFilter syntax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.HighWay.SellData.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 描述：PERSONSELL辅助类
    /// </summary>
    public class PERSONSELLHelper
    {
        /// <summary>
        /// 获取售中的数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<PERSONSELLModel> GetPERSONSELLList(Transaction transaction, ref int TotalCount, AlsaRen.Common.Model.SearchModel<PERSONSELLModel> searchModel)
        {
            List<PERSONSELLModel> models = new List<PERSONSELLModel>();

            String keyword = "";
            string whereSQL = "";
            // With no SearchParameter, no SQL condition is added and every joined row is read.
            if (searchModel.SearchParameter != null)
            {
                // The listed names are left out of the generated clause because the hand-written
                // conditions below cover them.
                whereSQL = OperationDataHelper<PERSONSELLModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, String.Empty, "SERVERPART_IDS", "SELL_ENDDATE_Start",
                "SELL_ENDDATE_End", "SELL_STARTDATE_Start", "SELL_STARTDATE_End", "SHOPCODES", "MobilyPay", "RealActualCashpay", "BusinessType", "ShopNames");
                // The clause is appended after "A.SHOPCODE = B.SHOPCODE", so blank input becomes "
                // AND 1=1 " to keep it a continuation.
                if (whereSQL == "")
                {
                    whereSQL = " AND 1=1 ";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // ToNumberList keeps only numeric items; e.g. "12, x,7" becomes "12,7".
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "A.SERVERPART_ID IN (" + ToNumberList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SELL_ENDDATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used, so any time part of the input
                    // is dropped.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SELL_ENDDATE >= TO_DATE('" + searchModel.SearchParameter.SELL_ENDDATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.SELL_ENDDATE_End.TryParseToString() != "")
                {
                    // Adding 1 to an Oracle date moves it one day on, so "< end + 1" includes the
                    // whole end day.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SELL_ENDDATE < TO_DATE('" + searchModel.SearchParameter.SELL_ENDDATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
                if (searchModel.SearchParameter.SELL_STARTDATE_Start.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SELL_STARTDATE >= TO_DATE('" + searchModel.SearchParameter.SELL_STARTDATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.SELL_STARTDATE_End.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SELL_STARTDATE < TO_DATE('" + searchModel.SearchParameter.SELL_STARTDATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }

                if (searchModel.SearchParameter.SHOPCODES.TryParseToString() != "")
                {
                    // The comma-split SHOPCODES values are passed to GetInString against
                    // B.SERVERPARTSHOP_ID.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "  " + HZQR.Common.Common.Common.GetInString("B.SERVERPARTSHOP_ID", searchModel.SearchParameter.SHOPCODES.Split(",").ToList()) + " ";
                }
                if (searchModel.SearchParameter.BusinessType.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + " B.BUSINESS_TYPE IN(" + ToNumberList(searchModel.SearchParameter.BusinessType.TryParseToString()) + ") ";
                }
                if (searchModel.SearchParameter.ShopNames.TryParseToString() != "")
                {
                    // Quotes are doubled first, then each comma closes and reopens a literal; e.g.
                    // "a,b" gives IN('a','b').
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + " B.SHOPSHORTNAME IN('" + searchModel.SearchParameter.ShopNames.Replace("'", "''").Replace(",", "','") + "') ";
                }
            }
            // A.* returns only T_PERSONSELL columns; BindDataRowToModel reads them by name, so
            // every column it names must exist here.
            string sql = @"
                SELECT 
                        A.* 
                FROM 
                    HIGHWAY_SELLDATA.T_PERSONSELL A , 
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.SHOPCODE = B.SHOPCODE " + whereSQL + @"
                ";

            // The whole filtered join is loaded before keyword filtering and paging.
            var dt = new SuperMap.RealEstate.HighWay.SellData.Business.PERSONSELL(transaction).ExecuteDataTable(sql);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated column name in keyWord.Key gets its own LIKE test on the
                // same Value, joined by OR; e.g. Key "SHOPNAME,CASHIER_NAME" with Value "ab" gives
                // [SHOPNAME] like '%ab%' or [CASHIER_NAME] like '%ab%'.
                foreach (var key in searchModel.keyWord.Key.Split(new char[] { ',' }))
                {
                    keyword += (keyword == "" ? "" : " or ") + ToFilterColumn(key) + " like '%" + ToFilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
            }

            if (keyword != "")
            {
                dt.DefaultView.RowFilter = keyword;
            }

            // SortStr is used as DataView sort syntax, as given; ToTable then builds the filtered
            // and sorted rows that the count and paging work on.
            dt.DefaultView.Sort = searchModel.SortStr;

            dt = dt.DefaultView.ToTable();

            // The count is taken before paging, so it reflects all filtered rows.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                AlsaRen.Common.Model.PERSONSELLModel model = new AlsaRen.Common.Model.PERSONSELLModel();
                BindDataRowToModel(dr, model);
                // TICKETBILL plus OTHERPAY, each null counted as 0 and cast from double to
                // decimal; e.g. 10 and null give 10.
                model.MobilyPay =(decimal)(model.TICKETBILL ?? 0) +(decimal)(model.OTHERPAY??0);
                // TOTALSELLAMOUNT when present, otherwise ACTUAL_CASHPAY; null only when both are
                // null.
                model.RealActualCashpay = (decimal?)(model.TOTALSELLAMOUNT ?? model.ACTUAL_CASHPAY);
                models.Add(model);
            }
            return models;
        }

        /// <summary>
        /// 过滤出数字列表
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private static string ToNumberList(string values)
        {
            // Splits on commas, trims each item and keeps those decimal.TryParse accepts, then
            // rejoins them with commas.
            return string.Join(",", values.Split(',').Select(o => o.Trim()).Where(o => decimal.TryParse(o, out _)));
        }

        /// <summary>
        /// 转换为RowFilter中的列名
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private static string ToFilterColumn(string column)
        {
            // Brackets let column names with spaces or symbols be used in a DataColumn expression;
            // inside them, backslash and "]" need a backslash; e.g. "A]B" becomes "[A\]B]".
            return "[" + column.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// 转换为RowFilter中LIKE的取值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToFilterLikeValue(string value)
        {
            var builder = new System.Text.StringBuilder();
            foreach (char c in value ?? "")
            {
                // In RowFilter LIKE, * and % are wildcards and brackets escape, so wrapping each
                // of these in brackets matches it literally; e.g. "50%" becomes "50[%]".
                // Apostrophes are doubled for the quoted string, and a null value yields "", so
                // the pattern becomes '%%'.
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 集合转换
        /// </summary>
        /// <param name="drPERSONSELL"></param>
        /// <param name="personsellModel"></param>
        public static void BindDataRowToModel(DataRow drPERSONSELL, AlsaRen.Common.Model.PERSONSELLModel personsellModel)
        {
            // DBNull.ToString() is "", so numeric fields are set only when the column has a value
            // and otherwise keep what the model held. The 0 passed to each TryParse call is used
            // when the text does not parse.
            if (drPERSONSELL["PERSONSELL_ID"].ToString() != "")
            {
                personsellModel.PERSONSELL_ID = drPERSONSELL["PERSONSELL_ID"].TryParseToInt(0);
            }
            if (drPERSONSELL["SERVERPART_ID"].ToString() != "")
            {
                personsellModel.SERVERPART_ID = drPERSONSELL["SERVERPART_ID"].TryParseToInt(0);
            }
            // Text columns are copied with ToString, so a DBNull becomes "". A missing column name
            // makes the DataRow indexer throw.
            personsellModel.SERVERPARTCODE = drPERSONSELL["SERVERPARTCODE"].ToString();
            personsellModel.SERVERPART_NAME = drPERSONSELL["SERVERPART_NAME"].ToString();
            if (drPERSONSELL["PROVINCE_CODE"].ToString() != "")
            {
                personsellModel.PROVINCE_CODE = drPERSONSELL["PROVINCE_CODE"].TryParseToInt(0);
            }
            // Dates are kept as the value's ToString text, not reformatted.
            if (!string.IsNullOrWhiteSpace(drPERSONSELL["SELL_ENDDATE"].ToString()))
            {
                personsellModel.SELL_ENDDATE = drPERSONSELL["SELL_ENDDATE"].ToString();
            }
            if (!string.IsNullOrWhiteSpace(drPERSONSELL["SELL_STARTDATE"].ToString()))
            {
                personsellModel.SELL_STARTDATE = drPERSONSELL["SELL_STARTDATE"].ToString();
            }
            personsellModel.SHOPCODE = drPERSONSELL["SHOPCODE"].ToString();
            personsellModel.SHOPNAME = drPERSONSELL["SHOPNAME"].ToString();
            personsellModel.MACHINECODE = drPERSONSELL["MACHINECODE"].ToString();
            personsellModel.CASHWORKER_CODE = drPERSONSELL["CASHWORKER_CODE"].ToString();
            personsellModel.CASHIER_NAME = drPERSONSELL["CASHIER_NAME"].ToString();
            if (drPERSONSELL["TICKETCOUNT"].ToString() != "")
            {
                personsellModel.TICKETCOUNT = drPERSONSELL["TICKETCOUNT"].TryParseToDouble(0);
            }
            if (drPERSONSELL["TOTALCOUNT"].ToString() != "")
            {
                personsellModel.TOTALCOUNT = drPERSONSELL["TOTALCOUNT"].TryParseToDouble(0);
            }
            if (drPERSONSELL["TOTALSELLAMOUNT"].ToString() != "")
            {
                personsellModel.TOTALSELLAMOUNT = drPERSONSELL["TOTALSELLAMOUNT"].TryParseToDouble(0);
            }
            if (drPERSONSELL["TOTALOFFAMOUNT"].ToString() != "")
            {
                personsellModel.TOTALOFFAMOUNT = drPERSONSELL["TOTALOFFAMOUNT"].TryParseToDouble(0);
            }
            if (drPERSONSELL["CASH"].ToString() != "")
            {
                personsellModel.CASH = drPERSONSELL["CASH"].TryParseToDouble(0);
            }
            if (drPERSONSELL["CREDITCARD"].ToString() != "")
            {
                personsellModel.CREDITCARD = drPERSONSELL["CREDITCARD"].TryParseToDouble(0);
            }
            if (drPERSONSELL["TICKETBILL"].ToString() != "")
            {
                personsellModel.TICKETBILL = drPERSONSELL["TICKETBILL"].TryParseToDouble(0);
            }
            if (drPERSONSELL["VIPPERSON"].ToString() != "")
            {
                personsellModel.VIPPERSON = drPERSONSELL["VIPPERSON"].TryParseToDouble(0);
            }
            if (drPERSONSELL["COSTBILL"].ToString() != "")
            {
                personsellModel.COSTBILL = drPERSONSELL["COSTBILL"].TryParseToDouble(0);
            }
            if (drPERSONSELL["OTHERPAY"].ToString() != "")
            {
                personsellModel.OTHERPAY = drPERSONSELL["OTHERPAY"].TryParseToDouble(0);
            }
            if (drPERSONSELL["CASHPAY"].ToString() != "")
            {
                personsellModel.CASHPAY = drPERSONSELL["CASHPAY"].TryParseToDouble(0);
            }
            if (drPERSONSELL["DIFFERENT_PRICE"].ToString() != "")
            {
                personsellModel.DIFFERENT_PRICE = drPERSONSELL["DIFFERENT_PRICE"].TryParseToDouble(0);
            }
            if (drPERSONSELL["DOWNLOAD_DATE"].ToString() != "")
            {
                personsellModel.DOWNLOAD_DATE = drPERSONSELL["DOWNLOAD_DATE"].TryParseToDateTime();
            }
            if (drPERSONSELL["VALID"].ToString() != "")
            {
                personsellModel.VALID = drPERSONSELL["VALID"].TryParseToShort(0);
            }
            personsellModel.PERSONSELL_DESC = drPERSONSELL["PERSONSELL_DESC"].ToString();
            if (drPERSONSELL["OPERATE_TYPE"].ToString() != "")
            {
                personsellModel.OPERATE_TYPE = drPERSONSELL["OPERATE_TYPE"].TryParseToShort(0);
            }
            if (drPERSONSELL["ACTUAL_CASHPAY"].ToString() != "")
            {
                personsellModel.ACTUAL_CASHPAY = drPERSONSELL["ACTUAL_CASHPAY"].TryParseToDouble(0);
            }
            if (drPERSONSELL["CORRECT_PRICE"].ToString() != "")
            {
                personsellModel.CORRECT_PRICE = drPERSONSELL["CORRECT_PRICE"].TryParseToDouble(0);
            }
        }

        /// <summary>
        /// 获取售中详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PERSONSELLId"></param>
        /// <returns></returns>
        public static PERSONSELLModel GetPERSONSELLDetail(Transaction transaction, int PERSONSELLId)
        {
            PERSONSELLModel personsellModel = new PERSONSELLModel();
            // The id is an int, so it is appended as a bare numeric literal.
            string whereSQL = "WHERE PERSONSELL_ID = " + PERSONSELLId;
            var dt = new SuperMap.RealEstate.HighWay.SellData.Business.PERSONSELL(transaction).ExecuteDataTable(@"SELECT * FROM HIGHWAY_SELLDATA.T_PERSONSELL " + whereSQL);
            // When no row matches, a model with default fields is returned rather than null.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], personsellModel);
            }
            return personsellModel;
        }

        /// <summary>
        /// 更新售中数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="personsellModel"></param>
        /// <returns></returns>
        public static bool SynchroPERSONSELL(Transaction transaction, PERSONSELLModel personsellModel)
        {
            // Returns true once the statement has run and false only when an update targets a
            // missing row; exceptions from the queries are not caught here.
            bool isOk = true;

            string sql;
            List<string> excludeProperty = new List<string>();
            Dictionary<string, string> specialProperty = new Dictionary<string, string>();

            string tableName = "HIGHWAY_SELLDATA.T_PERSONSELL";
            string primaryKey = "PERSONSELL_ID";
            string seqName = "SEQ_PERSONSELL";

            SuperMap.RealEstate.HighWay.SellData.Business.PERSONSELL business = new SuperMap.RealEstate.HighWay.SellData.Business.PERSONSELL(transaction);

            // These names match those excluded from the list query's generated clause, and they
            // are left out of the generated INSERT or UPDATE.
            excludeProperty.Add("SERVERPART_IDS");
            excludeProperty.Add("SELL_ENDDATE_Start");
            excludeProperty.Add("SELL_ENDDATE_End");
            excludeProperty.Add("SELL_STARTDATE_Start");
            excludeProperty.Add("SELL_STARTDATE_End");
            excludeProperty.Add("SHOPCODES");
            excludeProperty.Add("MobilyPay");
            excludeProperty.Add("RealActualCashpay");
            excludeProperty.Add("BusinessType");
            excludeProperty.Add("ShopNames");

            // Dates are written through TO_DATE with 'YYYY/MM/DD HH24:MI:SS', so the text must fit
            // that format; a blank date writes NULL.
            if (!string.IsNullOrWhiteSpace(personsellModel.SELL_ENDDATE))
            {
                specialProperty.Add("SELL_ENDDATE", "TO_DATE('" + personsellModel.SELL_ENDDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                specialProperty.Add("SELL_ENDDATE", "NULL");
            }

            if (!string.IsNullOrWhiteSpace(personsellModel.SELL_STARTDATE))
            {
                specialProperty.Add("SELL_STARTDATE", "TO_DATE('" + personsellModel.SELL_STARTDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                specialProperty.Add("SELL_STARTDATE", "NULL");
            }

            //修改时
            if (personsellModel.PERSONSELL_ID != null)
            {
                // An update runs only when a row with this id already exists; otherwise nothing is
                // written.
                string strSql = " WHERE PERSONSELL_ID = " + personsellModel.PERSONSELL_ID;

                var table = business.ExecuteDataTable(@"SELECT * FROM HIGHWAY_SELLDATA.T_PERSONSELL" + strSql);
                if (table.Rows.Count > 0)
                {
                    // Mode 1 builds an UPDATE limited by strSql; the insert branch below uses mode
                    // 0.
                    sql = OperationDataHelper<PERSONSELLModel>.GetTableExcuteSQL(personsellModel, 1, tableName, primaryKey, seqName, specialProperty, excludeProperty, strSql);
                }
                else
                {
                    return false;
                }
            }
            //添加时
            else
            {
                // The new id is taken from the sequence before the SQL is built and stored in the
                // passed model, so the caller sees it after return.
                DataTable table = business.ExecuteDataTable(@"SELECT " + seqName + ".NEXTVAL FROM DUAL");
                personsellModel.PERSONSELL_ID = table.Rows[0][0].TryParseToInt(0);

                sql = OperationDataHelper<PERSONSELLModel>.GetTableExcuteSQL(personsellModel, 0, tableName, primaryKey, seqName, specialProperty, excludeProperty);
            }
            business.ExecuteNonQuery(sql);

            return isOk;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PERSONSELLId"></param>
        /// <returns></returns>
        public static bool DeletePERSONSELL(Transaction transaction, int? PERSONSELLId)
        {
            bool isOk = false;

            return isOk;
        }

    }
}
