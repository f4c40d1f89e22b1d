/*
 * Reads sales detail rows from HIGHWAY_SELLDATA.T_YSSELLDETAILS and returns one page of them as
 * YSSELLDETAILSModel objects. The search parameters become a SQL WHERE clause, while the keyword
 * search and sorting run in memory on the loaded DataTable's DefaultView. TotalCount is the number
 * of matching rows before paging, not the size of the returned page.
 */
using System.Data;

using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Model;
using SuperMap.RealEstate.HighWay.Interface;
using HZQR.Common;
using SuperMap.RealEstate.Web;
using SuperMap.RealEstate.Contract.Model;
using System.Data.Common;
using SuperMap.RealEstate.HighWay.Business;
using SuperMap.RealEstate.Finance.Model;
using System.Text.RegularExpressions;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 营收明细帮助类
    /// </summary>
    public class YSSELLDETAILSHelper
    {
        /// <summary>
        /// 查询销售明细
        /// </summary>
        public static List<YSSELLDETAILSModel> GetYSSELLDETAILSList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<YSSELLDETAILSModel> searchModel)
        {

            List<YSSELLDETAILSModel> list = new List<YSSELLDETAILSModel>();
            string WhereSQL = "";
            string where = "";
            if (searchModel.SearchParameter != null)
            {
                WhereSQL = OperationDataHelper<YSSELLDETAILSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                // An empty clause leaves the query unfiltered, so every row in the table is
                // loaded.
                if (WhereSQL != "")
                {
                    WhereSQL = " WHERE " + WhereSQL;
                }

            }
            DataTable dt = new SuperMap.RealEstate.ExchangeData.Business.SELLDATA(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_YSSELLDETAILS" + WhereSQL);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string keyValue = searchModel.keyWord.Value + "";
                // Wraps the characters [, ], * and % in brackets so they match literally in a
                // RowFilter LIKE, and doubles single quotes; "50%" becomes "50[%]".
                keyValue = Regex.Replace(keyValue, @"[\[\]\*%]", "[$0]").Replace("'", "''");
                // Each comma-separated column is ORed. For Key "COMMODITY_NAME,COMMODITY_BARCODE"
                // and value "milk", the filter becomes "COMMODITY_NAME like '%milk%' or
                // COMMODITY_BARCODE like '%milk%'".
                string[] arr = searchModel.keyWord.Key.Split(',');
                foreach (var item in arr)
                {
                    where = where + (where == "" ? "" : " or ") + item + " like '%" + keyValue + "%'";
                }
            }
            if (where!="")
            {
                dt.DefaultView.RowFilter = where;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // Copies the filtered, sorted view into a new table, so the count and paging below
            // apply to the matching rows in sort order.
            dt = dt.DefaultView.ToTable();


            // Taken before paging so callers get the total number of matches across all pages.
            TotalCount = dt.Rows.Count;

            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                // Numeric fields fall back to 0 when a value cannot be parsed.
                var model = new YSSELLDETAILSModel()
                {
                    SELLMASTER_CODE = dr["SELLMASTER_CODE"].ToString(),
                    COMMODITY_BARCODE = dr["COMMODITY_BARCODE"].ToString(),
                    COMMODITY_NAME = dr["COMMODITY_NAME"].ToString(),
                    COMMODITY_TYPE = dr["COMMODITY_TYPE"].ToString(),
                    SELLDETAILS_COUNT = dr["SELLDETAILS_COUNT"].TryParseToDouble(0),
                    SELLDETAILS_PRICE = dr["SELLDETAILS_PRICE"].TryParseToDouble(0),
                    SELLDETAILS_OFFPRICE = dr["SELLDETAILS_OFFPRICE"].TryParseToDouble(0),
                    SELLDETAILS_AMOUNT = dr["SELLDETAILS_AMOUNT"].TryParseToDouble(0),
                    LINENUM = dr["LINENUM"].TryParseToInt(0),
                    CREATE_DATE = dr["CREATE_DATE"].TryParseToLong(0),
                    SELLDETAILS_DESC = dr["SELLDETAILS_DESC"].ToString()
                };
                list.Add(model);
            }

            return list;
        }
    }
}
